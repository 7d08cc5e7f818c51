using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Main menu manager will handle all UI changes in the main menu scene
/// </summary>
public class Main_Menu_Manager : MonoBehaviour {									//This class handles the menu interface and most of the UI elements
	//Main menu scene has 3 different UI stages
	/* 
	 * 1) Initial stage where the Play option with colors is shown
	 * 2) Second stage after clicking Play will show User Nickname entry
	 * 3) Third and final stage where the player is plugged into the lobby and can play between 2/4 players
	 */
	public enum typeOfStages{			//Stages are
		mainMenu,						//MainMenu is the 1st state
		inLobby,						//InLobby is the 2nd state
		onlineGame,
		vsComputer,
		localGame,
		setting,
		iap, 
		spinner,
		bonus,
		setup
	}

	public Button soundButton;
	public static bool isSoundOn = true;
	public Sprite soundOn;
	public Sprite soundOff;
	public Button musicButton;
	private bool isMusicon = true;
	public Sprite musicon;
	public Sprite musicoff;
	public GameObject offsound;

	public GameObject music;


	public myFBHolder fbSettings;					//Facebook settings object needed for facebook login to initiliaze
	public InputField name_IF;                      //InputField for setting the username on startup
	public Button continue_BTN;						//Button to enable and disable continue based on validation check
	public string userName;						   //UserName of the player is loaded according to the PlayerPrefs
	public GameObject loadingScreen;				//UI Gameobject that holds the loading screen			
	public GameObject LobbyInterface;				//UI Gameobject that holds the Online Lobby Interface
	public GameObject mainGameInterface;			//UI Gameobject that holds the main Online game
	public Image HUD_Image;							//HUD image to show the account of the user
	public GameObject rulesScroll;					//Rules and control section UI

												   //UI Text objects to show the player and conenction info in the lobby
	[Header("All Lobby Variables")]
	public Text playerCountText;					//UI Text element that shows the player count in the online lobby
	public Text connectionStatusText;				//ConnectionStatus that shows the status of the actual connection to the lobby

												   //Online lobby global variables
	private float nopUpdateTime;					//Nop update time that will auto update the player count accoding to this time
	private bool joinedLobby;                       //Determine whether the player joined an online lobby so that sub processes work only when they need to
	private bool tried2P;                           //Will be true if the player clicked 2P lobby, will be false if the player did not click
	public Game_Manager gm;                         //Reference to Game_Manager(not offline)

	public GameObject optionsScreen;				//Options UI in main menu

	[Header("All Profile Variables")]
	public GameObject profileSettingInterface;		//Profile settings
	private string lastSettedName;					//PlayerPrefs will check if last user name is setted so it will auto input the name
	public bool hasSettedProfile;					//Has the player entered the profile setup menu before or not
	public Sprite[] allAvatars;						//All avatars in the profile
	public int currentAvatar;                       //Current player avatar
	public Image playerProfile;                     //Player profile

	public int lastCountrySetted;                  //Last country of the player
	public Dropdown countryDropDown;                //Country list
	public Text countryName;                        //Country name

	[Header("Private Match Making Variables")]
	public GameObject private_Interface_Lobby;		//Top level private match making game object
	public GameObject private_Lobby_Options;		//Current inner window of private match making(this is the first screen)
	public GameObject private_Lobby_Create;			//Second inner window of private match making(Create Room Window)
	public GameObject private_Lobby_Join;			//Joining window of the private match making feature
	private bool isPrivateMatch;                    //Boolean to check whether a private match will be created
	public Text privatePasswordText;				//Created room password for the other player to join
	public InputField passInput;					//Private room password entry

	public GameObject localMultiplayerInterface;	//Local multiplayer game interface

	public GameObject computerInterface;			//Computer interface when playing with AI

	public bool doneFBLogin;				//Indicator that is set to true if we successfully logged into facebook
	public typeOfStages currentStage;				//Stage of the player can be in main menu, in lobby or in play

	public GameObject onlineQuittingScreen;			//Online quitting screen that shows up when player wants to quit
	public GameObject localQuittingScreen;			//Local quitting screen that shows up when player wants to quit
	public GameObject ComputerQuittingScreen;

	[Header("Spinner UI")]
	public GameObject spinnerUI;					//Roulette Wheel UI
	public Transform spinnerRotator;				//Spinner rotator transform
	[SerializeField]
	private float spinSpeed;						//Spin speed of the wheel, reduces
	private bool startStoppingSpinner;              //Indicator that returns true if we started reducing the spinning speed of the roulette wheel
	public float initialSpinnerSpeed = 5f;          //Initial spinning speed of the roulette wheel
	public float spinnerStoppingSpeed = 0.1f;       //Spinning speed losing rate of the roulette wheel

	public float spinnerOutput;						//Spinner out of the wheel to determine the spin reward of the player

	public GameObject spinnerUnavailableUI;         //UI that shows spinner is not available yet
	public Text spinnerUnavailableTime;             //Text to show how much time until spinner is available again

	private bool wasSpinnerSpun;                    //Indicator that will be true if player has clicked SPIN button and spinner started to rotate
	private bool wasRewardCollected;                //Indicator that reward is collected on that spinning round

	//Group of time variables to store previous date and time to understand when player last claimed a prize from the spinner
	public int lastSpinMin,
			   lastSpinSec,
			   lastSpinDay,
			   lastSpinHour;

	private bool spinnerCalledOnce;					//Indicator that is true if spinner UI has showed the outcome and it should not be recalled again
	public int spinReward;							//Spinner reward integer

	[SerializeField]
	private float secDiff;							//Second time indicator 1 min : 60 sec
	[SerializeField]
	private float minDiff;							//Minute time indicator

	public GameObject rewardWindow;					//UI Window that opens after the spinner stopped spinning and there is a reward

	[Header("In app purchases UI")]
	public GameObject IAP_UI;						//IAP UI
	public Button iap_back_button;				    //In app purchase window's back button
	public GameObject IAPManager;                   //IAP Handler

	[Header("Daily bonus UI")]
	public GameObject dailyBonusUI;                 //Daily Bonus UI section

	[Header("Betting UI")]
	public GameObject bettingUI;               //Betting UI section

	//Initialization
	private void Start () {
		// This keeps the screen from dimming or locking during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// With this set, connecting joins the lobby by itself, which is what triggers
		// OnJoinedLobby.
		PhotonNetwork.autoJoinLobby = true;							//Autojoinlobby variable is set to true in photon settings

		continue_BTN.interactable = false;							//In 2nd stage we will disable the continue button until the player enters a name

		// Game_Manager stays off until OnJoinedRoom enables it, and OnOnlineDisconnect turns it
		// off again.
		gm.enabled = false;											//Game_Manager is disabled at this time

		loadingScreen.SetActive(false);								//Loading screen is disabled at the start
		LobbyInterface.SetActive(false);							//Online lobby UI is disabled at the start
		mainGameInterface.SetActive(false);							//Main Online game UI is disabled at the start

		optionsScreen.SetActive(false);								//Starts off inactive

		private_Interface_Lobby.SetActive(false);					//Top level private match making object
		private_Lobby_Options.SetActive(false);                    //Current inner window of private match making object
		private_Lobby_Create.SetActive(false);                     //Second inner window of private match making object
		private_Lobby_Join.SetActive(false);                       //Joining window of private match making object

		lastSettedName = PlayerPrefs.GetString("PL_Name");			   //Check for nickname variable in PlayerPrefs
		if(lastSettedName == string.Empty) {                        //If we never entered a nickname
			// With int arguments Random.Range excludes the upper bound, so the suffix runs from 1
			// to 99999.
			lastSettedName = "Guest Player " + Random.Range(1, 100000).ToString();  //Guest player will be created with random number in the range 1-100000
			PlayerPrefs.SetString("PL_Name", lastSettedName);		   //PlayerPrefs now will be stored in disk with the guest player username
		}

		name_IF.text = lastSettedName;								//Input field will write this username
		userName = lastSettedName;                                   //userName becomes the last typed string
		PhotonNetwork.playerName = lastSettedName;					//So Photon will take this as a nickname

		currentAvatar = PlayerPrefs.GetInt("PL_Avatar");			//First get the current avatar of the player
		// PL_Avatar defaults to 0 when unset. The stored index must stay within allAvatars, and
		// SelectAvatar is the only place that writes it.
		playerProfile.sprite = allAvatars[currentAvatar];			//Then show the avatar to the player
		//---------------------------------------------------------------
		lastCountrySetted = PlayerPrefs.GetInt("PL_Country");
		// A saved value of 0 or below, including the default 0 when nothing is stored, is
		// normalised to -1 and shown as "World". That means picking dropdown index 0 is also shown
		// as "World" on the next start.
		if(lastCountrySetted <= 0) {
			lastCountrySetted = -1;
			PlayerPrefs.SetInt("PL_Country", -1);
			countryName.text = "World";
			PlayerPrefs.SetString("PL_Country_Name", "World");
		}
		else if(lastCountrySetted > 0) {
			// The dropdown is set before its onValueChanged listener is added further down, so
			// restoring the saved country does not call UpdateCountryName or rewrite PlayerPrefs.
			countryDropDown.value = lastCountrySetted;
			// The saved index must be within the dropdown options, or the lookup throws.
			countryName.text = countryDropDown.options[lastCountrySetted].text;
			PlayerPrefs.SetString("PL_Country_Name", countryDropDown.options[lastCountrySetted].text);
		}
		//---------------------------------------------------------------
		name_IF.onEndEdit.AddListener((a) => { UpdateUserName(name_IF.text); });
		// The listeners are added after the saved values are loaded, so the start-up values do not
		// trigger them.
		countryDropDown.onValueChanged.AddListener(UpdateCountryName);
		//---------------------------------------------------------------


		if(PlayerPrefs.GetInt("PL_Prof") == 0) {					//Check for profile variable in PlayerPrefs
			hasSettedProfile = false;									//Not yet
		}
		else {
			hasSettedProfile = true;									//Done, and will not allow this player to get back to the setup menu							
		}

		if(!hasSettedProfile) {										//First time!
			profileSettingInterface.SetActive(true);					//So we have to show the profile settings menu
			// This runs on every start until the profile is confirmed, so the wallet is reset to
			// 1000 each launch until ContinueSettingProfile stores PL_Prof = 1.
			PlayerPrefs.SetInt("PL_Money", 1000);						//1000 initial money will be given
		}																//Until this player sets his/her profile
		else if(hasSettedProfile) {									//Ok, we have already set a profile
			profileSettingInterface.SetActive(false);					//No need to show up the menu
		}																//This player has already set profile

		spinnerUI.SetActive(false);                               //Roulette UI will start off disabled
		ShowRules(false);                                           //Rules UI will start off disabled

		//Daily bonus
		dayCheck();
	}
	
	// Update is called once per frame
	private void Update () {
		// An empty name, for example after clearing the input field, disables Continue on every
		// frame until a name is typed. The next Start replaces an empty saved name with a guest
		// name.
		if(userName != string.Empty) {								//If we have the valid userName variable
			continue_BTN.interactable = true;							//We can enable the continue button
		}
		else if(userName == string.Empty) {							//If userName variable is empty
			continue_BTN.interactable = false;							//We cannot enable the continue button
		}
		//--------------------------------------------------
		if(joinedLobby) {							            //If the online lobby is opened
		    // nopUpdateTime starts at 0, so the player count is shown on the first frame after
		    // joining the lobby and then refreshed every 5 seconds.
		    if (nopUpdateTime > 0)								//We want to update the player count online in specified interval
			    nopUpdateTime -= Time.deltaTime;				    //So we take away from a counter		
		    if (nopUpdateTime <= 0)								//When the timer gets below 0 
			    nopUpdateTime = 0;							        //We clamp it to 0
		    if (nopUpdateTime == 0)								//Again when it is 0
		    {
			    playerCountText.text = "Players Online: " + PhotonNetwork.countOfPlayers;   //We update the player counter
			    nopUpdateTime = 5;								    //And reset the timer
		    }
	    }
	    else {														//If the online lobby is not opened
		    if(!fbSettings.loggedIn) {									//But we havent logged into Facebook
			    HUD_Image.sprite = allAvatars[currentAvatar];				//Then HUD image will be current player Avatar
		    }
		    else if(fbSettings.loggedIn && fbSettings.imageData != null) {//We have logged into Facebook and the image was downloaded
			    // The rectangle is 128 by 128 from the corner, so the downloaded texture must be
			    // at least that size for Sprite.Create to succeed.
			    HUD_Image.sprite = Sprite.Create(fbSettings.imageData as Texture2D, new Rect(0f, 0f, 128f, 128f), Vector2.zero);//Set the facebook profile image to the HUD
		    }
	    }

	    //--------------------------------------------------
	    if(Input.GetKeyDown(KeyCode.Escape)) {							//Yes we went back using the Escape key
		    // Stages with no case here, such as bonus, ignore the Escape key. Every window that
		    // opens must set currentStage so that Escape closes the right one.
		    switch (currentStage) {
			    case typeOfStages.mainMenu:									//Closing while on main menu
				    Application.Quit();											//Quit the game directly
				    break;
			    case typeOfStages.inLobby:									//Closing while on lobby
				    isPrivateMatch = false;                                         //Private match indicator is set to false
				    loadingScreen.SetActive(false);									//Loading screen is dissappeared
				    LobbyInterface.SetActive(false);								    //Lobby interface is dissappeared
				    private_Interface_Lobby.SetActive(false);							//Private Lobby is dissappeared
				    private_Lobby_Options.SetActive(false);								//Private Lobby Inner window 1 is dissappeared
				    // Disconnecting drops the lobby. A later Connect goes through the loading
				    // screen and OnJoinedLobby again.
				    PhotonNetwork.Disconnect();										    //Disconnect from photon server
				    currentStage = typeOfStages.mainMenu;									//We are back in main menu
				    break;
			    case typeOfStages.onlineGame:                                  //Want to quit in the middle of a game
				    isPrivateMatch = false;
				    onlineQuittingScreen.SetActive(true);
				    break;
			    case typeOfStages.setting:                                     //Want to quit while settings are up
				    ShowOptions(false);                                         //So we will just hide the options
				    break;
		        case typeOfStages.iap:											//Want to close while an IAP pack is being shown
					back_IAP();
					ShowIAPWindow(false);										//we will just go back to normal
					break;
				case typeOfStages.setup:										//Profile settings window must be collapsed in case player returns back
					ContinueSettingProfile();
					break;
				case typeOfStages.localGame:									//Want to close while locally playing, prompt for confirmation
					localQuittingScreen.SetActive(true);
					break;
				case typeOfStages.spinner:      //Close the spinner window
					ShowSpinnerInterface(false);	//Spinner interface will be disabled
					break;
				case typeOfStages.vsComputer:   //Player use back key in mobile at the game with computer UI
					ComputerQuittingScreen.SetActive(true); //Confirm to exit from game in progress
					break;
			}
	    }

		//Spinner UI------------------------------------
		if(wasSpinnerSpun && wasRewardCollected) {	//If the spinner wheel was spun and the reward was collected
			System.DateTime tempDate = System.DateTime.Now;   //Set a datetime to current time from the computer or phone
			// This countdown only runs while a spin is marked both spun and collected. Each time
			// secDiff drops to 0, one minute is taken off and the seconds restart at 60. For
			// example, minDiff 2 with secDiff 0.5 becomes minDiff 1 with secDiff 60 half a second
			// later.
			secDiff -= Time.deltaTime;						//Second difference is counted down
			if(secDiff <= 0) {								//Check if we decresed another min
				minDiff--;										//Decrease a minute
				secDiff = 60;									//and reset the second difference
			}

			if(minDiff > 0) {								//If we still have more than 0 min diff,
				spinnerUnavailableUI.SetActive(true);			//Show UI that says you should wait
				spinnerUnavailableTime.text = ((int) minDiff) + " : " + 
											 ((int) secDiff);   //And update the time of that UI
			}
			else if(minDiff <= 0) {
				minDiff = 0;
			}

			// Reaching zero minutes hides the wait message and clears wasSpinnerSpun, which also
			// stops this block from running.
			if(minDiff == 0) {								//If we hit 0 in min diff again,
				spinnerUnavailableUI.SetActive(false);			//Disable the unavailable UI
				wasSpinnerSpun = false;							//We will reset the was spinner spun variable
			}												
		}

		if(spinSpeed > 0) {												//We still have spinning speed left on the wheel
			// spinSpeed is applied in degrees per frame, so the spin rate follows the frame rate.
			// Deceleration uses deltaTime, so with the defaults of 5 and 0.1 the wheel needs 5 /
			// 0.1 = 50 seconds after braking starts to stop.
			spinnerRotator.localEulerAngles += new Vector3(0, 0, spinSpeed);//So spin it
			float iAngle = spinnerRotator.localEulerAngles.z;			//Get the last spin transform
			// This keeps spinnerOutput within 0 to 360, the range the slice checks below expect.
			if(iAngle < 0) {												//If the angle is negative
				iAngle += 360;													//Increase the angle by 360
			}
			spinnerOutput = iAngle;										//Set spin output to the last angle
			if(startStoppingSpinner) {									//If we have started stopping the spinner
				spinSpeed -= Time.deltaTime * spinnerStoppingSpeed;			//Decrease the spinner speed over time
			}
		}

		if(spinSpeed <= 0) {	//Wheel should be 0 since we are decreasing by time
			spinSpeed = 0;		//Done, reset to 0
		}

		// Settlement runs once per spin. It needs the wheel fully stopped and a spin in progress,
		// and spinnerCalledOnce is set below so later frames skip it until RotateSpinner clears it
		// again.
		if(!spinnerCalledOnce && spinSpeed == 0 && wasSpinnerSpun) {			//Check if spinner UI is not called after the settlement at the end
			// Each branch maps the resting angle in degrees (0 to 360) to one of 16 slices of
			// about 22 to 23 degrees, snaps the wheel to a fixed angle inside that slice and sets
			// the prize. For example, an output of 200 falls in 192 to 215, so the wheel is set to
			// 204 and spinReward becomes 200. The first slice wraps through zero, covering 349 to
			// 360 and 0 to 12. Changing the wheel artwork means changing these bounds, the snap
			// angles and the prizes together.
			if(spinnerOutput >= 349 && spinnerOutput < 360 ||
				spinnerOutput >= 0 && spinnerOutput < 12) {	//First angle region, this area denotes 100 coin as prize
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 1);
				spinReward = 100;								//100 coin will be given as prize
			}
			else if(spinnerOutput >= 12 && spinnerOutput < 34) {//Second dial has 700 coin as prize
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 24);
				spinReward = 700;								//700 coins will be given as prize
			}
			else if(spinnerOutput >= 34 && spinnerOutput < 58) {//Third dial has 500 coins as prize
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 47);
				spinReward = 500;								//500 coins will be given as prize
			}
			else if(spinnerOutput >= 58 && spinnerOutput < 80) {//Fourth dial has 300 coins as prize
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 69);
				spinReward = 300;								//300 coins will be given as prize
			}
			else if(spinnerOutput >= 80 && spinnerOutput < 103) {//5th 200 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 83);
				spinReward = 200;
			}
			else if(spinnerOutput >= 103 && spinnerOutput < 124) {//6th 100 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 115);
				spinReward = 100;
			}
			else if(spinnerOutput >= 124 && spinnerOutput < 147) {//7th 600 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 137);
				spinReward = 600;
			}
			else if(spinnerOutput >= 147 && spinnerOutput < 170) {//8th 800 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 159);
				spinReward = 800;
			}
			else if(spinnerOutput >= 170 && spinnerOutput < 192) {//9th 400 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 182);
				spinReward = 400;
			}
			else if(spinnerOutput >= 192 && spinnerOutput < 215) {//10th 200 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 204);
				spinReward = 200;
			}
			else if(spinnerOutput >= 215 && spinnerOutput < 237) {//11th 1000 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 226);
				spinReward = 1000;
			}
			else if(spinnerOutput >= 237 && spinnerOutput < 260) {//12th 100 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 249);
				spinReward = 100;
			}
			else if(spinnerOutput >= 260 && spinnerOutput < 282) {//13th 900 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 273);
				spinReward = 900;
			}
			else if(spinnerOutput >= 282 && spinnerOutput < 305) {//14th 500 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 294);
				spinReward = 500;
			}
			else if(spinnerOutput >= 305 && spinnerOutput < 327) {//15th 600 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 317);
				spinReward = 600;
			}
			else if(spinnerOutput >= 327 && spinnerOutput < 349) {//16th 400 coin
				spinnerRotator.localEulerAngles = new Vector3(0, 0, 339);
				spinReward = 400;
			}
			print("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
			if(wasSpinnerSpun && !wasRewardCollected) {			
				ShowRewardWindow(spinReward);
				secDiff = 0;									//Reset all seconds
				minDiff = 0;									//Reset all minutes
				spinnerCalledOnce = true;						//After settling function to reward UI will be called once only
			}
		}
	}


	//Daily bonus function=====================================
	public void dayCheck()
	{
		string tempDay = PlayerPrefs.GetString("PlayDate");

		System.DateTime mClock = System.DateTime.Now;

		if (string.IsNullOrEmpty(tempDay))
		{
			//New play date
			Debug.Log("New Reward!");
			// The invariant culture is used both when writing and when parsing below, so the saved
			// text reads back the same whatever the device locale.
			string parseDay = System.Convert.ToString(mClock, System.Globalization.CultureInfo.InvariantCulture);
			PlayerPrefs.SetString("PlayDate", parseDay);
			dailyBonusUI.SetActive(true);
		}
		else
		{
			Debug.Log(tempDay);

			//Parse playdate back into DateTime
			System.DateTime tempDate = System.Convert.ToDateTime(tempDay, System.Globalization.CultureInfo.InvariantCulture);

			Debug.Log("LastDay: " + tempDate);
			Debug.Log("CurrDay: " + mClock);

			// Days counts whole 24-hour periods, not calendar days. A bonus shown at 23:00 is not
			// offered again at 22:59 the next evening, because only 0 full days have passed. The
			// saved date moves forward only when the bonus is shown.
			if (mClock.Subtract(tempDate).Days >= 1)
			{
				//New reward is available
				Debug.Log("New Reward!");
				string parseDay = System.Convert.ToString(mClock, System.Globalization.CultureInfo.InvariantCulture);
				PlayerPrefs.SetString("PlayDate", parseDay);
				dailyBonusUI.SetActive(true);
			}

		}
	}

	//Profile settings========================================
	/// <summary>
	/// Updates the name of the player in main menu from input field textfield
	/// </summary>
	/// <param name="s">New nickname of the player</param>
	private void UpdateUserName(string s) {
		Debug.Log("Name of player setted to " + s);			//Write debug
		lastSettedName = s;									//Update last player nickname
		// The name is saved at once on every end of edit, including an empty one.
		PlayerPrefs.SetString("PL_Name", s);					//We will write the nickname to the playerPrefs so it will survive and can be next loaded
		userName = s;										//Again we will set userName with the actual string
		PhotonNetwork.playerName = s;						//Photon network needed to instantiate objects online
	}

	private void UpdateCountryName(int i) {
		lastCountrySetted = i;
		PlayerPrefs.SetInt("PL_Country", i);
		// The index must be within the dropdown options.
		countryName.text = countryDropDown.options[lastCountrySetted].text;
		PlayerPrefs.SetString("PL_Country_Name", countryName.text);
	}


	public void ContinueSettingProfile() {
		profileSettingInterface.SetActive(false);					//Profile settings menu will disappear	
		currentStage = typeOfStages.mainMenu;								//Current stage is still main menu as we didnt connect yet
		// Once PL_Prof is 1, Start no longer shows this window or resets the wallet.
		PlayerPrefs.SetInt("PL_Prof", 1);							//PlayerPrefs will take hasSettedProfileBefore as true
		hasSettedProfile = true;									//Since we have already set our profile, bu the time hasSetted will be 1 because it was setted
	}


	//-------------------------------------------------
	//Main menu UI functions
	/// <summary>
	/// Connects to a photon server to enter lobby
	/// </summary>
	public void Connect()										//With the user name info, Connect is called from name_IF and we should connect to the lobby						
	{
		loadingScreen.SetActive(true);								//Loading screen is shown

		onlineQuittingScreen.SetActive(false);						//Cancelling the quit warning if the player quits in this step

		// The version string keeps clients apart on the server: builds with different
		// Application.version values do not see each other's rooms.
		PhotonNetwork.ConnectUsingSettings(Application.version);					//Now connect the servers using the settings made before(Photon)

	}
    /// <summary>
    /// This function initializes the lobby for players after connecting to the server.
    /// </summary>
	void OnJoinedLobby()										//This function is called by the OnJoinedLobby built in function 
	{														//which is called when the player enters the online lobby
		loadingScreen.SetActive(false);							    //So we will just disable loading screen
		Debug.Log("We connected to the lobby");					//We are joined to the lobby
		currentStage = typeOfStages.inLobby;							//So we mark the stage as in the lobby
		// isPrivateMatch is set by PlayPrivateMatch before connecting and cleared by Escape in the
		// lobby. It chooses between the public lobby with betting and the private options window.
		if(!isPrivateMatch) {											//If the player didnt click the private match callback funciton
			private_Interface_Lobby.SetActive(false);						//So the private match making will be turned off
			LobbyInterface.SetActive(true);						        //And the online lobby will be shown
			bettingUI.SetActive(true);									//Betting UI will start for any online lobby
		}
		else if(isPrivateMatch) {										//If the player clicked the private match callback funciton
			LobbyInterface.SetActive(false);
			private_Interface_Lobby.SetActive(true);
			private_Lobby_Options.SetActive(true);
		}

		// This flag is what starts the player count timer in Update. OnJoinedRoom clears it.
		joinedLobby = true;									//We will set joinedlobby variable to true here so that
															//Update function will do its job directly
	}
    /// <summary>
    /// Callback function when a player clicks the 2P game on the online lobby. It joins a 2P game room specified on the server
    /// </summary>
	public void Join2Players()								//When we join to the room for 2Players that was already created
	{
		//This function will be called by the lobby connection indicated buttons
		ExitGames.Client.Photon.Hashtable filterWith2P = new ExitGames.Client.Photon.Hashtable();   //Hashtable will store the rooms cretaed per lobby
		// The type value must equal the one set in Create2PlayersRoom (1), and the expected player
		// count must equal its MaxPlayers (2), or random joins will not find those rooms.
		filterWith2P.Add("type", 1);							//We want to join rooms created as a 2Player type
		PhotonNetwork.JoinRandomRoom(filterWith2P, 2);				//And in that room 2 people can join at once
		connectionStatusText.text = "Trying to join a 2P room.";	//Text to notify player
		// The join result arrives in a later callback, so setting tried2P after the call still
		// reaches OnPhotonRandomJoinFailed and OnJoinedRoom in time. Those two read it to pick the
		// room size and the game type.
		tried2P = true;											//Indicator that tried 2P is set
	}
    /// <summary>
    /// Callback function when a player clicks the 4P game on the online lobby. It joins a 4P game room specified on the server
    /// </summary>
    public void Join4Players()								//When we join to the room for 4Players that was already created
    {
		ExitGames.Client.Photon.Hashtable filterWith4P = new ExitGames.Client.Photon.Hashtable();
		filterWith4P.Add("type", 2);							//Same steps with join 4P game
		PhotonNetwork.JoinRandomRoom(filterWith4P, 4);				//But we are looking for a room for 4 players
		connectionStatusText.text = "Trying to join a 4P room.";	//Notify the player
        tried2P = false;									//Indicator for 4P clicked
    }
    /// <summary>
    /// This function is called when join random fails on a game. Online lobby will check whether there is a matching game and then join that match. If not this function is called
    /// </summary>
	void OnPhotonRandomJoinFailed()							//This function is called by the built-in function
	{														//But when there is no room avaible to join it has failed, hence this function is called

		Debug.Log("Join Failed");								//We will display the join failed part
		if(tried2P) {											//If we tried 2P room but nothing was there
			connectionStatusText.text = "No 2P room found on server.";                              //Notify
			// When no matching room exists, this player creates one of the same size and waits in
			// it for others to join.
			Create2PlayersRoom();                               //Create a 2P player room now instead of it
		}
		else {													//If we tried 4P room but nothing was there
			connectionStatusText.text = "No 4P room found on server.";                              //Notify
			Create4PlayersRoom();								//We are creating a 4P game room instead of it
		}
	}
    /// <summary>
    /// Creates a 2P game room on the server
    /// </summary>
    public void Create2PlayersRoom()						//When we create a 2P player room named Y
	{
		connectionStatusText.text = "Trying to create a 2P room.";	//Display we are creating a room
		RoomOptions ro = new RoomOptions();				//Create a new room option instance
		// Listing "type" for the lobby exposes the property to matchmaking. Without it the
		// JoinRandomRoom filters in Join2Players and Join4Players would never match this room.
		ro.CustomRoomPropertiesForLobby = new string[] {"type"};
		ro.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { {"type", 1} };
		ro.MaxPlayers = 2;								//We want max 2 player inside, and then start game
		PhotonNetwork.CreateRoom(userName + " 2P Room", ro, TypedLobby.Default);   //Create a 2P player Room

	}
    /// <summary>
    /// Creates a 4P game room on the server
    /// </summary>
    public void Create4PlayersRoom()						//When we create a 4P player room named Y
	{
		connectionStatusText.text = "Trying to create a 4P room.";	//Same steps as creating a 2P room but for 4 players.
		RoomOptions ro = new RoomOptions();
		ro.CustomRoomPropertiesForLobby = new string[] {"type"};
		ro.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { {"type", 2 } };
		ro.MaxPlayers = 4;
		PhotonNetwork.CreateRoom(userName + " 4P Room", ro, TypedLobby.Default);

	}
    /// <summary>
    /// This is called when a player joins a play game successfully
    /// </summary>
    public void  OnJoinedRoom()								//When we join the a room
	{
        gm.enabled = true;                                  //Game manager will be enabled
        // tried2P is the only source of the game type here. Private create and join both set it to
        // true, so private matches always play as 2 players.
        if (tried2P) {										//We can understand the gametype by simply checking whether we clicked 2P or not
			gm.currentGameType = Game_Manager.gameType.Players2;    //Set the Game_Manager's gametype to 2Players
		}
		else if(!tried2P) {                                    //If we play with 4 laters
			gm.currentGameType = Game_Manager.gameType.Players4;    //Set the Game_Manager's gametype to 4Players
		}

		connectionStatusText.text = "We joined room: " + PhotonNetwork.room.Name;                       //Notify the player
		currentStage = typeOfStages.onlineGame;                         //Set current stage to online game
		joinedLobby = false;									//We left the lobby so joined lobby is false now
		LobbyInterface.SetActive(false);                        //So we will take out the Online lobby UI
		mainGameInterface.SetActive(true);                      //And bring the main game UI
		Debug.Log ("Joined a room: " + PhotonNetwork.room.Name);	//Write it to the debugger for further creator reference

		SpawnMyPlayer();                                        //Spawn our game online
	}

	//Private Match Maker===========================
	public void PlayPrivateMatch(){				//If the player wants to play with its friend
		isPrivateMatch = true;							//Private match indicator will be true now
		Connect();
	}

	public void CreatePrivateMatch(){			//If the player wants to create a private match room
		tried2P = true;										//Online lobby will handle 2 player room now, and will try to create it
		private_Lobby_Options.SetActive(false);					//Disable private lobby first option window
		private_Lobby_Create.SetActive(true);                   //Enable private lobby second option window
		// The password is six capital letters, codes 65 to 90, followed by two digits, which gives
		// 26^6 × 100 = 30,891,577,600 possible values. The same text becomes the room name in
		// CreateMMAfterPass, and the other player must type it exactly into passInput.
		privatePasswordText.text = (char)SecureRange(65,91) + "" +	//Get a random character from the alphabet
								   (char)SecureRange(65,91) + "" + 
								   (char)SecureRange(65,91) + "" + 
								   (char)SecureRange(65,91) + "" + 
								   (char)SecureRange(65,91) + "" + 
								   (char)SecureRange(65,91) + "" + 
								   SecureRange(0,10).ToString() + "" + //Random numbers are also used
								   SecureRange(0,10).ToString();		//2 numbers are used
	}

	/// <summary>
	/// Returns a cryptographically random integer between min (inclusive) and max (exclusive)
	/// </summary>
	private static int SecureRange(int min, int max) {
		byte[] bytes = new byte[4];
		// A new generator is created and disposed on every call, so nothing is shared between
		// calls.
		using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider()) {
			rng.GetBytes(bytes);
		}
		// The upper bound is exclusive, and max must be greater than min or the modulo divides by
		// zero. For example, SecureRange(0, 10) takes the four random bytes as an unsigned value
		// modulo 10, giving 0 to 9.
		return min + (int)(System.BitConverter.ToUInt32(bytes, 0) % (uint)(max - min));
	}

	public void JoinPrivateMatch(){				    //If the player wants to join a private match room
		tried2P = true;										//Only 2 player service is available for private match making 
		private_Lobby_Options.SetActive(false);					//Disable private lobby options window
		private_Lobby_Join.SetActive(true);						//Enable the password entry window
	}

	public void CreateMMAfterPass() {			//When the second option window is entered
		connectionStatusText.text = "Trying to create a 2P private room: " + privatePasswordText.text;	//Same as created 2 player game but since it is a private match, there is no visibility for it 
		RoomOptions ro = new RoomOptions();				//But it is visible to the player creating it but only in private match making lobby
		ro.CustomRoomPropertiesForLobby = new string[] {"type"};
		ro.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { {"type", 3} };
		ro.MaxPlayers = 2;                              
		// An invisible room is not listed in the lobby and is never matched by JoinRandomRoom. It
		// can only be joined by its exact name, and its type 3 keeps it apart from the 2P (type 1)
		// and 4P (type 2) filters.
		ro.IsVisible = false;
		PhotonNetwork.CreateRoom(privatePasswordText.text, ro, TypedLobby.Default);   //As we discussed room option is different for this type of match making which is 
	}																					//Type 3

	public void JoinMMAfterPass() {				//When the join window is entered
		PhotonNetwork.JoinRoom(passInput.text); //In the ui text field the pass is written
		connectionStatusText.text = "Trying to join private room: " + passInput.text;	//Notify
		tried2P = true;										//Only 2players are available here
	}
	//-------------------------------------------------
	void SpawnMyPlayer(){						//After we joined a room we can spawn the local player
		GameObject myPlayerGO = PhotonNetwork.Instantiate("Ludo_Player", Vector3.zero, Quaternion.identity, 0);	//Instantiation here is special
		//This special instantiation requires the object to be in a folder called resources which is in assets										
		Debug.Log("Spawned Player!");
		gm.ourPlayer = myPlayerGO;										//Let the game manager know which player is ours
		// Invoke looks the method up by its name string, so renaming ShowColorInterface silently
		// stops the color chooser from appearing.
		Invoke ("ShowColorInterface", 1);								//Invoke with 1 second delay to make sure our player is spawned in correctly
	}

	void ShowColorInterface() {							//After the color interface is initially invoked we will show the interface
		gm.ShowColorChoose();							//All icons will be highlighted just a bit darker than the others,this means they are taken
	}
	//-------------------------------------------------
	/// <summary>
	/// Shows the main menu options window which is modal to current tasks
	/// </summary>
	/// <param name="flag">Determines whether the settings window is enabled or disabled</param>
	public void ShowOptions(bool flag) {				//Flag determines whether we want to show the options window or not
		if(flag) {									        //Yes we want to show the window
			currentStage = typeOfStages.setting;							//So current stage is setting
		}
		else {                                          //No we didnt want to show the window
			currentStage = typeOfStages.mainMenu;							//So we are basically turning back to the main menu
		}
		optionsScreen.SetActive(flag);                  //Whether flag is trues or false this function returns
	}

	/// <summary>
	/// Function to set the player avatar in the profile. Avatar is given by the index
	/// </summary>
	/// <param name="i">Index of the avatar from the predefined sprites in the assets</param>
	public void SelectAvatar(int i) {                   //This function has a parameter i which tells the avater's index
		currentAvatar = i;								    //Set current avatar integer to the index of the avatar
		PlayerPrefs.SetInt("PL_Avatar", currentAvatar);     //Write the avatar index to PlayerPrefs
		playerProfile.sprite = allAvatars[i];				//Show the selected avatar in the profile image
	}
	/// <summary>
	/// Function to open the profile window immediately which is modal to current task in the main menu
	/// </summary>
	public void OpenProfileWindow() {					//The profile window is opend when this function is called
		// In the setup stage Escape calls ContinueSettingProfile, which also stores the profile as
		// set.
		currentStage = typeOfStages.setup;							//Current stage is setup so we can prohibit back button
		profileSettingInterface.SetActive(true);			//Profile setup window is shown
	}
	//-------------------------------------------------
	/// <summary>
	/// Callback function to start local multiplayer between 1-4 and 2-4 players
	/// </summary>
	public void StartLocalMP() {						//A callback function to see local multiplayer UI
		// Starting from the quit confirmation also hides that panel, so the same callback serves
		// both a fresh start and a cancelled quit.
		localQuittingScreen.SetActive(false);				//Local quitting screen is disabled since we are coming from the confirm panel
		localMultiplayerInterface.SetActive(true);			//Local multiplayer interface is shown
		currentStage = typeOfStages.localGame;						//Current stage becomes local game
	}

	/// <summary>
	/// Callback function to start a 1-4 match with a computer
	/// </summary>
	public void StartComputer() {						//A callback function to see computer interface for 1-4
		ComputerQuittingScreen.SetActive(false);
		computerInterface.SetActive(true);					//Computer interface is shown
		currentStage = typeOfStages.vsComputer;						//Current stage becomes vs computer
	}

	//-------------------------------------------------

	/// <summary>
	/// Shows the spinner interface to the player callable from both execution of the spinner UI and back button
	/// </summary>
	/// <param name="flag">Determines whether the spinner interface is shown or closed</param>
	public void ShowSpinnerInterface(bool flag) {		//Spinner interface will be shown with this function from main menu
		if(flag) {											//If flag is true
			currentStage = typeOfStages.spinner;						//Current stage becomes spinner
		}
		else {												//If we are leaving the window
			currentStage = typeOfStages.mainMenu;						//We are back to main menu
		}
		spinnerUI.SetActive(flag);							//Spinner function interface will be shown
		// Hiding the reward window here means reopening the spinner never shows a leftover result.
		rewardWindow.SetActive(false);						//Reward window is disabled at all times

		//Scroll up to see all variables definition


		if(!wasRewardCollected) {											//If the reward was not collected we will check whether to show the unavailable UI and what is the remaining time
			System.DateTime tempDate = System.DateTime.Now;						//This temporary object will check the current date
			int iMin = PlayerPrefs.GetInt("SP_Min"),							//Get last Minute from playerprefs
				iSec = PlayerPrefs.GetInt("SP_Sec"),							
				iHour = PlayerPrefs.GetInt("SP_Hour"),
				iDay = PlayerPrefs.GetInt("SP_Day");

			if(iDay != tempDate.Day) {											//Since we last played previous day
				spinnerUnavailableUI.SetActive(false);							//Unavailable UI will be hidden
				Debug.Log("Different days!");
			}
			else if(iDay == tempDate.Day) {											//Same day we played the spinner
				// Only the day of the month and the hour are compared. A spin at 14:05 makes the
				// wheel unavailable when it is reopened at 14:40, and available again from 15:00.
				// A saved hour later than the current one on the same day matches neither branch
				// and leaves the UI as it was.
				if(iHour < tempDate.Hour) {										//And its passed by 1 hour until now
					spinnerUnavailableUI.SetActive(false);							//Again unavailable UI will be hidden
					Debug.Log("An hour passed");
				}
				else if(iHour == tempDate.Hour) {								//Still the same hour as we played the spinner
					spinnerUnavailableUI.SetActive(true);							//So we show the unavailable UI
					wasSpinnerSpun = true;											//Was spinner spun incidator is set
					wasRewardCollected = false;
					// A spin from the same hour whose wheel has already stopped is treated as
					// settled, so reopening the window does not show its reward again.
					spinnerCalledOnce = spinSpeed == 0;								//That spin's outcome was already shown, unless the wheel still turns
					Debug.Log ("Same hour !");										
					secDiff = -(tempDate.Second - iSec);							//Get time difference between seconds of ours and the last page they watched it
					minDiff = -(tempDate.Minute - iMin);							//Get the same time difference for minutes aswell
																				//These are basically time diff indicators and dont anything with a real time
				}
			}
		}
	}

	//IAP callback functions=====================================
	void back_IAP(){//IAP back
		IAPManager.GetComponent<Unity_Ads_Manager>().setZeroScore();
		IAPManager.GetComponent<FENLANO.In_App_Purchase_Manager>().RemoveMessage();
	}


	//Roulette UI-------------------------------------

	/// <summary>
	/// Function to sping roulette wheel over start invalidation tests
	/// </summary>
	public void RotateSpinner() {										//This function rotates the wheel, should not be called when the wheel is spinning or waiting to describe the result
		// These flags must be reset before the wheel moves. Clearing spinnerCalledOnce lets
		// settlement in Update fire once for this spin, and clearing startStoppingSpinner keeps
		// the wheel at full speed until StopSpinner sets it.
		spinnerCalledOnce = false;										//Set internal spinner once UI indicator to false
		startStoppingSpinner = false;									//Start stopping indicator is false	
		spinSpeed = initialSpinnerSpeed;								//We start from the initial spinning speed, which is 5
		wasRewardCollected = false;										//We did not collect the reward	
		wasSpinnerSpun = true;											//But the wheel spun so In the update function previously defined,
																		//We will give an output 
		StartCoroutine(StopSpinner(1f, 2f));							//Spinner is going to be stopped after 1-2 seconds, this code block will start the process
		System.DateTime lastDate = System.DateTime.Now;					//Get the current time, hours- mins - secs
		lastSpinMin = 0;	//We truncated minutes because spinner's availability
		lastSpinSec = 0;	//time is set to 24 hours(like an hour)
		lastSpinDay = lastDate.Day;
		lastSpinHour = lastDate.Hour;
		

		// Minutes and seconds are always written as 0. Only the day and hour decide availability
		// in ShowSpinnerInterface.
		PlayerPrefs.SetInt("SP_Min", lastSpinMin);						//Writes the last spin Minute, wont be used always truncated
		PlayerPrefs.SetInt("SP_Sec", lastSpinSec);						//Writes the last spin Second, truncated
		PlayerPrefs.SetInt("SP_Day", lastSpinDay);						//Writes the last spin Day of the month
		PlayerPrefs.SetInt("SP_Hour", lastSpinHour);					//Writes the last spin time in Hours
		
		Debug.Log("Noted time was " + lastSpinMin + ":" + lastSpinSec);	//Debugger of the last spin
	}

	/// <summary>
	/// Stops the roulette wheel between the specified times which are seconds
	/// </summary>
	private IEnumerator StopSpinner(float minTime, float maxTime) { //This function is called from the RotateSpinner function and is a Coroutine
		// The float version of Random.Range can return either bound, so the wait is from 1 to 2
		// seconds inclusive with the arguments used by RotateSpinner.
		float random = Random.Range(minTime, maxTime);				//Wait for X seconds
		yield return new WaitForSeconds(random);					//Random is between minTime and maxTime	
		startStoppingSpinner = true;								//After the wait start slowing the spinner
	}
	
	//Betting UI-------------------------------------
	/// <summary>
	/// Selects the money for betting for to start a game in the online lobby
	/// </summary>
	/// <param name="i">Money integer value that is going to be sent to and recieved by the online lobby</param>
	public void SelectBettingAmt(int i) {						//Money parameter i will be passed depending on the button clicked
		int money = PlayerPrefs.GetInt("PL_Money");			//We will check whether the amount of money in wallet is bigger or equal to that
		// The bet is taken from the wallet as soon as it is chosen. If the wallet is short, the
		// betting UI stays open and gm.bettingAmt keeps its previous value. For example, a wallet
		// of 1000 with a bet of 500 leaves 500.
		if(money >= i) {										//If so
			Debug.Log("You betted " + i);							//We will just debug it
			gm.bettingAmt = i;										//Set the betting amount to i
			bettingUI.SetActive(false);//After betting is done, then disable the bettingUI...
			money -= i;											//Take away the betted amount
			PlayerPrefs.SetInt("PL_Money", money);					//And ask wallet to update the amount of money you have	
		}														//They are 100% integrated to each other, simple logic...
		else {												//If not,i.e. if the menu amount is higher than the wallet amount
			Debug.Log("Not enough money");							//Throw a warning to player
		}
	}

	//-------------------------------------------------
	/// <summary>
	/// Callback function when the player presses back button while in online 2/4 match
	/// </summary>
	public void OnOnlineDisconnect(int mode)					//When a player wants to quit, this function checks whether the quit was for this game type
	{															//Mode variable decides this
		gm.enabled = false;										//Game manager will be collapsed away
		// Only modes 1 and 2 change the lobby UI. Any other value leaves it as it was, but still
		// closes the game and returns to the lobby stage.
		if(mode == 1) {											//And if he was at 2 player mode then
			LobbyInterface.SetActive(false);						//we will close the lobby interface
		}
		else if(mode == 2) {									//But if he was at 4 player mode,
			LobbyInterface.SetActive(true);							//Lobby inteface will be seen to choose one of the lobby types lastly.
		}
		mainGameInterface.SetActive(false);						//Close the main interface

		currentStage = typeOfStages.inLobby;							//We are now back off in the lobby
	}
	/// <summary>
	/// Callback function when the player clicks no when confirmation happens for the quit from the online match
	/// </summary>
	public void CancelOnlineQuit() {						//This function cancels the players wish of quitting online match
		onlineQuittingScreen.SetActive(false);				//And does that by just disabling the confirmation panel
	}
	//-------------------------------------------------
	/// <summary>
	/// Collect the reward after the settlement of the Spinner UI
	/// </summary>
	public void CollectReward(){							//When we want to collect the reward we can functionally collect it
		int i = PlayerPrefs.GetInt("PL_Money");				//Get the current money
		i += spinReward;									//Add the spinned reward to that amount
		// spinReward stays set until the next settlement, and each call adds it to the wallet.
		PlayerPrefs.SetInt("PL_Money", i);					//Set the PlayerPrefs to the newly updated amount
		wasRewardCollected = false;							//Finally indicate the process is done, user sees a clean spin UI at start; next time
		rewardWindow.SetActive(false);						//Close the reward window
	}
	//-------------------------------------------------
	/// <summary>
	/// Shows the reward window after the spinner has stopped
	/// </summary>
	/// <param name="i">Integer amount of coins to be given</param>
	public void ShowRewardWindow(int i) {					//When we want to see the reward window as a parameter i we can use this function
		Debug.Log("Reward window is getting active here!");		//Notify the developer with debug
		rewardWindow.SetActive(true);							//Show the reward window
																//Change the text according to the integer it has
		GameObject rewardText = rewardWindow.transform.Find("Reward Text").gameObject;		//Reference the Reward Text in the reward UI
		Text rewText = rewardText.GetComponent<Text>();			//Then access the Text script which is behind the rewardText
		rewText.text = "Congratulations! You have won " + i + " coins. Come back after an hour!";	//After accesing it manipulate the internal string and show reward and availability
	}
	//-------------------------------------------------
	/// <summary>
	/// Show or hide the IAP window
	/// </summary>
	/// <param name="flag">Indicator whether to show or hide the IAP window</param>
	public void ShowIAPWindow(bool flag) {					//This function is called when the player clicked to in app purchase button
															//Or the back button in 
		if(flag) {												//flag variable determines whether you are going to show it(true) or hide it (false)
			currentStage = typeOfStages.iap;							//If flag is true then we are at IAP stage
		}
		else {													//If flag is false
			currentStage = typeOfStages.mainMenu;						//we are at main menu stage since we backed
		}
		IAP_UI.SetActive(flag);									//flag is set to IAP UI here either we back(back button or we want to see IAP)
	}

	//Hide Daily Bonus -- Local botun
	public void HideDailyBonusWindow(){						//this function will give the player bonus coins
		int i = PlayerPrefs.GetInt("PL_Money");							//Get the current money
		// Each call adds 600 coins.
		i += 600;												//Add the reward to that amount
		PlayerPrefs.SetInt("PL_Money", i);						//Set the PlayerPrefs to the newly updated amount
		dailyBonusUI.SetActive(false);//hide after update sum
	}
	//-------------------------------------------------
	/// <summary>
	/// Show or hide the rules interface
	/// </summary>
	public void ShowRules(bool flag) {						//With the flag variable we can see the rules or hide it as it was before
		rulesScroll.SetActive(flag);						//Depends on flag
	}


	public void openlink(){//Show our other games
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");	
	}

	public void ToggleSound(){
		// isSoundOn is static, so it is shared by all instances and survives scene reloads. It is
		// not saved to PlayerPrefs, so every launch starts with sound on.
		isSoundOn = !isSoundOn;
		if(isSoundOn){
			Debug.Log("1");
			soundButton.image.sprite = soundOn;
			offsound.SetActive (true);
		}
		else if(!isSoundOn){
			Debug.Log("2");
			soundButton.image.sprite = soundOff;
			offsound.SetActive (false);
		}
	}

	public void Togglemusic(){
		// Unlike sound, this flag belongs to the instance and is true again whenever the scene
		// loads.
		isMusicon = !isMusicon;
		if(isMusicon){
			musicButton.image.sprite = musicon;
			music.SetActive (true);
		}
		else if(!isMusicon){
			musicButton.image.sprite = musicoff;
			music.SetActive (false);
		}
	}
	
	//-------------------------------------------------
	//Exit callbacks

	public void yes(){//Exit Without saving
		computerInterface.SetActive (false);
		
		// The offline manager is found by its child name "Game_Manager_Offline", so that child
		// must keep this name.
		computerInterface.transform.Find("Game_Manager_Offline").GetComponent<Game_Manager_Offline>().ResetComputerPieces();
		
		currentStage = typeOfStages.mainMenu;
		ComputerQuittingScreen.SetActive (false);
		
	}
	//-------------------------------------------------
	public void No(){//Turn back to the game
		ComputerQuittingScreen.SetActive (false);
	}
	//-------------------------------------------------

	public void yesyes(){
		localMultiplayerInterface.SetActive (false);
		
		// As in yes, the reset depends on the child being named "Game_Manager_Offline".
		localMultiplayerInterface.transform.Find("Game_Manager_Offline").GetComponent<Game_Manager_Offline>().ResetLocalGame();
		
		currentStage = typeOfStages.mainMenu;
		localQuittingScreen.SetActive (false);
	}
	//-------------------------------------------------
	public void nono(){
		localQuittingScreen.SetActive (false);
	}
	//-------------------------------------------------
}
