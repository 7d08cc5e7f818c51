/*
 * Runs the local client's side of an online match. Each frame it polls the Photon player list and
 * rebuilds the per-color player panels when the count changes and every player object has spawned.
 * It keeps the waiting screen up until the room is full and every player has taken a color, then
 * watches for the end of the match: a player whose Turn_Synchronization reports won, or fewer than
 * two players left after the start. At the end it updates the local win, loss and money totals in
 * PlayerPrefs once. UI buttons call the public methods, which forward to the components on
 * ourPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_Manager : MonoBehaviour
{
    /// <summary>
    /// Drives the waiting screen at the end of Update; it is set while the room is short of players
    /// and cleared only once every player object reports syncColorTaken.
    /// </summary>
    public bool waitingForPlayers;

    public GameObject redPieces, bluePieces, greenPieces, yellowPieces;
    public GameObject colorChoosingInterface;

    public GameObject ourPlayer;

    public int noOfPlayers;
    /// <summary>
    /// Player count the panels were last built for. Update compares it with noOfPlayers and only
    /// moves it forward once as many Network_Synchronization objects exist as players, so a spawn
    /// that has not finished is retried on the next frame.
    /// </summary>
    int tempPlayers;

    public Button redBTN, blueBTN, greenBTN, yellowBTN;

    public GameObject redDetails, blueDetails, greenDetails, yellowDetails;
    public Text redName, blueName, greenName, yellowName;
    public Text redCountryText, blueCountryText, greenCountryText, yellowCountryText;
    public Image redFace, blueFace, greenFace, yellowFace;

    public enum gameType
    {
        Players2,
        Players4
    }

    public gameType currentGameType;

    PhotonPlayer[] allPs;

    /// <summary>
    /// Player objects found in the scene, refreshed whenever the player count changes; it starts as
    /// four empty slots, hence the null checks in the loops that can run before the first refresh.
    /// </summary>
    public Network_Synchronization[] allNS;

    /// <summary>
    /// Set by UpdateUI when a player holding that color is shown; OnEnable clears them all.
    /// </summary>
    public bool redTaken, blueTaken, greenTaken, yellowTaken;

    public GameObject waitingScr;

    public Turn_Manager tm;

    //For Betting Amounts
    public Turn_Synchronization redPlayer, bluePlayer, greenPlayer, yellowPlayer;

    /// <summary>
    /// Limits the two-player room-hiding step to one run per enable.
    /// </summary>
    public bool calledOnce;

    //Winnning UI
    public GameObject winningUI;
    /// <summary>
    /// Set once a winner has been shown; it stops the per-frame scans for a won status and the
    /// opponent-left payout.
    /// </summary>
    bool stopCheckingForWinner;

    public Sprite[] allAvatars;

    /// <summary>
    /// Stake of this match; a win adds twice this amount to PL_Money, e.g. a stake of 50 adds 100.
    /// </summary>
    public int bettingAmt;

    public GameObject emojiiUI;

    public Main_Menu_Manager ourMMM;

    /// <summary>
    /// Guards the PlayerPrefs updates at match end so they happen only once, even though the
    /// end-of-match branches run every frame.
    /// </summary>
    bool tookWinningAmt;
    /// <summary>
    /// Counters on the winning panel, looked up by child name in OnEnable.
    /// </summary>
    Text greetText, winText, loseText;

    // Use this for initialization
    void OnEnable()
    {
        // Resets every per-match flag and hides all color pieces and the end panel, so a
        // re-enabled manager starts a fresh match with no colors taken.
        colorChoosingInterface.SetActive(false);

        redTaken = false;
        blueTaken = false;
        yellowTaken = false;
        greenTaken = false;

        redPieces.SetActive(false);
        bluePieces.SetActive(false);
        greenPieces.SetActive(false);
        yellowPieces.SetActive(false);

        winningUI.SetActive(false);

        // The children Text_Greeting, Text_Wins and Text_Losses must exist under winningUI; Find
        // returns null for a missing child and the GetComponent call then throws.
        greetText = winningUI.transform.Find("Text_Greeting").GetComponent<Text>();
        winText = winningUI.transform.Find("Text_Wins").GetComponent<Text>();
        loseText = winningUI.transform.Find("Text_Losses").GetComponent<Text>();

        tookWinningAmt = false;

        tm.gameStarted = false;
        stopCheckingForWinner = false;

        waitingForPlayers = false;
        calledOnce = false;

        allNS = new Network_Synchronization[4];

        // Zero differs from the count of any room with players in it, so the first Update that
        // sees a player searches for player objects.
        tempPlayers = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The player list is read fresh every frame, and its length is what every branch below
        // compares against.
        allPs = PhotonNetwork.playerList;
        noOfPlayers = allPs.Length;

        //Check if the number of players has changed, If so then update UI
        if (tempPlayers != noOfPlayers)
        {
            //First find all the objects again
            allNS = FindObjectsOfType<Network_Synchronization>();
            Debug.Log("Since number of players has changed " + noOfPlayers + ", we shall update UI");
            Debug.Log("\n By here ns length is " + allNS.Length + " and ps length " + allPs.Length);

            // While some player objects have not spawned, tempPlayers stays behind and this check
            // repeats. For example, 2 players with only 1 object found leaves the panels unchanged
            // until the second object appears.
            if (allNS.Length == noOfPlayers)
            {
                tempPlayers = noOfPlayers;
                UpdateUI();
            }
        }

        // Two-player rules: the game needs 2 players to start, and the match ends on a won status
        // or when the opponent leaves after the start.
        if (currentGameType == gameType.Players2)
        {
            if (allPs.Length < 2 && !tm.gameStarted)
            {
                waitingScr.transform.Find("Text").GetComponent<Text>().text = "Waiting For other players";

                waitingForPlayers = true;
            }
            else if (tm.gameStarted && allPs.Length < 2 && !stopCheckingForWinner)
            {
                //if opponent player has left
                winningUI.SetActive(true);
                // This branch runs every frame while we are alone after the start.
                // stopCheckingForWinner is not set here, so tookWinningAmt is what keeps the
                // reward to a single payment of twice the stake.
                greetText.text = "Congratulations!";

                if (!tookWinningAmt)
                {
                    int i = PlayerPrefs.GetInt("PL_Wins");
                    i++;
                    PlayerPrefs.SetInt("PL_Wins", i);

                    int money = PlayerPrefs.GetInt("PL_Money");
                    money += bettingAmt * 2;
                    PlayerPrefs.SetInt("PL_Money", money);
                    Debug.Log("We won " + bettingAmt * 2);

                    tookWinningAmt = true;
                }
            }
            else if (tm.gameStarted && allPs.Length == 2 && !calledOnce)
            {
                // Once the game has started with both seats filled, only the master client hides
                // the room; calledOnce keeps this to one call.
                if (ourPlayer.GetComponent<Network_Synchronization>().isMaster)
                {
                    ourPlayer.GetComponent<Network_Synchronization>().MakeRoomVisible(false);
                }

                calledOnce = true;
            }
            else if (allPs.Length == 2 && waitingForPlayers)
            {
                // Counts players that have taken a color; i reaches noOfPlayers only if every
                // object counts. With 2 players and one still choosing, i ends at 1 and the
                // waiting screen stays.
                int i = 0;

                // The count is only trusted when the object list matches the player list.
                if (allNS.Length == noOfPlayers)
                {
                    foreach (Network_Synchronization n in allNS)
                    {
                        if (n.syncColorTaken)
                        {
                            i++;
                        }
                        else
                        {
                            Debug.Log("Can't start game because some players are still picking color");
                        }

                        if (i == noOfPlayers)
                        {
                            Debug.Log("Now all players have picked colors , so game must begin!");
                            waitingForPlayers = false;
                        }
                    }
                }
            }

            // Scans for any player whose turn status is won, and compares the winner's color with
            // ourPlayer's to choose between a win and a loss.
            if (!stopCheckingForWinner && allNS.Length > 0)
            {
                 foreach (Network_Synchronization n in allNS)
                 {
                    if(n != null)
                    {
                        if (n.GetComponent<Turn_Synchronization>().currentStatus == Turn_Synchronization.typeOfTurns.won)
                        {
                            winningUI.SetActive(true);

                            // Players are told apart by syncColor here, so the win is ours only
                            // when the winner's color equals our own.
                            if (n.syncColor == ourPlayer.GetComponent<Network_Synchronization>().syncColor)
                            {
                                greetText.text = "Congratulations!";

                                if(!tookWinningAmt)
                                {
                                    int i = PlayerPrefs.GetInt("PL_Wins");
                                    i++;
                                    PlayerPrefs.SetInt("PL_Wins", i);

                                    int money = PlayerPrefs.GetInt("PL_Money");
                                    money += bettingAmt * 2;
                                    PlayerPrefs.SetInt("PL_Money", money);
                                    Debug.Log("We won " + bettingAmt * 2);

                                    tookWinningAmt = true;
                                }
                            }
                            else
                            {
                                greetText.text = "Sorry!";

                                if (!tookWinningAmt)
                                {
                                    // A loss only counts in PL_Loss; money is not changed here.
                                    int i = PlayerPrefs.GetInt("PL_Loss");
                                    i++;
                                    PlayerPrefs.SetInt("PL_Loss", i);

                                    tookWinningAmt = true;
                                }
                            }

                            // The panel shows the stored totals after this match's update.
                            winText.text = PlayerPrefs.GetInt("PL_Wins").ToString();
                            loseText.text = PlayerPrefs.GetInt("PL_Loss").ToString();

                            // Ends the winner scans and the opponent-left payout for the rest of
                            // this enable.
                            stopCheckingForWinner = true;
                        }
                    }
                 }
            }

        }
        else if (currentGameType == gameType.Players4)
        {
            // Four-player rules: the game needs 4 players to start. Without a won status, the
            // match ends early only when fewer than 2 players remain, that is, when we are alone.
            if (allPs.Length < 4 && !tm.gameStarted)
            {
                waitingScr.transform.Find("Text").GetComponent<Text>().text = "Waiting For other players";

                waitingForPlayers = true;
            }
            else if(tm.gameStarted && allPs.Length < 2 && !stopCheckingForWinner)
            {
                //if every opponent player has left
                winningUI.SetActive(true);
                greetText.text = "Congratulations!";

                if (!tookWinningAmt)
                {
                    int i = PlayerPrefs.GetInt("PL_Wins");
                    i++;
                    PlayerPrefs.SetInt("PL_Wins", i);

                    int money = PlayerPrefs.GetInt("PL_Money");
                    money += bettingAmt * 2;
                    PlayerPrefs.SetInt("PL_Money", money);
                    Debug.Log("We won " + bettingAmt * 2);

                    tookWinningAmt = true;
                }
            }
            else if (allPs.Length == 4 && waitingForPlayers)
            {
                // Same color-taken count as in the two-player case, with 4 as the target.
                int i = 0;

                if (allNS.Length == noOfPlayers)
                {
                    foreach (Network_Synchronization n in allNS)
                    {
                        if (n.syncColorTaken)
                        {
                            i++;
                        }
                        else
                        {
                            Debug.Log("Can't start game because some players are still picking color");
                        }

                        if (i == noOfPlayers)
                        {
                            Debug.Log("Now all players have picked colors , so game must begin!");
                            waitingForPlayers = false;
                        }
                    }
                }
            }

            // Same winner scan as for two players; null entries are skipped by the same condition
            // that tests the status.
            if (!stopCheckingForWinner)
            {
                foreach (Network_Synchronization n in allNS)
                {
                    if (n != null && n.GetComponent<Turn_Synchronization>().currentStatus == Turn_Synchronization.typeOfTurns.won)
                    {
                        winningUI.SetActive(true);

                        if (n.syncColor == ourPlayer.GetComponent<Network_Synchronization>().syncColor)
                        {
                            greetText.text = "Congratulations!";

                            if (!tookWinningAmt)
                            {
                                int i = PlayerPrefs.GetInt("PL_Wins");
                                i++;
                                PlayerPrefs.SetInt("PL_Wins", i);

                                int money = PlayerPrefs.GetInt("PL_Money");
                                money += bettingAmt * 2;
                                PlayerPrefs.SetInt("PL_Money", money);
                                Debug.Log("We won " + bettingAmt * 2);

                                tookWinningAmt = true;
                            }
                        }
                        else
                        {
                            greetText.text = "Sorry!";
                            if (!tookWinningAmt)
                            {
                                int i = PlayerPrefs.GetInt("PL_Loss");
                                i++;
                                PlayerPrefs.SetInt("PL_Loss", i);

                                tookWinningAmt = true;
                            }
                        }

                        winText.text = PlayerPrefs.GetInt("PL_Wins").ToString();
                        loseText.text = PlayerPrefs.GetInt("PL_Loss").ToString();

                        stopCheckingForWinner = true;
                    }
                }
            }
        }
        

        // The waiting screen only mirrors waitingForPlayers, which the branches above set and
        // clear.
        if (waitingForPlayers)
        {
            waitingScr.SetActive(true);
        }
        else
        {
            waitingScr.SetActive(false);
        }
    }

   /// <summary>
   /// Opens the color picker with every button enabled, then disables each color already held by a
   /// player object, using the 1 to 4 codes of syncColor. Players still at 0 block nothing.
   /// </summary>
   public void ShowColorChoose()
    {
        Debug.Log("We are turning off all color texts bCoz player will be choosing the color!");
        redDetails.SetActive(false);
        blueDetails.SetActive(false);
        greenDetails.SetActive(false);
        yellowDetails.SetActive(false);

        redBTN.interactable = true;
        blueBTN.interactable = true;
        greenBTN.interactable = true;
        yellowBTN.interactable = true;

        colorChoosingInterface.SetActive(true);

        foreach (Network_Synchronization n in allNS)
        {
            if (n != null)
            {
                if (n.syncColor == 1)
                {
                    redBTN.interactable = false;
                }
                else if (n.syncColor == 2)
                {
                    blueBTN.interactable = false;
                }
                else if (n.syncColor == 3)
                {
                    greenBTN.interactable = false;
                }
                else if (n.syncColor == 4)
                {
                    yellowBTN.interactable = false;
                }
            }
        }
    }

    /// <summary>
    /// Takes the color name from the button, e.g. "Red", which ApplyColor maps to code 1. It marks
    /// our color as taken so Update's waiting check can count it, and after a 1 second delay asks
    /// the clients to refresh their panels.
    /// </summary>
    public void UI_ChooseColorForOurPlayer(string c)
    {
        ourPlayer.GetComponent<Network_Synchronization>().ApplyColor(c);
        colorChoosingInterface.SetActive(false);
        ourPlayer.GetComponent<Network_Synchronization>().syncColorTaken = true;

        StartCoroutine(StartRPCAfter(1f));
    }

    /// <summary>
    /// Starts a roll on our player's object; the result is fixed there one second later.
    /// </summary>
    public void RollDiceForOurPlayer()
    {
        ourPlayer.GetComponent<Network_Synchronization>().StartRollingDice();
    }

    public void MovePieceForOurPlayer(string s)
    {
        ourPlayer.GetComponent<Turn_Synchronization>().MovePiece(s);
    }

    /// <summary>
    /// Disconnection finishes later; when it does, our player object calls DisconnectMe with mode
    /// 1.
    /// </summary>
    public void MainMenuForOurPlayer()
    {
        ourPlayer.GetComponent<Network_Synchronization>().DisconnectFromNetwork();
        Debug.Log("Player pressed main menu so he should disconnect");
    }

    /// <summary>
    /// Counts a loss in PL_Loss without touching money or the network.
    /// </summary>
    public void MakeOurPlayerLose()
    {
        int i = PlayerPrefs.GetInt("PL_Loss");
        i++;
        PlayerPrefs.SetInt("PL_Loss", i);
    }

    /// <summary>
    /// Leaves the room and calls DisconnectMe with mode 2 without waiting for the leave to finish.
    /// </summary>
    public void ReplayForOurPlayer()
    {
        ourPlayer.GetComponent<Network_Synchronization>().ReplayOnNetwork();
        Debug.Log("Player Pressed replay so he should not disconnect");
    }


    /// <summary>
    /// Sends the emoji through our player's Turn_Synchronization, then closes the emoji panel.
    /// </summary>
    public void ShowEmojiiForOurPlayer(int i)
    {
        ourPlayer.GetComponent<Turn_Synchronization>().ShowEmoji(i);
        ShowEmojiiUI(false);
    }

    /// <summary>
    /// Fills the panel of each color held by a player object: the Turn_Synchronization reference,
    /// nickname, country and face, then shows that color's pieces. Objects with syncColor 0 are
    /// logged and skipped, so their panel keeps whatever state it had.
    /// </summary>
    public void UpdateUI()
    {
        //Apply to every turn
        for (int i = 0; i < allNS.Length; i++)
        {
            if (allNS[i] == null) continue;
            //Red one
            Debug.Log("Checking syncColor on " + (i + 1) + ":" + allNS[i].photonView.owner.NickName);
            if (allNS[i].syncColor == 1)
            {
                Debug.Log("color found = " + 1);
                redDetails.SetActive(true);

                redPlayer = allNS[i].GetComponent<Turn_Synchronization>();

                redName.text = allNS[i].photonView.owner.NickName;
                redCountryText.text = allNS[i].syncCountry;

                // A syncSpriteIndex of 100 means the face comes from the synced texture rather
                // than allAvatars. Until that texture exists, the whole method is run again after
                // 1 second, and each color still waiting starts its own retry.
                if(allNS[i].syncSpriteIndex == 100)
                {
                    Texture2D tt = allNS[i].syncIMG;

                    if (tt == null)
                    {
                        //Start coroutine to keep calling this function because player didn't choose image , so keep waiting till he chooses one
                        StartCoroutine(Update_UI_After(1));
                    }
                    else
                    {
                        // Takes a 130 by 130 area from the texture's lower-left corner with the
                        // pivot at that corner, the same size as the textures made for remote
                        // players.
                        redFace.sprite = Sprite.Create(tt, new Rect(0, 0, 130, 130), Vector2.zero);
                    }
                }
                else if(allNS[i].syncSpriteIndex != 100)
                {
                    redFace.sprite = allAvatars[allNS[i].syncSpriteIndex];
                }
                Debug.Log("Tried setting the texture!!");

                redPieces.SetActive(true);
                redTaken = true;
            }
            //Blue one
            else if (allNS[i].syncColor == 2)
            {
                Debug.Log("color found = " + 2);
                blueDetails.SetActive(true);

                bluePlayer = allNS[i].GetComponent<Turn_Synchronization>();

                blueName.text = allNS[i].photonView.owner.NickName;
                blueCountryText.text = allNS[i].syncCountry;

                if (allNS[i].syncSpriteIndex == 100)
                {
                    Texture2D tt = allNS[i].syncIMG;

                    if (tt == null)
                    {
                        //Start coroutine to keep calling this function because player didn't choose image , so keep waiting till he chooses one
                        StartCoroutine(Update_UI_After(1));
                    }
                    else
                    {
                        blueFace.sprite = Sprite.Create(tt, new Rect(0, 0, 130, 130), Vector2.zero);
                    }
                }
                else if (allNS[i].syncSpriteIndex != 100)
                {
                    blueFace.sprite = allAvatars[allNS[i].syncSpriteIndex];
                }
                Debug.Log("Tried setting the texture!!");

                bluePieces.SetActive(true);
                blueTaken = true;
            }
            //Green One
            else if (allNS[i].syncColor == 3)
            {
                Debug.Log("color found = " + 3);
                greenDetails.SetActive(true);

                greenPlayer = allNS[i].GetComponent<Turn_Synchronization>();

                greenName.text = allNS[i].photonView.owner.NickName;
                greenCountryText.text = allNS[i].syncCountry;

                if (allNS[i].syncSpriteIndex == 100)
                {
                    Texture2D tt = allNS[i].syncIMG;

                    if (tt == null)
                    {
                        //Start coroutine to keep calling this function because player didn't choose image , so keep waiting till he chooses one
                        StartCoroutine(Update_UI_After(1));
                    }
                    else
                    {
                        greenFace.sprite = Sprite.Create(tt, new Rect(0, 0, 130, 130), Vector2.zero);
                    }
                }
                else if (allNS[i].syncSpriteIndex != 100)
                {
                    greenFace.sprite = allAvatars[allNS[i].syncSpriteIndex];
                }
                Debug.Log("Tried setting the texture!!");

                greenPieces.SetActive(true);
                greenTaken = true;
            }
            //Yellow one
            else if (allNS[i].syncColor == 4)
            {
                Debug.Log("color found = " + 4);
                yellowDetails.SetActive(true);

                yellowPlayer = allNS[i].GetComponent<Turn_Synchronization>();

                
                yellowName.text = allNS[i].photonView.owner.NickName;
                yellowCountryText.text = allNS[i].syncCountry;

                if (allNS[i].syncSpriteIndex == 100)
                {
                    Texture2D tt = allNS[i].syncIMG;

                    if (tt == null)
                    {
                        //Start coroutine to keep calling this function because player didn't choose image , so keep waiting till he chooses one
                        StartCoroutine(Update_UI_After(1));
                    }
                    else
                    {
                        yellowFace.sprite = Sprite.Create(tt, new Rect(0, 0, 130, 130), Vector2.zero);
                    }
                }
                else if (allNS[i].syncSpriteIndex != 100)
                {
                    yellowFace.sprite = allAvatars[allNS[i].syncSpriteIndex];
                }
                Debug.Log("Tried setting the texture!!");

                yellowPieces.SetActive(true);
                yellowTaken = true;
            }
            else
            {
                Debug.Log("No text update because syncColor was 0");
            }
        }
    }

    /// <summary>
    /// Waits f seconds and reopens the room. It then sends Update_UI_RPC on every player object to
    /// all clients; only the client that owns each object acts on it, so each player's client
    /// refreshes its own panels.
    /// </summary>
    IEnumerator StartRPCAfter(float f)
    {
        yield return new WaitForSeconds(f);

        ourPlayer.GetComponent<Network_Synchronization>().MakeRoomVisible(true);

        foreach (Network_Synchronization n in allNS)
        {
            if (n != null)
            {
                n.GetComponent<PhotonView>().RPC("Update_UI_RPC", PhotonTargets.All);
            }
        }
    }

    /// <summary>
    /// Retry that UpdateUI uses while a custom face texture is missing.
    /// </summary>
    IEnumerator Update_UI_After(float f)
    {
        Debug.Log("Update of UI delayed");
        yield return new WaitForSeconds(f);
        UpdateUI();
    }

    /// <summary>
    /// Hands the mode on to the main menu manager: 1 after a full disconnect, 2 after leaving the
    /// room to replay.
    /// </summary>
    public void DisconnectMe(int mode)
    {
        Debug.Log("Disconnecting the local player");
        ourMMM.OnOnlineDisconnect(mode);
    }

    public void ShowEmojiiUI(bool flag)
    {
        emojiiUI.SetActive(flag);
    }
}
