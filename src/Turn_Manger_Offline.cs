/*
 * Runs the turn order and dice rolling for an offline game of up to four colours: red, blue, green
 * and yellow, numbered 1 to 4. Update does nothing until doneChoosingColors is set. From then on
 * it counts down each turn and moves currentTurn forward, skipping colours that are not taken or
 * have already won. It also switches each colour between its turn and normal interface. RollDice
 * sets rollingDice, so Update rerolls diceOutput every frame until StopDiceAfter clears the flag
 * and shows the matching dice sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Turn_Manger_Offline : MonoBehaviour
{

  
    /// <summary>
    /// Holds 1 to 4 for red, blue, green or yellow. It can briefly hold 5 after EndTurn on yellow,
    /// until Update wraps it back to 1.
    /// </summary>
    public byte currentTurn;
    public float timePerTurn = 60;
    public Game_Manager_Offline gmo;

    public Player_Offline redPlayer;
    public Player_Offline bluePlayer;
    public Player_Offline greenPlayer;
    public Player_Offline yellowPlayer;

    public float timer;
    /// <summary>
    /// Makes the timer start at timePerTurn only on the first frame after colour choosing ends.
    /// </summary>
    bool calledOnce;


    public Image timerImage;
    public Text timerText;
    public Text diceOutputText;
    public Text turnTXT;
    [Tooltip("In the order : red, blue, green, yellow.")]
    public Button[] rollDiceBTN;

    public GameObject redTurnInterface;
    public GameObject redNormalInterface;

    public GameObject blueTurnInterface;
    public GameObject blueNormalInterface;


    public GameObject greenTurnInterface;
    public GameObject greenNormalInterface;

    public GameObject yellowTurnInterface;
    public GameObject yellowNormalInterface;


    /// <summary>
    /// Once GiveAnnouncement sets this, Update stops writing the turn name into turnTXT, so the
    /// announcement stays visible. Nothing in this class clears it.
    /// </summary>
    public bool givinAnnouncement;
    public byte diceOutput;
    public bool rollingDice;
    public bool doneChoosingColors;
    Player_Offline lastRoller;


    public Sprite[] allDiceOPs;


    private void OnEnable()
    {
        currentTurn = 1;
        diceOutputText.text = "-";

        foreach (Button item in rollDiceBTN)
        {
            item.interactable = false;
        }
    }


    private void Update()
    {
        if (doneChoosingColors)
        {
            if (!calledOnce)
            {
                timer = timePerTurn;
                calledOnce = true;

                Debug.Log("We started with red's turn");

            }

            // The timer is clamped to exactly 0 so the equality check below can match. For
            // example, 0.01 minus a 0.016 frame gives -0.006, which becomes 0 and ends the turn.
            // EndTurn then resets the timer, so the turn ends only once.
            if (timer >= 0)
            {
                timer = timer - Time.deltaTime;
            }


            if (timer <= 0)
            {
                timer = 0;
            }

            if (timer == 0)
            {
                EndTurn();
            }





            // The wrap must run before the skip checks so that ending yellow's turn (5) lands on
            // red's check.
            if (currentTurn == 5)
            {
                currentTurn = 1;




            }




            // These checks run in order within the same frame, so skipped colours in a row
            // cascade: with red and blue both skipped, turn 1 goes to 2 and then to 3 in one
            // frame. Yellow's check sends the turn to 1 after red's check has already run, so a
            // skipped red is handled on the next frame.
            if (!gmo.redTaken || gmo.redPlayer.currentStatus == Player_Offline.typeOfTurns.won)
            {

                if (currentTurn == 1)
                {
                    currentTurn = 2;
                    timer = timePerTurn;
                }


            }

            if (!gmo.blueTaken || gmo.bluePlayer.currentStatus == Player_Offline.typeOfTurns.won)
            {

                if (currentTurn == 2)
                {
                    currentTurn = 3;
                    timer = timePerTurn;
                }


            }

            if (!gmo.greenTaken || gmo.greenPlayer.currentStatus == Player_Offline.typeOfTurns.won)
            {

                if (currentTurn == 3)
                {
                    currentTurn = 4;
                    timer = timePerTurn;
                }


            }
            if (!gmo.yellowTaken || gmo.yellowPlayer.currentStatus == Player_Offline.typeOfTurns.won)
            {

                if (currentTurn == 4)
                {
                    currentTurn = 1;
                    timer = timePerTurn;
                }


            }




            // Each colour shows its turn interface only while currentTurn matches its number and
            // shows its normal interface otherwise.
            if (currentTurn == 1)
            {
                redTurnInterface.SetActive(true);
                redNormalInterface.SetActive(false);

                if (givinAnnouncement == false)
                {
                    turnTXT.text = redPlayer.myName + "'s Turn";
                }



            }
            else if (currentTurn != 1)
            {
                redTurnInterface.SetActive(false);
                redNormalInterface.SetActive(true);
            }

            if (currentTurn == 2)
            {
                blueTurnInterface.SetActive(true);
                blueNormalInterface.SetActive(false);

                if (givinAnnouncement == false)
                {
                    turnTXT.text = bluePlayer.myName + "'s Turn";
                }


            }
            else if (currentTurn != 2)
            {
                blueTurnInterface.SetActive(false);
                blueNormalInterface.SetActive(true);
            }

            if (currentTurn == 3)
            {
                greenTurnInterface.SetActive(true);
                greenNormalInterface.SetActive(false);

                if (givinAnnouncement == false)
                {
                    turnTXT.text = greenPlayer.myName + "'s Turn";
                }


            }
            else if (currentTurn != 3)
            {
                greenTurnInterface.SetActive(false);
                greenNormalInterface.SetActive(true);
            }
            if (currentTurn == 4)
            {
                yellowTurnInterface.SetActive(true);
                yellowNormalInterface.SetActive(false);

                if (givinAnnouncement == false)
                {
                    turnTXT.text = yellowPlayer.myName + "'s Turn";
                }


            }
            else if (currentTurn != 4)
            {
                yellowTurnInterface.SetActive(false);
                yellowNormalInterface.SetActive(true);
            }



            // While a roll is in progress, holding a key from 1 to 6 forces that value. Otherwise
            // a new random value is drawn each frame, because the integer Random.Range excludes
            // its upper bound and so gives 1 to 6.
            if (rollingDice)
            {
                if (Input.GetKey(KeyCode.Alpha1))
                {
                    diceOutput = 1;
                }
                else if (Input.GetKey(KeyCode.Alpha2))
                {
                    diceOutput = 2;
                }

                else if (Input.GetKey(KeyCode.Alpha3))
                {
                    diceOutput = 3;
                }

                else if (Input.GetKey(KeyCode.Alpha4))
                {
                    diceOutput = 4;
                }

                else if (Input.GetKey(KeyCode.Alpha5))
                {
                    diceOutput = 5;
                }

                else if (Input.GetKey(KeyCode.Alpha6))
                {
                    diceOutput = 6;
                }
                else
                {
                    diceOutput = (byte)Random.Range(1, 7);
                }
            }

            // diceOutput starts at the field default of 0, so this shows 0 here until the first
            // roll.
            diceOutputText.text = diceOutput.ToString();
            timerText.text = ((int)timer).ToString();
            // Shows the remaining fraction of the turn, for example 30 of 60 seconds gives 0.5.
            timerImage.fillAmount = timer / timePerTurn;
        }
    }

    /// <summary>
    /// Only increments the turn. Update handles the wrap from 5 to 1 and skips missing or finished
    /// colours.
    /// </summary>
    public void EndTurn()
    {
        timer = timePerTurn;
        Debug.Log("Ending Turn");
        currentTurn = (byte)(currentTurn + 1);
        Debug.Log(currentTurn + "'s turn");
    }

    /// <summary>
    /// Leaves currentTurn unchanged and restarts the full timer, so the same player goes again.
    /// </summary>
    public void RepeatTurn(Player_Offline po)
    {
        Debug.Log("\nRepeating last turn");
        po.MinorReset();
        po.currentStatus = Player_Offline.typeOfTurns.turn;
        timer = timePerTurn;

    }

    /// <summary>
    /// turnNumber is 1-based and indexes rollDiceBTN in the order red, blue, green, yellow.
    /// </summary>
    public void AllowRollDice(bool flag, int turnNumber)
    {
        rollDiceBTN[turnNumber - 1].interactable = flag;
    }

    public void GiveAnnouncement(string s)
    {
        givinAnnouncement = true;
        turnTXT.text = s;

    }
    /// <summary>
    /// The coroutine reads lastRoller only after its delay, so setting it after StartCoroutine
    /// still takes effect. A second roll within that second replaces lastRoller.
    /// </summary>
    public void RollDice(Player_Offline pl)
    {
        rollingDice = true;

     
            StartCoroutine(StopDiceAfter(1, pl.turnNumber));
        

        lastRoller = pl;
        rollDiceBTN[pl.turnNumber - 1].GetComponent<Animator>().enabled = true;
        rollDiceBTN[pl.turnNumber - 1].GetComponent<Animator>().SetBool("isRolling", true);

    }

    /// <summary>
    /// Waits f seconds, then stops the roll for turn number i. The sprite is indexed by diceOutput
    /// - 1, so values 1 to 6 map to entries 0 to 5 of allDiceOPs.
    /// </summary>
    IEnumerator StopDiceAfter(float f, int i)
    {
        yield return new WaitForSeconds(f);
        rollingDice = false;
        lastRoller.StopDiceRolling();
        rollDiceBTN[i - 1].GetComponent<Animator>().SetBool("isRolling", false);
        rollDiceBTN[i - 1].GetComponent<Animator>().enabled = false;
        rollDiceBTN[i - 1].image.sprite = allDiceOPs[diceOutput - 1];

    }
}
