/*
 * Keeps the turn counter of a networked game, 1 to 4 by colour, and moves it past colours that
 * have no player still playing. Each frame after gameStarted, it wraps 5 back to 1, then tests
 * colours 1 to 4 in that order, so one frame can skip several colours in a row. EndTurn only adds
 * one, after the delay given to CallEndTurn, and the next Update does the wrapping and skipping.
 * RepeatTurn resets the local player whose colour holds the turn so that it can act again. The
 * other methods set the dice button, the dice animation and the texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Turn_Manager : MonoBehaviour
{
    public bool gameStarted;

    [Tooltip("1 for Red, 2 for blue, 3 for green, 4 for yellow")]
    public byte currentTurn;

    public Text diceOutputText;
    public Text turnTXT;

    public Button rollDiceBTN;


    private void OnEnable()
    {
        currentTurn = 1;
    }


    private void Update()
    {
        if (gameStarted)
        {
            Network_Synchronization[] players = FindObjectsOfType<Network_Synchronization>();

            if (currentTurn == 5)
            {
                currentTurn = 1;
            }

            // Worked case: turn 2 with no players of colours 2 and 3 becomes 3 and then 4 within
            // this frame, but a turn sent from 4 back to 1 is not tested for colour 1 until the
            // next frame.
            if (!IsPlaying(players, 1))
            {
                if (currentTurn == 1)
                {
                    currentTurn = 2;
                }
            }

            if (!IsPlaying(players, 2))
            {
                if (currentTurn == 2)
                {
                    currentTurn = 3;
                }
            }

            if (!IsPlaying(players, 3))
            {
                if (currentTurn == 3)
                {
                    currentTurn = 4;
                }
            }

            if (!IsPlaying(players, 4))
            {
                if (currentTurn == 4)
                {
                    currentTurn = 1;
                }
            }
        }
    }

    // Whether a player in the room has this colour and hasn't won yet
    bool IsPlaying(Network_Synchronization[] players, byte color)
    {
        foreach (Network_Synchronization ns in players)
        {
            if (ns.syncColor == color && ns.GetComponent<Turn_Synchronization>().currentStatus != Turn_Synchronization.typeOfTurns.won)
            {
                return true;
            }
        }
        return false;
    }

    public void CallEndTurn(float f)
    {
        // Invoke finds the method by its name, so these strings must match EndTurn and RepeatTurn.
        Invoke("EndTurn", f);
    }

    void EndTurn()
    {
        Debug.Log("Ending Turn");
        // This can reach 5, which Update wraps back to 1.
        currentTurn = (byte)(currentTurn + 1);
        Debug.Log(currentTurn + "'s turn");
    }

    public void CallRepeatTurn(float f)
    {
        Invoke("RepeatTurn", f);
    }

    void RepeatTurn()
    {
        Debug.Log("\nRepeating last turn");

        foreach (Turn_Synchronization ts in FindObjectsOfType<Turn_Synchronization>())
        {
            // isMine limits the reset to the Turn_Synchronization that this client owns.
            if (ts.photonView.isMine && ts.ns.syncColor == currentTurn)
            {
                ts.MinorReset();
            }
        }
    }

    public void AllowRollDice(bool flag)
    {
        if (rollDiceBTN != null)
        {
            rollDiceBTN.interactable = flag;
        }
    }

    public void StartDiceAnimation()
    {
        rollDiceBTN.GetComponent<Animator>().enabled = true;
        rollDiceBTN.GetComponent<Dice_NW_Animation>().syncRolling = true;
    }

    public void StopDiceAnimation()
    {
        rollDiceBTN.GetComponent<Dice_NW_Animation>().syncRolling = false;
    }

    public void GiveAnnouncement(string s)
    {
        turnTXT.text = s;
    }

    public void GiveDiceOutput(string s)
    {
        diceOutputText.text = s;
    }

    public void TakeMeOnTopOfOthers(Transform t)
    {
        // The last sibling is drawn over the others in Unity UI.
        t.SetAsLastSibling();
    }
}
