/*
 * Runs one offline player's turn as a per-frame state machine checked against the shared
 * Turn_Manger_Offline in tmo. While tmo.currentTurn equals turnNumber, the flags hasRolledDice and
 * hasMovedPieces take the player from announcing the turn and enabling the dice, through
 * CalculatePieceStatus picking the movable pieces, to ending the turn or repeating it after a 6 or
 * a cut. RollDice starts the roll, StopDiceRolling marks it finished, and MovePiece lays the
 * chosen piece's waypoints along myPath. Update calls MinorReset whenever tmo.currentTurn changes
 * and records a win in PlayerPrefs once four pieces are cleared.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

 

public class Player_Offline : MonoBehaviour
{

    public string myName;
    public GameObject[] myPieces;
    public byte lastDiceOutput;
    /// <summary>
    /// Holds the last tmo.currentTurn that Update saw. When the two differ, Update calls
    /// MinorReset, so every turn change clears the per-turn flags.
    /// </summary>
    byte tempLastTurn;
    /// <summary>
    /// RollDice only acts while this is turn, and Update sets it to turn on each frame before the
    /// roll is done.
    /// </summary>
    public typeOfTurns currentStatus;
    public bool hasRolledDice;
    public bool hasMovedPieces;
    public bool hasCuttedSomeOne;
    public byte turnNumber;
    public Turn_Manger_Offline tmo;
    /// <summary>
    /// Guards the win counter so it goes up once. Without it, Update would add a win on every frame
    /// after four pieces clear. ActivatePieces resets it.
    /// </summary>
    public bool tookWinningAmt;
    [HideInInspector]
    public bool calculatedPieceStatus;
    /// <summary>
    /// Waypoints for this player's route, indexed by a piece's myWorldPos. Index 0 is where
    /// MovePiece places a piece that leaves the closed state.
    /// </summary>
    public Transform[] myPath;
    public enum typeOfTurns
    {
        waitingForTurn,
        turn, 
        rollingDice, 
        movingPiece,
        endTurn,
        repeatTurn,
        won
    }

  



    /// <summary>
    /// Result of CalculatePieceStatus: no movable piece, exactly one, or two or more.
    /// </summary>
    public optionType options;
    public enum optionType
    {
        noOptions,
        singleOption,
        multipleOption
    }
    /// <summary>
    /// The last piece, in order 1 to 4, that CalculatePieceStatus found movable. When options is
    /// singleOption, it is the only movable piece.
    /// </summary>
    public Piece_Script_Offline lastMovable;


    /// <summary>
    /// CalculatePieceStatus fills these from myPieces[0] to myPieces[3]. MovePiece reads them, so
    /// they hold nothing until that has run, unless they are set in the Inspector.
    /// </summary>
    public Piece_Script_Offline piece_1 ;
    public Piece_Script_Offline piece_2 ;
    public Piece_Script_Offline piece_3 ;
    public Piece_Script_Offline piece_4 ;


    /// <summary>
    /// Hides every piece until ActivatePieces shows them.
    /// </summary>
    void Start()
    {
        foreach (GameObject item in myPieces)
        {
            item.SetActive(false);
        }

        
        
    }

    /// <summary>
    /// Clears the turn flags and the win guard, then shows or hides each piece. When hiding, CutMe
    /// is called on any piece whose initPos is not Vector3.zero.
    /// </summary>
    public void ActivatePieces(bool flag)
    {
        MinorReset();
        tookWinningAmt = false;
        foreach (GameObject item in myPieces)
        {
            item.SetActive(flag);

            if (flag == false && item.GetComponent<Piece_Script_Offline>().initPos != Vector3.zero)
            {
                item.GetComponent<Piece_Script_Offline>().CutMe();
            }
        }
    }
    void Update()
    {


        // Nothing below runs until tmo reports that colour selection is finished.
        if (tmo.doneChoosingColors)
        {


            int clearCtr = 0;

            foreach (GameObject item in myPieces)
            {
                if (item.GetComponent<Piece_Script_Offline>().myStatus == Piece_Script_Offline.typeOfStatus.cleared)
                {
                    clearCtr++;
                }


                // This check sits inside the loop, so it fires on the iteration that counts the
                // fourth cleared piece. After that it stays true on every frame, which is why the
                // winning UI is set active again each frame.
                if (clearCtr == 4)
                {
                    currentStatus = typeOfTurns.won;
                    Game_Manager_Offline.instance.winningUI.SetActive(true);
                    if (tookWinningAmt == false)
                    {
                        // GetInt returns 0 when "PL_Wins" is missing, so the first win stores 1.
                        int Wincounter = PlayerPrefs.GetInt("PL_Wins");
                        Wincounter = Wincounter + 1;
                        PlayerPrefs.SetInt("PL_Wins", Wincounter);

                        tookWinningAmt = true;

                    }
                }
            }

         


            // The checks below run in order on each frame of this player's turn. They are driven
            // by the flags, not by currentStatus, so each branch keeps repeating until something
            // outside flips a flag.
            if (tmo.currentTurn == turnNumber)
            {

                // Before the roll, this repeats on every frame: it announces the turn, enables the
                // dice for this turnNumber and keeps the piece buttons off.
                if (hasRolledDice ==  false)
                {
                    tmo.GiveAnnouncement(myName + "'s turn.");

                    tmo.AllowRollDice(true, turnNumber);

                    currentStatus = typeOfTurns.turn;

                    MakeAllPiecesInteractable(false);
                }

                else if (hasRolledDice == true && hasMovedPieces == false)
                {
                    tmo.AllowRollDice(false, turnNumber);

                    currentStatus = typeOfTurns.movingPiece;

                    tmo.GiveAnnouncement(myName + " is moving pieces");

                    // On the first frame after the roll, this works out the options. On later
                    // frames, if there is nothing to move, the move is marked done so that the
                    // next frame ends or repeats the turn. For example, a roll of 4 with all
                    // pieces closed gives noOptions, so hasMovedPieces becomes true.
                    if (calculatedPieceStatus == false)
                    {
                       CalculatePieceStatus();
                    }

                    else
                    {
                        if (calculatedPieceStatus == true &&  options == optionType.noOptions)
                        {
                            hasMovedPieces = true;
                        }
                    }
                }

                else if (hasRolledDice == true && hasMovedPieces == true && tmo.diceOutput != 6 && hasCuttedSomeOne == false)
                {

                    currentStatus = typeOfTurns.endTurn;
                    MakeAllPiecesInteractable(false);
                    
                    tmo.EndTurn();

                }


                else if (hasRolledDice == true && hasMovedPieces == true && (tmo.diceOutput == 6 || hasCuttedSomeOne == true))
                {

                    currentStatus = typeOfTurns.repeatTurn;

                    tmo.GiveAnnouncement(myName + "'s turn");

                    

                    tmo.RepeatTurn(this);


                }

            }

         
            else if (tmo.currentTurn != turnNumber)
            {
                currentStatus = typeOfTurns.waitingForTurn;
            }



            // This runs after the turn checks. The frame that first sees a new tmo.currentTurn
            // resets the flags, so the next owner starts from the not-rolled state.
            if (tmo.currentTurn != tempLastTurn)
            {
                MinorReset();
                tempLastTurn = tmo.currentTurn;
            }

        }
    }


    /// <summary>
    /// Asks tmo to roll and turns the dice off for this player, but only while currentStatus is
    /// turn. hasRolledDice is not set here; StopDiceRolling sets it.
    /// </summary>
    public void RollDice()
    {
        if (currentStatus == typeOfTurns.turn)
        {
            currentStatus = typeOfTurns.rollingDice;
            tmo.GiveAnnouncement(myName + " is rolling the dice.");
            tmo.RollDice(this);
            tmo.AllowRollDice(false, turnNumber);
        }
    }



    public void StopDiceRolling()
    {
        hasRolledDice = true;

    }
   
    /// <summary>
    /// Copies myName into each piece's ownerName.
    /// </summary>
    public void UpdateNameToPieces()
    {
        foreach (GameObject item in myPieces)
        {
            item.GetComponent<Piece_Script_Offline>().ownerName = myName;
        }
    }


    /// <summary>
    /// Enabled pieces are drawn at 1.5 scale as a highlight, and disabled ones go back to scale 1.
    /// </summary>
    public void MakeAllPiecesInteractable(bool flag)
    {
        foreach (GameObject item in myPieces)
        {
            item.GetComponent<Button>().interactable = flag;

            if (flag == true)
            {
                item.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }

            else if (flag == false)
            {
                item.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }



    /// <summary>
    /// Checks the four pieces against one dice value. An opened piece can move only if myWorldPos +
    /// output is at most 56. For example, with output 3, a piece at 54 is skipped because 54 &gt;
    /// 53, while a piece at 53 can move and lands on 56. A closed piece can move only on a 6. A
    /// piece in any other status is never counted. Each movable piece gets its button enabled and
    /// is counted in optionCtr.
    /// </summary>
    public void CalculatePieceStatus()
    {
        

        byte output = tmo.diceOutput;
        int optionCtr = 0;

         // Needs at least four entries in myPieces, each with a Piece_Script_Offline component.
         piece_1 = myPieces[0].GetComponent<Piece_Script_Offline>();
         piece_2   = myPieces[1].GetComponent<Piece_Script_Offline>();
         piece_3   = myPieces[2].GetComponent<Piece_Script_Offline>();
         piece_4    = myPieces[3].GetComponent<Piece_Script_Offline>();



        if (piece_1.myStatus == Piece_Script_Offline.typeOfStatus.opened)
        {
           


            if (piece_1.myWorldPos > (56 - output))
            {
                //This piece had reached reached the top of home path.
                //So it's option is terminated.
            }

            else
            {
                optionCtr = optionCtr + 1;
                piece_1.GetComponent<Button>().interactable = true;
                piece_1.myAnime.SetBool("static", true);
                piece_1.chances = false;
                lastMovable = piece_1;

               
            }
        }


        else if (piece_1.myStatus == Piece_Script_Offline.typeOfStatus.closed)
        {
            // A closed piece can enter the board only on a roll of 6.
            if (output == 6)
            {
                optionCtr = optionCtr + 1;
                piece_1.GetComponent<Button>().interactable = true;
                piece_1.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_1;
            }
        }


        // -- Piece 2 -- 


        if (piece_2.myStatus == Piece_Script_Offline.typeOfStatus.opened)
        {



            if (piece_2.myWorldPos > (56- output))
            {
                //This piece had reached reached the top of home path.
                //So it's option is terminated.
            }

            else
            {
                optionCtr = optionCtr + 1;
                piece_2.GetComponent<Button>().interactable = true;
                piece_2.myAnime.SetBool("static", true);


                {
                    piece_2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    lastMovable = piece_2;
                }
            }
        }


        else if (piece_2.myStatus == Piece_Script_Offline.typeOfStatus.closed)
        {
            if (output == 6)
            {
                optionCtr = optionCtr + 1;
                piece_2.GetComponent<Button>().interactable = true;
                piece_2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_2;
            }
        }




        // --PIECE 3--



        if (piece_3.myStatus == Piece_Script_Offline.typeOfStatus.opened)
        {



            if (piece_3.myWorldPos > (56 - output))
            {
                //This piece had reached reached the top of home path.
                //So it's option is terminated.
            }

            else
            {
                optionCtr = optionCtr + 1;
                piece_3.GetComponent<Button>().interactable = true;
                piece_3.myAnime.SetBool("static", true);


                {
                    piece_3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    lastMovable = piece_3;
                }
            }
        }


        else if (piece_3.myStatus == Piece_Script_Offline.typeOfStatus.closed)
        {
            if (output == 6)
            {
                optionCtr = optionCtr + 1;
                piece_3.GetComponent<Button>().interactable = true;
                piece_3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_3;
            }
        }




        // --PIECE 4--


        if (piece_4.myStatus == Piece_Script_Offline.typeOfStatus.opened)
        {



            if (piece_4.myWorldPos > (56 - output))
            {
                //This piece had reached reached the top of home path.
                //So it's option is terminated.
            }

            else
            {
                optionCtr = optionCtr + 1;
                piece_4.GetComponent<Button>().interactable = true;
                piece_4.myAnime.SetBool("static", true);


                {
                    piece_4.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    lastMovable = piece_4;
                }
            }
        }


        else if (piece_4.myStatus == Piece_Script_Offline.typeOfStatus.closed)
        {

            if (output == 6)
            {
                optionCtr = optionCtr + 1;
                piece_4.GetComponent<Button>().interactable = true;
                piece_4.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                lastMovable = piece_4;
            }
        }





      

        // Maps the count to options. Update reads it: noOptions lets the turn move on without a
        // piece being chosen.
        if (optionCtr == 0)
        {
            options = optionType.noOptions;

          

        }

        else if (optionCtr == 1)
        {
            options = optionType.singleOption;

        }

         else if (optionCtr >= 2)
        {
            options = optionType.multipleOption;

        }


        //Turn this on after rolling dice
        calculatedPieceStatus = true;


    }

    /// <summary>
    /// Clears the per-turn flags so the next roll starts fresh. When an enabled AI_Powered
    /// component sits on the same object, its own MinorReset is called too.
    /// </summary>
    public void MinorReset()
    {
        hasRolledDice = false;
        hasMovedPieces = false;
        calculatedPieceStatus = false;
        hasCuttedSomeOne = false;

        if (this.GetComponent<AI_Powered>() != null && this.GetComponent<AI_Powered>().enabled == true)
        {
            this.GetComponent<AI_Powered>().MinorReset();
        }


       
    }

    /// <summary>
    /// name must be "Piece_1" to "Piece_4". Any other name only turns off all four buttons and
    /// their "static" animation. The buttons are turned off first so that no second piece can be
    /// picked during the move.
    /// </summary>
    public void MovePiece(string name)
    {

        Debug.Log("Move Piece called by " + myName);

        piece_1.GetComponent<Button>().interactable = false;
        piece_2.GetComponent<Button>().interactable = false;
        piece_3.GetComponent<Button>().interactable = false;
        piece_4.GetComponent<Button>().interactable = false;

        piece_1.myAnime.SetBool("static", false);
        piece_2.myAnime.SetBool("static", false);
        piece_3.myAnime.SetBool("static", false);
        piece_4.myAnime.SetBool("static", false);

        switch (name)
        {
            case "Piece_1":

               // A closed piece is put on path index 0 and sent to myPath[0], whatever the roll.
               if (piece_1.myStatus == Piece_Script_Offline.typeOfStatus.closed)
                {
                    
                    piece_1.myWorldPos = 0;
                    piece_1.targetPosition = myPath[0].position;

                    piece_1.moveNow = true;


                }


                else if (piece_1.myStatus == Piece_Script_Offline.typeOfStatus.opened)
                {
                    piece_1.myAnime.SetBool("static", false);

                    Debug.Log("aa");

                    // Collects each square passed, from myWorldPos + 1 to myWorldPos + diceOutput.
                    // For example, a piece at 10 with a roll of 4 gets myPath[11] to myPath[14]
                    // and ends at 14. Because CalculatePieceStatus only enables a move that ends
                    // at 56 or less, the highest index used is 56.
                    List<Transform> points = new List<Transform>(tmo.diceOutput);
                    for (int i = 0; i < tmo.diceOutput; i++)
                        points.Add(myPath[piece_1.myWorldPos+1+i]);


                    piece_1.InitializeMidPoints(points);

                    piece_1.myWorldPos = (sbyte)(piece_1.myWorldPos + tmo.diceOutput);
                    piece_1.targetPosition = myPath[piece_1.myWorldPos].position;


                    // A piece landing on a square whose world_Pos is marked safe cannot cut others
                    // there.
                    if (myPath[piece_1.myWorldPos].GetComponent<world_Pos>().isItSafe == true)
                        piece_1.canCutOthers = false;
                    else
                        piece_1.canCutOthers = true;

                    piece_1.moveNow = true;





                }

                // Set after either branch, so targetPt always matches the square at the piece's
                // updated myWorldPos.
                piece_1.targetPt = myPath[piece_1.myWorldPos];


                break;

            // Same steps as Piece_1, applied to the second piece.
            case "Piece_2":

                if (piece_2.myStatus == Piece_Script_Offline.typeOfStatus.closed)
                {
             
                    piece_2.myWorldPos = 0;

                    piece_2.targetPosition = myPath[0].position;

                    piece_2.moveNow = true;

                }


                else if (piece_2.myStatus == Piece_Script_Offline.typeOfStatus.opened)
                {
                    piece_2.myAnime.SetBool("static", false);

                    List<Transform> points = new List<Transform>(tmo.diceOutput);
                    for (int i = 0; i < tmo.diceOutput; i++)
                        points.Add(myPath[piece_2.myWorldPos + 1 + i]);


                    piece_2.InitializeMidPoints(points);
                    piece_2.myWorldPos = (sbyte)(piece_2.myWorldPos + tmo.diceOutput);
                    piece_2.targetPosition = myPath[piece_2.myWorldPos].position;

                    if (myPath[piece_2.myWorldPos].GetComponent<world_Pos>().isItSafe == true)
                        piece_2.canCutOthers = false;
                    else
                        piece_2.canCutOthers = true;

                    piece_2.moveNow = true;



                }



                piece_2.targetPt = myPath[piece_2.myWorldPos];


                break;

            // Same steps as Piece_1, applied to the third piece.
            case "Piece_3":

               

                if (piece_3.myStatus == Piece_Script_Offline.typeOfStatus.closed)
                {
                   
                    piece_3.myWorldPos = 0;
                    piece_3.targetPosition = myPath[0].position;

                    piece_3.moveNow = true;

                }


                else if (piece_3.myStatus == Piece_Script_Offline.typeOfStatus.opened)
                {
                    piece_3.myAnime.SetBool("static", false);

                    List<Transform> points = new List<Transform>(tmo.diceOutput);
                    for (int i = 0; i < tmo.diceOutput; i++)
                        points.Add(myPath[piece_3.myWorldPos + 1 + i]);


                    piece_3.InitializeMidPoints(points);
                    piece_3.myWorldPos =(sbyte) (piece_3.myWorldPos + tmo.diceOutput);
                    piece_3.targetPosition = myPath[piece_3.myWorldPos].position;

                    if (myPath[piece_3.myWorldPos].GetComponent<world_Pos>().isItSafe == true)
                        piece_3.canCutOthers = false;
                    else
                        piece_3.canCutOthers = true;


                    piece_3.moveNow = true;

                }



                piece_3.targetPt = myPath[piece_3.myWorldPos];
                break;


            // Same steps as Piece_1, applied to the fourth piece.
            case "Piece_4":



                if (piece_4.myStatus == Piece_Script_Offline.typeOfStatus.closed)
                {

                    piece_4.myWorldPos = 0;
                    piece_4.targetPosition = myPath[0].position;
                    piece_4.moveNow = true;


                }


                else if (piece_4.myStatus == Piece_Script_Offline.typeOfStatus.opened)
                {
                    piece_4.myAnime.SetBool("static", false);

                    List<Transform> points = new List<Transform>(tmo.diceOutput);
                    for (int i = 0; i < tmo.diceOutput; i++)
                        points.Add(myPath[piece_4.myWorldPos + 1 + i]);


                    piece_4.InitializeMidPoints(points);
                    piece_4.myWorldPos =(sbyte) (piece_4.myWorldPos + tmo.diceOutput);
                    piece_4.targetPosition = myPath[piece_4.myWorldPos].position;


                    if (myPath[piece_4.myWorldPos].GetComponent<world_Pos>().isItSafe == true)
                        piece_4.canCutOthers = false;
                    else
                        piece_4.canCutOthers = true;

                    piece_4.moveNow = true;

                }


                piece_4.targetPt = myPath[piece_4.myWorldPos];
                break;


        }

    }
}
