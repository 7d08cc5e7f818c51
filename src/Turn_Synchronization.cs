using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance exists per player. The owning client drives the turn state machine and writes
/// syncCurrentStatus. Other clients only read that byte and mirror announcements and turn changes
/// on their own Turn_Manager.
/// </summary>
public class Turn_Synchronization : Photon.MonoBehaviour
{
    public enum typeOfTurns
    {
        /// <summary>
        /// currentStatus is set from syncCurrentStatus by explicit comparisons, not by casting, so
        /// this enum's order does not have to match the byte codes.
        /// </summary>
        waitingForTurn, turn, rollindDice, movingPiece, endTurn, repeatTurn, won // Basic type of turns
    }

    public typeOfTurns currentStatus;

    public bool hasRolledDice;
    public bool hasMovedPieces;

    public Network_Synchronization ns;

    /// <summary>
    /// Codes: 1 waiting, 2 turn, 3 rolling, 4 moving, 5 end turn, 6 repeat turn, 7 won. The initial
    /// 0 matches no code and leaves currentStatus untouched.
    /// </summary>
    public byte syncCurrentStatus = 0; // Synchronized current status number of this player's

    byte turnNumber;

    bool calledOnce = false;
    bool unLocalCalledOnce = false;

    Turn_Manager myTM;

    public Turn_Manager otherTM;

    byte tempLastTurn = 0;

    public string myName;

    public Path_Manager myPM;

    public Button[] myPieces;
    piece_Script piece_1;
    piece_Script piece_2;
    piece_Script piece_3;
    piece_Script piece_4;

    public Transform[] myPath;

    bool calculatedPieceStatus;
    bool finishedAssigningPieceStatus;

    byte lastDiceOutput = 0;

    bool endedTurn = false;

    public bool hasCuttedSomeOne = false;

    public enum optionType
    {
        noOptions, singleOption, multipleOption // 3 types of each option
    }

    public optionType options;

    public piece_Script lastMovable = null;

    bool movedSingle = false;

    public Transform emojiSpawn;

    /// <summary>
    /// Only syncCurrentStatus travels over the network. The writing and reading branches must send
    /// and receive the same values in the same order.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(syncCurrentStatus);
        }

        else if (stream.isReading)
        {
            // ReceiveNext returns object. The sender writes a byte, so this cast must stay byte if
            // the field type changes.
            syncCurrentStatus = (byte)stream.ReceiveNext();
        }
    }

    /// <summary>
    /// The owner's copy gets myTM and myPM, while other copies get only otherTM. myTM stays null on
    /// remote copies, and StartGameOnAllPlayers relies on that.
    /// </summary>
    void Start()
    {
        if (photonView.isMine) // If this is my Synchronizer
        {
            myTM = FindObjectOfType<Turn_Manager>(); // Find the turn manager in this scene
            myPM = FindObjectOfType<Path_Manager>(); // Find the path manager in this scene
        }

        else if (!photonView.isMine) // If this is other player's synchronizer
        {
            otherTM = FindObjectOfType<Turn_Manager>(); // Find the turn manager in this scene
        }
    }

    void Update()
    {
        if (photonView.isMine) // If this is my Synchronizer
        {
            if (!myTM.gameStarted)
            {
                // calledOnce makes sure one start coroutine is queued, even though this check
                // repeats every frame until gameStarted flips.
                if (!ns.gmMine.waitingForPlayers && calledOnce == false) // If game is going to start.
                {
                    StartCoroutine(StartRPCAfter(1f)); // Call this function with one second delay
                    calledOnce = true; // Make sure it will only run once
                }
            }

            else if (myTM.gameStarted) // If game started
            {
                if (PhotonNetwork.room.IsVisible)  // If room is visible
                {
                    // Once play begins, the room is hidden so it is no longer listed to players
                    // looking for a match.
                    PhotonNetwork.room.IsVisible = false; // Make it unvisible even it is 2 players 2 teams match.
                }

                // syncColor 1 to 4 selects the colour. Any other value leaves myName empty, which
                // skips the setup, the win check and the remote name lookup.
                if (myName == string.Empty) // If i don't have name
                {
                    switch (ns.syncColor)
                    {
                        case 1:
                            myName = "Red";
                            break;

                        case 2:
                            myName = "Blue";
                            break;

                        case 3:
                            myName = "Green";
                            break;

                        case 4:
                            myName = "Yellow";
                            break;
                    }
                }

                // A null myPieces[0] serves as the "not set up yet" marker, so this block runs on
                // the first frame a name exists. myPieces must already hold four slots.
                if (myName != string.Empty && myPieces[0] == null) // If I have roll then..
                {
                    // Runs four times. The enabling, dice ownership and rollDiceBTN steps repeat
                    // on every pass; only myPieces[i] and the matching piece field change.
                    for (int i = 0; i <= 3; ++i)
                    {
                        if (myName == "Red") // Enable red pieces
                        {
                            foreach (Transform red in myPM.redPieces)
                            {
                                red.GetComponent<Button>().enabled = true;
                            }
                            Button rollingDice = myPM.redDice.GetComponent<Button>();
                            // Ownership of the dice and pieces moves to this player, so their
                            // PhotonViews are controlled from this client.
                            rollingDice.GetComponent<PhotonView>().TransferOwnership(photonView.ownerId);
                            rollingDice.interactable = true;
                            myTM.rollDiceBTN = rollingDice;
                            myPieces[i] = myPM.redPieces[i].GetComponent<Button>(); // Set which pieces I own
                            // The piece fields are picked by GameObject name, not by index. A
                            // piece not named Piece_1 to Piece_4 leaves its field null, and the
                            // cleared-status checks below then fail.
                            switch (myPieces[i].name)
                            {
                                case "Piece_1":
                                    piece_1 = myPieces[i].GetComponent<piece_Script>();
                                    piece_1.photonView.TransferOwnership(photonView.ownerId);
                                    piece_1.myOwner = this;
                                    break;

                                case "Piece_2":
                                    piece_2 = myPieces[i].GetComponent<piece_Script>();
                                    piece_2.photonView.TransferOwnership(photonView.ownerId);
                                    piece_2.myOwner = this;
                                    break;

                                case "Piece_3":
                                    piece_3 = myPieces[i].GetComponent<piece_Script>();
                                    piece_3.photonView.TransferOwnership(photonView.ownerId);
                                    piece_3.myOwner = this;
                                    break;

                                case "Piece_4":
                                    piece_4 = myPieces[i].GetComponent<piece_Script>();
                                    piece_4.photonView.TransferOwnership(photonView.ownerId);
                                    piece_4.myOwner = this;
                                    break;
                            }
                        }

                        else if (myName == "Blue") // Enable blue pieces
                        {
                            foreach (Transform blue in myPM.bluePieces)
                            {
                                blue.GetComponent<Button>().enabled = true;
                            }
                            Button rollingDice = myPM.blueDice.GetComponent<Button>();
                            rollingDice.GetComponent<PhotonView>().TransferOwnership(photonView.ownerId);
                            rollingDice.interactable = true;
                            myTM.rollDiceBTN = rollingDice;
                            myPieces[i] = myPM.bluePieces[i].GetComponent<Button>(); // Set which pieces I own
                            switch (myPieces[i].name)
                            {
                                case "Piece_1":
                                    piece_1 = myPieces[i].GetComponent<piece_Script>();
                                    piece_1.photonView.TransferOwnership(photonView.ownerId);
                                    piece_1.myOwner = this;
                                    break;

                                case "Piece_2":
                                    piece_2 = myPieces[i].GetComponent<piece_Script>();
                                    piece_2.photonView.TransferOwnership(photonView.ownerId);
                                    piece_2.myOwner = this;
                                    break;

                                case "Piece_3":
                                    piece_3 = myPieces[i].GetComponent<piece_Script>();
                                    piece_3.photonView.TransferOwnership(photonView.ownerId);
                                    piece_3.myOwner = this;
                                    break;

                                case "Piece_4":
                                    piece_4 = myPieces[i].GetComponent<piece_Script>();
                                    piece_4.photonView.TransferOwnership(photonView.ownerId);
                                    piece_4.myOwner = this;
                                    break;
                            }
                        }

                        else if (myName == "Green") // Enable green pieces
                        {
                            foreach (Transform green in myPM.greenPieces)
                            {
                                green.GetComponent<Button>().enabled = true;
                            }
                            Button rollingDice = myPM.greenDice.GetComponent<Button>();
                            rollingDice.GetComponent<PhotonView>().TransferOwnership(photonView.ownerId);
                            rollingDice.interactable = true;
                            myTM.rollDiceBTN = rollingDice;
                            myPieces[i] = myPM.greenPieces[i].GetComponent<Button>();// Set which pieces I own
                            switch (myPieces[i].name)
                            {
                                case "Piece_1":
                                    piece_1 = myPieces[i].GetComponent<piece_Script>();
                                    piece_1.photonView.TransferOwnership(photonView.ownerId);
                                    piece_1.myOwner = this;
                                    break;

                                case "Piece_2":
                                    piece_2 = myPieces[i].GetComponent<piece_Script>();
                                    piece_2.photonView.TransferOwnership(photonView.ownerId);
                                    piece_2.myOwner = this;
                                    break;

                                case "Piece_3":
                                    piece_3 = myPieces[i].GetComponent<piece_Script>();
                                    piece_3.photonView.TransferOwnership(photonView.ownerId);
                                    piece_3.myOwner = this;
                                    break;

                                case "Piece_4":
                                    piece_4 = myPieces[i].GetComponent<piece_Script>();
                                    piece_4.photonView.TransferOwnership(photonView.ownerId);
                                    piece_4.myOwner = this;
                                    break;
                            }
                        }

                        else if (myName == "Yellow") // Enable yellow pieces
                        {
                            foreach (Transform yellow in myPM.yellowPieces)
                            {
                                yellow.GetComponent<Button>().enabled = true;
                            }
                            Button rollingDice = myPM.yellowDice.GetComponent<Button>();
                            rollingDice.GetComponent<PhotonView>().TransferOwnership(photonView.ownerId);
                            rollingDice.interactable = true;
                            myTM.rollDiceBTN = rollingDice;
                            myPieces[i] = myPM.yellowPieces[i].GetComponent<Button>(); // Set which pieces I own
                            switch (myPieces[i].name)
                            {
                                case "Piece_1":
                                    piece_1 = myPieces[i].GetComponent<piece_Script>();
                                    piece_1.photonView.TransferOwnership(photonView.ownerId);
                                    piece_1.myOwner = this;
                                    break;

                                case "Piece_2":
                                    piece_2 = myPieces[i].GetComponent<piece_Script>();
                                    piece_2.photonView.TransferOwnership(photonView.ownerId);
                                    piece_2.myOwner = this;
                                    break;

                                case "Piece_3":
                                    piece_3 = myPieces[i].GetComponent<piece_Script>();
                                    piece_3.photonView.TransferOwnership(photonView.ownerId);
                                    piece_3.myOwner = this;
                                    break;

                                case "Piece_4":
                                    piece_4 = myPieces[i].GetComponent<piece_Script>();
                                    piece_4.photonView.TransferOwnership(photonView.ownerId);
                                    piece_4.myOwner = this;
                                    break;
                            }
                        }
                        myTM.TakeMeOnTopOfOthers(myPieces[0].transform.parent);
                    }

                    // Fills myPath from the chosen colour's path. myPath must already have 57
                    // slots; index 0 is where an opened piece starts.
                    for (int i = 0; i < 57; i++)
                    {
                        if (myName == "Red")
                        {
                            myPath[i] = myPM.redPath[i];
                            emojiSpawn = myPM.redEmoji;
                        }

                        else if (myName == "Blue")
                        {
                            myPath[i] = myPM.bluePath[i];
                            emojiSpawn = myPM.blueEmoji;
                        }

                        else if (myName == "Green")
                        {
                            myPath[i] = myPM.greenPath[i];
                            emojiSpawn = myPM.greenEmoji;
                        }

                        else if (myName == "Yellow")
                        {
                            myPath[i] = myPM.yellowPath[i];
                            emojiSpawn = myPM.yellowEmoji;
                        }
                    }
                }

                // Win check on every frame. Four cleared pieces set code 7, which blocks both turn
                // branches below, so this client stays in the won state.
                if (myName != string.Empty)
                {
                    int cleared = 0;
                    if (piece_1.myStatus == piece_Script.typeOfStatus.cleared)
                    {
                        cleared++;
                    }

                    if (piece_2.myStatus == piece_Script.typeOfStatus.cleared)
                    {
                        cleared++;
                    }

                    if (piece_3.myStatus == piece_Script.typeOfStatus.cleared)
                    {
                        cleared++;
                    }

                    if (piece_4.myStatus == piece_Script.typeOfStatus.cleared)
                    {
                        cleared++;
                    }

                    if (cleared == 4)
                    {
                        Debug.Log(myName + "won !");
                        syncCurrentStatus = 7;
                    }
                }

                // currentTurn is compared with syncColor, so turn numbers follow the same 1 to 4
                // colour codes.
                if (myTM.currentTurn == ns.syncColor && syncCurrentStatus != 7) // If it is this players moves.
                {
                    if (!hasRolledDice) // If hasn't rolled dice
                    {
                        if (!ns.rollingDice) // If hasn't click to roll, then,
                        {
                            myTM.GiveAnnouncement("Waiting for " + myName + " to roll dice.");
                            syncCurrentStatus = 2; // Announce this turn.
                            myTM.AllowRollDice(true); // This player can roll
                            myTM.rollDiceBTN.GetComponent<Animator>().enabled = true;
                        }

                        else if (ns.rollingDice) // If rolling
                        {
                            myTM.GiveAnnouncement(myName + " is rolling the dice.");
                            myTM.GiveDiceOutput(ns.diceOutput.ToString());
                            syncCurrentStatus = 3; // Announce rolling dice

                            myTM.StartDiceAnimation();
                            myTM.AllowRollDice(false); // Disable rolling of dice.
                        }

                        // Until the roll is resolved, all pieces are unclickable and at normal
                        // scale. Only CalculatePieceStatus makes them clickable again.
                        if (myPieces[0] != null)
                        {
                            foreach(Button btn in myPieces)
                            {
                                btn.interactable = false;
                                btn.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                        }
                    }

                    else if (hasRolledDice && !hasMovedPieces) // If has rolled dice and hasn't moved pieces
                    {
                        myTM.StopDiceAnimation();
                        // calculatedPieceStatus starts the coroutine once per turn. Because it
                        // waits a second, hasMovedPieces can be set only after
                        // finishedAssigningPieceStatus turns true.
                        if (!calculatedPieceStatus)
                        {
                            calculatedPieceStatus = true;
                            StartCoroutine(CalculatePieceStatus());
                        }
                        syncCurrentStatus = 4; // Announce moving pieces
                        myTM.AllowRollDice(false);
                        myTM.GiveAnnouncement(myName + " is moving pieces.");
                        // When no piece can move, the move phase is skipped automatically. When
                        // options exist, hasMovedPieces is left for other code to set after the
                        // move.
                        if (finishedAssigningPieceStatus && options == optionType.noOptions) // If checked pieces status
                        {
                            hasMovedPieces = true;
                        }
                    }

                    else if (hasRolledDice && hasMovedPieces) // If has rolled dice and has also moved pieces
                    {
                        // A 6 or a capture gives another roll. Any other roll ends the turn.
                        if (ns.syncDiceOutput != 6 && hasCuttedSomeOne == false) // If not rolled dice output 6
                        {
                            syncCurrentStatus = 5; // Announce end of turn
                            myTM.GiveAnnouncement(myName + " is done.");
                            foreach (Button btn in myPieces)
                            {
                                btn.interactable = false;
                                btn.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                            // Update keeps landing here every frame. endedTurn limits CallEndTurn
                            // to a single call until MinorReset clears it.
                            if (!endedTurn) // If not ended turn
                            {
                                myTM.CallEndTurn(1f); // Next turn
                                endedTurn = true; // But do only once
                            }
                        }

                        else if (ns.syncDiceOutput == 6 || hasCuttedSomeOne == true)
                        {
                            syncCurrentStatus = 6; // Announce repeat turn
                            myTM.GiveAnnouncement("\nWaiting for " + myName + " to roll dice.");
                            foreach (Button btn in myPieces)
                            {
                                btn.interactable = false;
                                btn.transform.localScale = new Vector3(1f, 1f, 1f);
                            }
                            if (!endedTurn) // If not ended turn
                            {
                                // Same one-shot guard as the end-turn branch above.
                                myTM.CallRepeatTurn(1f); // Same player's turn again
                                endedTurn = true; // But do only once
                            }
                        }
                    }
                }

                else if (myTM.currentTurn != ns.syncColor && syncCurrentStatus != 7)// If it is not this players move
                {
                    syncCurrentStatus = 1; // Then announce waiting for turn
                    myTM.AllowRollDice(false); // Dont allow rolling
                }
                // Per-turn flags are cleared only when currentTurn changes value. Because
                // tempLastTurn starts at 0, the first real turn also triggers a reset.
                if (tempLastTurn != myTM.currentTurn)
                {
                    // Update my last turn and only once per turn to avoid errors...
                    MinorReset();
                    tempLastTurn = myTM.currentTurn;

                }
            }
        }

        // Common script for both my and other Syncronizer

        if (syncCurrentStatus == 1)
        {
            // This mapping runs on both owner and remote copies. Code 0 matches no branch, so the
            // previous currentStatus stays.
            currentStatus = typeOfTurns.waitingForTurn;
        }
        else if (syncCurrentStatus == 2)
        {
            currentStatus = typeOfTurns.turn;
        }
        else if (syncCurrentStatus == 3)
        {
            currentStatus = typeOfTurns.rollindDice;
        }
        else if (syncCurrentStatus == 4)
        {
            currentStatus = typeOfTurns.movingPiece;
        }
        else if (syncCurrentStatus == 5)
        {
            currentStatus = typeOfTurns.endTurn;
        }
        else if (syncCurrentStatus == 6)
        {
            currentStatus = typeOfTurns.repeatTurn;
        }
        else if (syncCurrentStatus == 7)
        {
            currentStatus = typeOfTurns.won;
        }

        // Remote copies mirror the owner's phase. End-turn and repeat-turn calls on the local
        // Turn_Manager are limited by endedTurn so each happens once per phase.
        if (!photonView.isMine)
        {
            if (currentStatus == typeOfTurns.turn)
            {
                otherTM.GiveAnnouncement("\nWaiting for " + myName + " to roll dice.");
                // The remote copy clears endedTurn when the owner reports a new turn, so the next
                // end or repeat is forwarded again.
                endedTurn = false;
            }
            else if (currentStatus == typeOfTurns.rollindDice)
            {
                otherTM.GiveAnnouncement(myName + " is rolling the dice.");
            }
            else if (currentStatus == typeOfTurns.movingPiece)
            {
                otherTM.GiveAnnouncement(myName + " is moving pieces.");
                otherTM.GiveDiceOutput(ns.syncDiceOutput.ToString());
            }
            else if (currentStatus == typeOfTurns.endTurn)
            {
                otherTM.GiveAnnouncement(myName + " is done.");
                if (!endedTurn)
                {
                    otherTM.CallEndTurn(1f);
                    endedTurn = true;
                }
            }
            else if (currentStatus == typeOfTurns.repeatTurn)
            {
                // Logged each frame while the owner stays in repeat state, not only when
                // CallRepeatTurn is issued.
                Debug.Log("Other player successfuly tried repeating its turn here");
                otherTM.GiveAnnouncement("\nWaiting for " + myName + " to roll dice.");
                if (!endedTurn)
                {
                    otherTM.CallRepeatTurn(1f);
                    endedTurn = true;
                }
            }

            // unLocalCalledOnce is set only once a name resolves, so an invalid syncColor is
            // retried every frame.
            if (otherTM.gameStarted && unLocalCalledOnce == false)
            {
                switch (ns.syncColor)
                {
                    case 1:
                        myName = "Red";
                        break;

                    case 2:
                        myName = "Blue";
                        break;

                    case 3:
                        myName = "Green";
                        break;

                    case 4:
                        myName = "Yellow";
                        break;
                }
                if (myName != string.Empty)
                {
                    unLocalCalledOnce = true;
                }
            }
        }
    }

    /// <summary>
    /// The delay spaces the start out after waiting ends. AllViaServer routes the call through the
    /// server, so every client, the sender included, runs it.
    /// </summary>
    IEnumerator StartRPCAfter(float f)
    {
        yield return new WaitForSeconds(f);
        photonView.RPC("StartGameOnAllPlayers", PhotonTargets.AllViaServer);
    }

    [PunRPC]
    public void StartGameOnAllPlayers()
    {
        Debug.Log("Starting game now!");
        // myTM exists only on the owner's copy, so on other clients this RPC does nothing. Each
        // client's game starts when its own synchronizer's call arrives.
        if (myTM != null)
        {
            myTM.gameStarted = true;
        }
    }

    /// <summary>
    /// Marks which pieces can use the current roll and classifies the result as no, single or
    /// multiple options. A closed piece qualifies only on a 6. An opened piece qualifies if
    /// myWorldPos + roll is at most 56. For example, at 52 with a 4 it lands on 56; at 53 with a 4
    /// it does not qualify. Cleared pieces are never counted.
    /// </summary>
    IEnumerator CalculatePieceStatus()
    {
        yield return new WaitForSeconds(1.0f);

        // lastMovable ends up as the highest-numbered movable piece. With a single option it is
        // the only one.
        lastMovable = null;

        // The roll is captured once, so every piece is tested against the same value even if the
        // synced output changes during the checks.
        lastDiceOutput = ns.syncDiceOutput;

        int optionAvaliable = 0;
        
        if (piece_1.myStatus == piece_Script.typeOfStatus.opened) // If path is already opened.
        {
            if (piece_1.myWorldPos > (56 - lastDiceOutput)) // If end of Worldpos can't accomodate the dice output.
            {
            }
            else // Then this piece is movable as the dice output is less than required.
            {
                optionAvaliable += 1;
                piece_1.GetComponent<Button>().interactable = true;
                Debug.Log("Made piece 1 movable.");
                piece_1.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_1;
            }
        }

        else if (piece_1.myStatus == piece_Script.typeOfStatus.closed) // Or if it is still needed to open the path
        {
            if (lastDiceOutput == 6) // One path can be opened if there is 6 in dice output
            {
                optionAvaliable += 1;
                piece_1.GetComponent<Button>().interactable = true;
                Debug.Log("Made piece 1 movable.");
                piece_1.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_1;
            }
        }

        // If above process is done then repeat above process for other 3 pieces.

        if (piece_2.myStatus == piece_Script.typeOfStatus.opened) // If path is already opened.
        {
            if (piece_2.myWorldPos > (56 - lastDiceOutput)) // If end of Worldpos can't accomodate the dice output.
            {
            }
            else // Then this piece is movable as the dice output is less than required.
            {
                optionAvaliable += 1;
                piece_2.GetComponent<Button>().interactable = true;
                Debug.Log("Made piece 2 movable.");
                piece_2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_2;
            }
        }

        else if (piece_2.myStatus == piece_Script.typeOfStatus.closed) // Or if it is still needed to open the path
        {
            if (lastDiceOutput == 6) // One path can be opened if there is 6 in dice output
            {
                optionAvaliable += 1;
                piece_2.GetComponent<Button>().interactable = true;
                Debug.Log("Made piece 2 movable.");
                 piece_2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_2;
            }
        }

        if (piece_3.myStatus == piece_Script.typeOfStatus.opened) // If path is already opened.
        {
            if (piece_3.myWorldPos > (56 - lastDiceOutput)) // If end of Worldpos can't accomodate the dice output.
            {
            }
            else // Then this piece is movable as the dice output is less than required.
            {
                optionAvaliable += 1;
                piece_3.GetComponent<Button>().interactable = true;
                Debug.Log("Made piece 3 movable.");
                piece_3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_3;
            }
        }

        else if (piece_3.myStatus == piece_Script.typeOfStatus.closed) // Or if it is still needed to open the path
        {
            if (lastDiceOutput == 6) // One path can be opened if there is 6 in dice output
            {
                optionAvaliable += 1;
                piece_3.GetComponent<Button>().interactable = true;
                Debug.Log("Made piece 3 movable.");
                                piece_3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_3;
            }
        }

        if (piece_4.myStatus == piece_Script.typeOfStatus.opened) // If path is already opened.
        {
            if (piece_4.myWorldPos > (56 - lastDiceOutput)) // If end of Worldpos can't accomodate the dice output.
            {
            }
            else // Then this piece is movable as the dice output is less than required.
            {
                optionAvaliable += 1;
                piece_4.GetComponent<Button>().interactable = true;
                Debug.Log("Made piece 4 movable.");
                 piece_4.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_4;
            }
        }

        else if (piece_4.myStatus == piece_Script.typeOfStatus.closed) // Or if it is still needed to open the path
        {
            if (lastDiceOutput == 6) // One path can be opened if there is 6 in dice output
            {
                optionAvaliable += 1;
                piece_4.GetComponent<Button>().interactable = true;
                Debug.Log("Made piece 4 movable.");
                piece_4.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_4;
            }
        }

        // options is assigned only after all four pieces are checked. finishedAssigningPieceStatus
        // is set last, so Update never acts on a partial count.
        if (optionAvaliable == 0) // If no piece can become movable
        {
            options = optionType.noOptions; // Since no piece is movable, make sure it can dodge while callind this methode from outside
        }

        else if (optionAvaliable == 1) // If only one piece is movable
        {
            options = optionType.singleOption; // No need for button calling for this piece to move since it is same as silent clicks esp if piece hasnt been opened...
        }

        else if (optionAvaliable >= 2) // If more than 1 piece is movable
        {
            options = optionType.multipleOption; // Multiple pieces are movable, make sure to get button clicks
        }

        finishedAssigningPieceStatus = true; // Announce checking and assigning done
    }

    /// <summary>
    /// name must be Piece_1 to Piece_4. All four buttons are disabled before the move, so a second
    /// click cannot start another move in the same turn.
    /// </summary>
    public void MovePiece(string name)
    {
        if (options == optionType.noOptions) // If no option is avaliable
        {
            Debug.Log("Can not move pieces since player has no pieces to move.!"); // but still trying to move p ieces
        }

        else if (options == optionType.multipleOption || options == optionType.singleOption)
        {
            piece_1.GetComponent<Button>().interactable = false;
            piece_2.GetComponent<Button>().interactable = false;
            piece_3.GetComponent<Button>().interactable = false;
            piece_4.GetComponent<Button>().interactable = false;

            switch (name)
            {
                case "Piece_1":
                    if (piece_1.myStatus == piece_Script.typeOfStatus.closed) // If it is needed to open the path
                    {
                        // Opening places the piece on path index 0 whatever the roll; the 6 is
                        // spent on opening.
                        piece_1.myWorldPos = 0;
                        piece_1.targetPosition = myPath[0].position;
                        piece_1.canCutOthers = false;
                        piece_1.moveNow = true; // Start moving
                    }

                    else if (piece_1.myStatus == piece_Script.typeOfStatus.opened) // If path is already opened.
                    {
                        // Collects every square passed, the landing square included. For example,
                        // from myWorldPos 10 with a 3, indices 11, 12 and 13 are added and the new
                        // position is 13.
                        List<Transform> midPoints = new List<Transform>(ns.syncDiceOutput);// Assign memory according to output of dice.

                        for (int i = 0; i < ns.syncDiceOutput; i++) // for all numbers in dice output
                        {
                            midPoints.Add(myPath[piece_1.myWorldPos + 1 + i]);
                        }

                        piece_1.InitializeMidPoints(midPoints);

                        // Stored as sbyte. CalculatePieceStatus enables an opened piece only when
                        // this sum is at most 56.
                        piece_1.myWorldPos = (sbyte)(piece_1.myWorldPos + ns.syncDiceOutput);
                        piece_1.targetPosition = myPath[piece_1.myWorldPos].position;
                        // Only the landing square decides whether a capture is allowed; squares
                        // passed on the way do not.
                        if (myPath[piece_1.myWorldPos].GetComponent<world_Pos>().isItSafe) // If it is safe location
                        {
                            piece_1.canCutOthers = false; // Then dont cut others
                        }

                        else // If because it is not safe
                        {
                            piece_1.canCutOthers = true; // Then cut other if applicable.
                        }
                        piece_1.moveNow = true;
                    }
                    break;

                case "Piece_2":
                    if (piece_2.myStatus == piece_Script.typeOfStatus.closed) // If it is needed to open the path
                    {
                        piece_2.myWorldPos = 0;
                        piece_2.targetPosition = myPath[0].position;
                        piece_2.moveNow = true; // Start moving
                    }

                    else if (piece_2.myStatus == piece_Script.typeOfStatus.opened) // If path is already opened.
                    {
                        List<Transform> midPoints = new List<Transform>(ns.syncDiceOutput);// Assign memory according to output of dice.

                        for (int i = 0; i < ns.syncDiceOutput; i++) // for all numbers in dice output
                        {
                            midPoints.Add(myPath[piece_2.myWorldPos + 1 + i]);
                        }

                        piece_2.InitializeMidPoints(midPoints);

                        piece_2.myWorldPos = (sbyte)(piece_2.myWorldPos + ns.syncDiceOutput);
                        piece_2.targetPosition = myPath[piece_2.myWorldPos].position;
                        if (myPath[piece_2.myWorldPos].GetComponent<world_Pos>().isItSafe) // If it is safe location
                        {
                            piece_2.canCutOthers = false; // Then dont cut others
                        }

                        else // If because it is not safe
                        {
                            piece_2.canCutOthers = true; // Then cut other if applicable.
                        }
                        piece_2.moveNow = true; // Start moving
                    }
                    break;

                case "Piece_3":
                    if (piece_3.myStatus == piece_Script.typeOfStatus.closed) // If it is needed to open the path
                    {
                        piece_3.myWorldPos = 0;
                        piece_3.targetPosition = myPath[0].position;
                        piece_3.moveNow = true; // Start moving
                    }

                    else if (piece_3.myStatus == piece_Script.typeOfStatus.opened) // If path is already opened.
                    {
                        List<Transform> midPoints = new List<Transform>(ns.syncDiceOutput);// Assign memory according to output of dice.

                        for (int i = 0; i < ns.syncDiceOutput; i++) // for all numbers in dice output
                        {
                            midPoints.Add(myPath[piece_3.myWorldPos + 1 + i]);
                        }

                        piece_3.InitializeMidPoints(midPoints);

                        piece_3.myWorldPos = (sbyte)(piece_3.myWorldPos + ns.syncDiceOutput);
                        piece_3.targetPosition = myPath[piece_3.myWorldPos].position;
                        if (myPath[piece_3.myWorldPos].GetComponent<world_Pos>().isItSafe) // If it is safe location
                        {
                            piece_3.canCutOthers = false; // Then dont cut others
                        }

                        else // If because it is not safe
                        {
                            piece_3.canCutOthers = true; // Then cut other if applicable.
                        }
                        piece_3.moveNow = true; // Start moving
                    }
                    break;

                case "Piece_4":
                    if (piece_4.myStatus == piece_Script.typeOfStatus.closed) // If it is needed to open the path
                    {
                        piece_4.myWorldPos = 0;
                        piece_4.targetPosition = myPath[0].position;
                        piece_4.moveNow = true; // Start moving
                    }

                    else if (piece_4.myStatus == piece_Script.typeOfStatus.opened) // If path is already opened.
                    {
                        List<Transform> midPoints = new List<Transform>(ns.syncDiceOutput);// Assign memory according to output of dice.

                        for (int i = 0; i < ns.syncDiceOutput; i++) // for all numbers in dice output
                        {
                            midPoints.Add(myPath[piece_4.myWorldPos + 1 + i]);
                        }

                        piece_4.InitializeMidPoints(midPoints);

                        piece_4.myWorldPos = (sbyte)(piece_4.myWorldPos + ns.syncDiceOutput);
                        piece_4.targetPosition = myPath[piece_4.myWorldPos].position;
                        if (myPath[piece_4.myWorldPos].GetComponent<world_Pos>().isItSafe) // If it is safe location
                        {
                            piece_4.canCutOthers = false; // Then dont cut others
                        }

                        else // If because it is not safe
                        {
                            piece_4.canCutOthers = true; // Then cut other if applicable.
                        }
                        piece_4.moveNow = true; // Start moving
                    }
                    break;

                default:
                    Debug.LogError("There is something wrong with piece's name, so can't make turn for this piece.");
                    break;
            }
        }
    }

    // Call this when a piece is eaten by other player
    public void CutPiece(string name) // Called by network synchronizatoin
    {
        switch (name)
        {
            case "Piece_1":
                piece_1.ResetPosition();
                break;

            case "Piece_2":
                piece_2.ResetPosition();
                break;

            case "Piece_3":
                piece_3.ResetPosition();
                break;

            case "Piece_4":
                piece_4.ResetPosition();
                break;

            default:
                Debug.LogError("There is something wrong with piece's name, so can't make turn for this piece.");
                break;
        }
    }

    /// <summary>
    /// Clears the per-turn flags. options and lastMovable are kept here and are overwritten by the
    /// next CalculatePieceStatus.
    /// </summary>
    public void MinorReset()
    {
        hasRolledDice = false;
        hasMovedPieces = false;
        calculatedPieceStatus = false;
        finishedAssigningPieceStatus = false;
        hasCuttedSomeOne = false;
        endedTurn = false;
        movedSingle = false;
    }

    public void ShowEmoji(int i)
    {
        // The prefab is looked up by the emoji index as a string, so a networked prefab named "0",
        // "1" and so on must exist for each index used.
        PhotonNetwork.Instantiate(i.ToString(), emojiSpawn.position, Quaternion.identity, 0);
    }
}
