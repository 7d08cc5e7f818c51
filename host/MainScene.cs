// The start program's scene: builds in code what Unity loads from the game's main scene, and registers the Resources prefabs.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
	/// <summary>
	/// Collider radius for every piece: two pieces touch only within 4 units of each other, and
	/// squares are 10 apart.
	/// </summary>
	public const float PieceRadius = 2f;
	/// <summary>
	/// Number of emoji prefabs, named "0" to "3", and of the online game's emoji buttons.
	/// </summary>
	public const int Emojis = 4;
	/// <summary>
	/// A colour's index c in this order is its number everywhere below, and its start square is 13
	/// c, so Red starts on 0, Blue on 13, Green on 26 and Yellow on 39.
	/// </summary>
	static readonly string[] Colors = { "Red", "Blue", "Green", "Yellow" };
	// The 52 ring squares lie on a circle, 10 units apart.
	static readonly float Radius = 5f / MathF.Sin(MathF.PI / 52);

	// A new start of the game: Unity's part of loading the scene, up to its first frame (Awake, OnEnable, then Start and Update).
	public static Main_Menu_Manager Load()
	{
		// Static fields outlive a previous Load, so the ones set here start fresh each time.
		Engine.Reset();
		Main_Menu_Manager.isSoundOn = true;
		Game_Manager_Offline.instance = null;
		// Avatar_0 to Avatar_3, and Dice_1 to Dice_6, so dice[i] shows face i + 1.
		Sprite[] avatars = Sprites("Avatar_", 0, 4), dice = Sprites("Dice_", 1, 6);

		myFBHolder fb = Add<myFBHolder>("fbSettings", null);
		GameObject iap = Obj("IAPManager", null);
		iap.AddComponent<Unity_Ads_Manager>();
		iap.AddComponent<FENLANO.In_App_Purchase_Manager>();
		GameObject m = Obj("Main_Menu_Manager", null);
		Main_Menu_Manager mm = m.AddComponent<Main_Menu_Manager>();
		mm.fbSettings = fb;
		mm.IAPManager = iap;
		mm.allAvatars = avatars;
		mm.music = Add<AudioSource>("music", null).gameObject;
		mm.offsound = Add<AudioSource>("offsound", null).gameObject;
		mm.soundOn = new Sprite { name = "soundOn" };
		mm.soundOff = new Sprite { name = "soundOff" };
		mm.musicon = new Sprite { name = "musicon" };
		mm.musicoff = new Sprite { name = "musicoff" };
		// The menu, the online game and the two one-device games each build their own hierarchy;
		// the two one-device games get separate boards and managers.
		Menu(mm, m);
		Online(mm, avatars, dice);
		Offline(mm, "localMultiplayerInterface", false, dice);
		Offline(mm, "computerInterface", true, dice);

		// Each call builds a fresh, inactive player object with its dice sprites and empty piece
		// and path arrays; the path has 57 slots, as Board's paths do.
		Engine.Prefabs["Ludo_Player"] = () =>
		{
			GameObject go = new GameObject("Ludo_Player");
			go.SetActive(false);
			go.AddComponent<PhotonView>();
			Network_Synchronization ns = go.AddComponent<Network_Synchronization>();
			ns.allDiceSprites = dice;
			Turn_Synchronization ts = go.AddComponent<Turn_Synchronization>();
			ts.ns = ns;
			ts.myPieces = new Button[4];
			ts.myPath = new Transform[57];
			return go;
		};
		for (int i = 0; i < Emojis; i++)
		{
			string n = i.ToString();
			// n is declared in the loop body, so each factory keeps its own digit, used as key,
			// object name and text.
			Engine.Prefabs[n] = () =>
			{
				GameObject go = new GameObject(n);
				go.SetActive(false);
				go.AddComponent<PhotonView>();
				go.AddComponent<Text>().text = "emoji " + n;
				return go;
			};
		}
		Engine.Load();
		Engine.Step(1 / 60f);
		return mm;
	}

	static void Menu(Main_Menu_Manager mm, GameObject m)
	{
		mm.HUD_Image = Add<Image>("HUD_Image", m);
		// Each pref becomes a Text carrying a PlayerPref_Value whose name matches its key.
		Pref("PL_Name", m, PlayerPref_Value.typeOfData.String);
		Pref("PL_Money", m, PlayerPref_Value.typeOfData.Int);
		Pref("PL_Wins", m, PlayerPref_Value.typeOfData.Int);
		Pref("PL_Loss", m, PlayerPref_Value.typeOfData.Int);
		mm.countryName = Txt("countryName", m);
		mm.connectionStatusText = Txt("connectionStatusText", m);
		Btn("Connect", m, mm.Connect);
		Btn("PlayPrivateMatch", m, mm.PlayPrivateMatch);
		Btn("StartLocalMP", m, mm.StartLocalMP);
		Btn("StartComputer", m, mm.StartComputer);
		Btn("OpenProfileWindow", m, mm.OpenProfileWindow);
		// Menu methods that take an argument are bound through lambdas, since Btn takes a
		// parameterless Action.
		Btn("ShowOptions_True", m, () => mm.ShowOptions(true));
		Btn("ShowSpinnerInterface_True", m, () => mm.ShowSpinnerInterface(true));
		Btn("ShowIAPWindow_True", m, () => mm.ShowIAPWindow(true));

		// Windows start inactive, so Find and show skip them until something activates them.
		GameObject w = mm.profileSettingInterface = Obj("profileSettingInterface", m, false);
		mm.name_IF = Add<InputField>("name_IF", w);
		mm.playerProfile = Add<Image>("playerProfile", w);
		for (int i = 0; i < mm.allAvatars.Length; i++)
		{
			// A for loop shares one i across iterations, so each closure needs its own copy;
			// without it every button would pass 4, the value i ends on.
			int a = i;
			Btn("SelectAvatar_" + a, w, () => mm.SelectAvatar(a));
		}
		mm.countryDropDown = Add<Dropdown>("countryDropDown", w);
		// Options keep this order, so pick countryDropDown 2 chooses India.
		foreach (string country in new[] { "World", "Germany", "India", "Turkey", "United States" })
			mm.countryDropDown.options.Add(new Dropdown.OptionData(country));
		mm.continue_BTN = Btn("ContinueSettingProfile", w, mm.ContinueSettingProfile);

		w = mm.optionsScreen = Obj("optionsScreen", m, false);
		mm.soundButton = Btn("ToggleSound", w, mm.ToggleSound);
		mm.musicButton = Btn("Togglemusic", w, mm.Togglemusic);
		Btn("ShowRules_True", w, () => mm.ShowRules(true));
		Btn("openlink", w, mm.openlink);
		Btn("ShowOptions_False", w, () => mm.ShowOptions(false));
		// rulesScroll hangs under the menu, not under the options screen, so hiding the options
		// screen does not hide it.
		mm.rulesScroll = Obj("rulesScroll", m, false);
		Btn("ShowRules_False", mm.rulesScroll, () => mm.ShowRules(false));

		mm.dailyBonusUI = Obj("dailyBonusUI", m, false);
		Btn("HideDailyBonusWindow", mm.dailyBonusUI, mm.HideDailyBonusWindow);

		w = mm.spinnerUI = Obj("spinnerUI", m, false);
		mm.spinnerRotator = Obj("spinnerRotator", w).transform;
		Btn("RotateSpinner", w, mm.RotateSpinner);
		Btn("ShowSpinnerInterface_False", w, () => mm.ShowSpinnerInterface(false));
		mm.rewardWindow = Obj("rewardWindow", w, false);
		Txt("Reward Text", mm.rewardWindow);
		Btn("CollectReward", mm.rewardWindow, mm.CollectReward);
		mm.spinnerUnavailableUI = Obj("spinnerUnavailableUI", w, false);
		mm.spinnerUnavailableTime = Txt("spinnerUnavailableTime", mm.spinnerUnavailableUI);

		mm.IAP_UI = Obj("IAP_UI", m, false);
		mm.iap_back_button = Btn("ShowIAPWindow_False", mm.IAP_UI, () => mm.ShowIAPWindow(false));

		// Txt builds active objects, so the loading screen is switched off afterwards.
		mm.loadingScreen = Txt("loadingScreen", m, "Loading...").gameObject;
		mm.loadingScreen.SetActive(false);
		w = mm.LobbyInterface = Obj("LobbyInterface", m, false);
		mm.playerCountText = Txt("playerCountText", w);
		Btn("Join2Players", w, mm.Join2Players);
		Btn("Join4Players", w, mm.Join4Players);
		mm.bettingUI = Obj("bettingUI", w, false);
		// A foreach variable is fresh on each iteration, so amount needs no copy, unlike the
		// variables in the for loops.
		foreach (int amount in new[] { 100, 500, 1000, 5000 })
			Btn("SelectBettingAmt_" + amount, mm.bettingUI, () => mm.SelectBettingAmt(amount));

		w = mm.private_Interface_Lobby = Obj("private_Interface_Lobby", m, false);
		mm.private_Lobby_Options = Obj("private_Lobby_Options", w, false);
		Btn("CreatePrivateMatch", mm.private_Lobby_Options, mm.CreatePrivateMatch);
		Btn("JoinPrivateMatch", mm.private_Lobby_Options, mm.JoinPrivateMatch);
		mm.private_Lobby_Create = Obj("private_Lobby_Create", w, false);
		mm.privatePasswordText = Txt("privatePasswordText", mm.private_Lobby_Create);
		Btn("CreateMMAfterPass", mm.private_Lobby_Create, mm.CreateMMAfterPass);
		mm.private_Lobby_Join = Obj("private_Lobby_Join", w, false);
		mm.passInput = Add<InputField>("passInput", mm.private_Lobby_Join);
		Btn("JoinMMAfterPass", mm.private_Lobby_Join, mm.JoinMMAfterPass);
	}

	// The online game: its managers, the board with the 16 pieces and the 4 dice (scene photon views), and its windows.
	static void Online(Main_Menu_Manager mm, Sprite[] avatars, Sprite[] dice)
	{
		// A hidden root of its own, beside the menu.
		GameObject g = mm.mainGameInterface = Obj("mainGameInterface", null, false);
		Game_Manager gm = mm.gm = Add<Game_Manager>("Game_Manager", g);
		gm.ourMMM = mm;
		gm.allAvatars = avatars;
		Turn_Manager tm = gm.tm = Add<Turn_Manager>("Turn_Manager", g);
		tm.turnTXT = Txt("turnTXT", g);
		tm.diceOutputText = Txt("diceOutputText", g, "-");
		Path_Manager pm = Add<Path_Manager>("Path_Manager", g);
		// The path squares are built under Path_Manager, and the four paths feed its per-colour
		// fields below.
		Transform[][] paths = Board(pm.gameObject);
		GameObject choose = gm.colorChoosingInterface = Obj("colorChoosingInterface", g, false);
		for (int c = 0; c < 4; c++)
		{
			string color = Colors[c], lc = color.ToLower();
			GameObject pieces = Obj(color, g, false);
			Transform[] own = new Transform[4];
			for (int p = 0; p < 4; p++)
			{
				string name = "Piece_" + (p + 1);
				// name is declared in the loop body, so each piece's tap passes its own Piece_N to
				// the game manager.
				GameObject piece = Piece(pieces, c, p, () => gm.MovePieceForOurPlayer(name));
				// Pieces start with the Button disabled as well as not interactable (set in
				// Piece), so click refuses them.
				piece.GetComponent<Button>().enabled = false;
				// View IDs are 10 (c + 1) + p + 1: Red Piece_1 is 11 and Yellow Piece_4 is 44. The
				// dice take 1 to 4, so no two clash.
				piece.AddComponent<PhotonView>().viewID = 10 * (c + 1) + p + 1;
				piece_Script ps = piece.AddComponent<piece_Script>();
				ps.myWorldPos = -1;
				ps.myColor = color;
				// Offset of a colour's path on the ring, 13 per colour: Green's is 26.
				ps.worldAbsoluteOffset = (sbyte)(13 * c);
				// Records the yard position the piece starts at.
				ps.awakePos = piece.transform.localPosition;
				own[p] = piece.transform;
			}
			Button d = Btn("Dice_" + color, g, gm.RollDiceForOurPlayer);
			d.interactable = false;
			d.gameObject.AddComponent<Animator>();
			d.gameObject.AddComponent<PhotonView>().viewID = c + 1;
			d.gameObject.AddComponent<Dice_NW_Animation>().allSprites = dice;
			Transform emoji = Obj(lc + "Emoji", g).transform;
			// Emoji anchor on the start square's angle, 40 units beyond the ring.
			emoji.localPosition = At(13 * c, Radius + 40);
			GameObject details = Obj(lc + "Details", g, false);
			// Fields are found by name, the lower-case colour plus a suffix, such as redPieces or
			// greenPath.
			Set(gm, lc + "Pieces", pieces);
			Set(gm, lc + "Details", details);
			Set(gm, lc + "Name", Txt(lc + "Name", details));
			Set(gm, lc + "CountryText", Txt(lc + "CountryText", details));
			Set(gm, lc + "Face", Add<Image>(lc + "Face", details));
			Set(gm, lc + "BTN", Btn("UI_ChooseColorForOurPlayer_" + color, choose, () => gm.UI_ChooseColorForOurPlayer(color)));
			Set(pm, lc + "Path", paths[c]);
			Set(pm, lc + "Pieces", own);
			Set(pm, lc + "Dice", d.gameObject);
			Set(pm, lc + "Emoji", emoji);
		}
		gm.waitingScr = Obj("waitingScr", g, false);
		Txt("Text", gm.waitingScr);
		gm.winningUI = Obj("winningUI", g, false);
		Txt("Text_Greeting", gm.winningUI);
		Txt("Text_Wins", gm.winningUI);
		Txt("Text_Losses", gm.winningUI);
		Btn("MainMenuForOurPlayer", gm.winningUI, gm.MainMenuForOurPlayer);
		Btn("ReplayForOurPlayer", gm.winningUI, gm.ReplayForOurPlayer);
		Btn("ShowEmojiiUI_True", g, () => gm.ShowEmojiiUI(true));
		gm.emojiiUI = Obj("emojiiUI", g, false);
		for (int i = 0; i < Emojis; i++)
		{
			int e = i;
			Btn("ShowEmojiiForOurPlayer_" + e, gm.emojiiUI, () => gm.ShowEmojiiForOurPlayer(e));
		}
		Btn("ShowEmojiiUI_False", gm.emojiiUI, () => gm.ShowEmojiiUI(false));
		GameObject quit = mm.onlineQuittingScreen = Obj("onlineQuittingScreen", g, false);
		// Listeners run in the order they were added: MakeOurPlayerLose first, then
		// MainMenuForOurPlayer.
		Btn("MakeOurPlayerLose", quit, gm.MakeOurPlayerLose).onClick.AddListener(gm.MainMenuForOurPlayer);
		Btn("CancelOnlineQuit", quit, mm.CancelOnlineQuit);
	}

	// A game on one device: the local one, or the one against the computer (cpu).
	static void Offline(Main_Menu_Manager mm, string name, bool cpu, Sprite[] dice)
	{
		GameObject g = Obj(name, null, false);
		// Both managers share one object under the game's root.
		GameObject managers = Obj("Game_Manager_Offline", g);
		Game_Manager_Offline gmo = managers.AddComponent<Game_Manager_Offline>();
		Turn_Manger_Offline tmo = gmo.tmo = managers.AddComponent<Turn_Manger_Offline>();
		gmo.againstCPU = cpu;
		gmo.Offlinecondition = g;
		tmo.gmo = gmo;
		tmo.allDiceOPs = dice;
		// Filled per colour in the loop, with each colour's dice button.
		tmo.rollDiceBTN = new Button[4];
		tmo.turnTXT = Txt("turnTXT", g);
		tmo.diceOutputText = Txt("diceOutputText", g);
		tmo.timerText = Txt("timerText", g);
		tmo.timerImage = Add<Image>("timerImage", g);
		GameObject choose = gmo.colorChoosingInterface = Obj("colorChoosingInterface", g);
		Transform[][] paths = Board(g);
		for (int c = 0; c < 4; c++)
		{
			string color = Colors[c], lc = color.ToLower();
			Player_Offline pl = Add<Player_Offline>(color, g);
			// Turn numbers 1 to 4 follow the Colors order.
			pl.turnNumber = (byte)(c + 1);
			pl.tmo = tmo;
			pl.myPath = paths[c];
			pl.myPieces = new GameObject[4];
			// Every player carries an AI_Powered, switched off here.
			pl.gameObject.AddComponent<AI_Powered>().enabled = false;
			for (int p = 0; p < 4; p++)
			{
				string piece = "Piece_" + (p + 1);
				GameObject go = Piece(pl.gameObject, c, p, () => pl.MovePiece(piece));
				Piece_Script_Offline ps = go.AddComponent<Piece_Script_Offline>();
				ps.myWorldPos = -1;
				ps.myOwner = pl;
				// 13 c, as in the online game: Blue's path starts at ring square 13.
				ps.worldAbsoluteOffset = 13 * c;
				ps.myAnime = go.GetComponent<Animator>();
				pl.myPieces[p] = go;
				// Each Piece_Script_Offline also goes into the player's piece_1 to piece_4 fields.
				Set(pl, "piece_" + (p + 1), ps);
			}
			Button d = tmo.rollDiceBTN[c] = Btn("Dice_" + color, g, pl.RollDice);
			d.gameObject.AddComponent<Animator>();
			Set(gmo, lc + "Player", pl);
			Set(tmo, lc + "Player", pl);
			Set(gmo, lc + "Name", Txt(lc + "Name", g));
			Set(tmo, lc + "TurnInterface", Obj(lc + "TurnInterface", g, false));
			Set(tmo, lc + "NormalInterface", Obj(lc + "NormalInterface", g));
			// Only the game against the computer gets one colour button per colour.
			if (cpu) Btn("ChooseColorAgainstCPU_" + color, choose, () => gmo.ChooseColorAgainstCPU(color));
		}
		// The end screen's buttons leave the game as the quit screen's confirm does.
		UnityEngine.Events.UnityAction leave = cpu ? mm.yes : mm.yesyes;
		gmo.winningUI = Obj("winningUI", g, false);
		Btn("MainMenuForOurPlayer", gmo.winningUI, gmo.MainMenuForOurPlayer).onClick.AddListener(leave);
		Btn("ReplayForOurPlayer", gmo.winningUI, gmo.ReplayForOurPlayer).onClick.AddListener(leave);
		if (cpu)
		{
			mm.computerInterface = g;
			mm.ComputerQuittingScreen = Obj("ComputerQuittingScreen", g, false);
			Btn("yes", mm.ComputerQuittingScreen, mm.yes);
			Btn("No", mm.ComputerQuittingScreen, mm.No);
			// The computer game stops here; the quitting screen, player-count and name-choosing UI
			// below belong to the local game only.
			return;
		}
		mm.localMultiplayerInterface = g;
		mm.localQuittingScreen = Obj("localQuittingScreen", g, false);
		Btn("yesyes", mm.localQuittingScreen, mm.yesyes);
		Btn("nono", mm.localQuittingScreen, mm.nono);
		Btn("Choose_2P", choose, gmo.Choose_2P);
		Btn("Choose_3P", choose, gmo.Choose_3P);
		Btn("Choose_4P", choose, gmo.Choose_4P);
		Btn("DoneChoosing", choose, gmo.DoneChoosing);
		GameObject w = gmo.interface2P = Obj("interface2P", choose);
		gmo.upShadow = Obj("upShadow", w);
		gmo.downShadow = Obj("downShadow", w);
		// Each tick is a "selected" Text inside its option button.
		gmo.buttonImageTickUp = Txt("buttonImageTickUp", Btn("ChooseOption1_2P_True", w, () => gmo.ChooseOption1_2P(true)).gameObject, "selected").gameObject;
		gmo.buttonImageTickDown = Txt("buttonImageTickDown", Btn("ChooseOption1_2P_False", w, () => gmo.ChooseOption1_2P(false)).gameObject, "selected").gameObject;
		// Name fields start as Player 1 to Player 4.
		for (int i = 1; i <= 4; i++) Set(gmo, "name_2_" + i, Field("name_2_" + i, w, "Player " + i));
		w = gmo.interface3P = Obj("interface3P", choose, false);
		for (int i = 1; i <= 3; i++) Set(gmo, "name_3_" + i, Field("name_3_" + i, w, "Player " + i));
		gmo.buttonRings = new GameObject[12];
		// Twelve ring markers, one per ChooseColor button 0 to 11, all hidden at first. n is the
		// per-iteration copy the closure needs.
		for (int i = 0; i < 12; i++)
		{
			int n = i;
			gmo.buttonRings[n] = Txt("buttonRings_" + n, Btn("ChooseColor_" + n, w, () => gmo.ChooseColor(n)).gameObject, "selected").gameObject;
			gmo.buttonRings[n].SetActive(false);
		}
		w = gmo.interface4P = Obj("interface4P", choose, false);
		for (int i = 1; i <= 4; i++) Set(gmo, "name_4_" + i, Field("name_4_" + i, w, "Player " + i));
	}

	// The board: colour c's path is ring square (13 c + i) % 52 for i = 0..50, then its 6 home squares.
	static Transform[][] Board(GameObject parent)
	{
		Transform[] ring = new Transform[52];
		// Ring square k sits at angle k. Squares 13 c and 13 c + 8 are safe: 0, 8, 13, 21, 26, 34,
		// 39 and 47.
		for (int k = 0; k < 52; k++) ring[k] = Square("Square_" + k, parent, At(k, Radius), k, k % 13 == 0 || k % 13 == 8);
		Transform[][] paths = new Transform[4][];
		for (int c = 0; c < 4; c++)
		{
			paths[c] = new Transform[57];
			// Path index i is ring square (13 c + i) % 52: for Blue, i = 0 is 13 and i = 50 is 11,
			// two squares before its start.
			for (int i = 0; i < 51; i++) paths[c][i] = ring[(13 * c + i) % 52];
			for (int j = 1; j <= 6; j++)
				paths[c][50 + j] = Square(Colors[c] + "_Home_" + j, parent, At(13 * c + 50, Radius - 10 * j), 51 + 6 * c + j, false);
		}
		return paths;
	}

	static Transform Square(string name, GameObject parent, Vector3 at, int number, bool safe)
	{
		world_Pos w = Add<world_Pos>(name, parent);
		// Numbers reach 75, within sbyte's range of up to 127.
		w.worldPos = (sbyte)number;
		w.isItSafe = safe;
		w.transform.localPosition = at;
		return w.transform;
	}

	// A piece in its colour's yard beside its start square; its collider touches a piece on its own square only.
	static GameObject Piece(GameObject parent, int c, int p, Action tap)
	{
		Button b = Btn("Piece_" + (p + 1), parent, tap);
		b.interactable = false;
		// Pieces spread around the start square's angle, 0.7 of a square apart, 20 units outside
		// the ring: p = 0 sits at 13 c − 1.05 and p = 3 at 13 c + 1.05.
		b.transform.localPosition = At(13 * c + (p - 1.5f) * 0.7f, Radius + 20);
		b.gameObject.AddComponent<Animator>();
		b.gameObject.AddComponent<AudioSource>();
		b.gameObject.AddComponent<Collider>().radius = PieceRadius;
		return b.gameObject;
	}

	// The point at that square's angle, at that distance from the board's middle.
	static Vector3 At(float square, float distance)
	{
		// One square is 2π / 52 of a turn, and fractions are allowed: square 13 gives angle π / 2,
		// the point (0, distance).
		float a = square * 2 * MathF.PI / 52;
		return new Vector3(distance * MathF.Cos(a), distance * MathF.Sin(a), 0);
	}

	static Sprite[] Sprites(string prefix, int first, int count)
	{
		Sprite[] s = new Sprite[count];
		for (int i = 0; i < count; i++) s[i] = new Sprite { name = prefix + (first + i) };
		return s;
	}

	static void Pref(string pref, GameObject parent, PlayerPref_Value.typeOfData type)
	{
		PlayerPref_Value v = Txt(pref, parent).gameObject.AddComponent<PlayerPref_Value>();
		v.playerPrefName = pref;
		v.dataType = type;
	}

	// Wires a field by name, as the scene file does.
	static void Set(object target, string field, object value)
	{
		// GetField finds public fields only. A wrong name gives null and SetValue then throws
		// NullReferenceException, and a value of the wrong type throws ArgumentException.
		target.GetType().GetField(field).SetValue(target, value);
	}

	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Parent first, then active state; an object under an inactive parent is inactive in the
		// hierarchy whatever this flag says.
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static Text Txt(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	static InputField Field(string name, GameObject parent, string text)
	{
		InputField f = Add<InputField>(name, parent);
		f.text = text;
		return f;
	}

	static Button Btn(string name, GameObject parent, Action tap)
	{
		Button b = Add<Button>(name, parent);
		// The lambda adapts the Action to a UnityAction listener.
		b.onClick.AddListener(() => tap());
		return b;
	}
}
