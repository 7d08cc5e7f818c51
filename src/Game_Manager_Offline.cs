/*
 * Drives the offline setup screen where players pick colors and names before a local match, either
 * against each other or against the computer. Button handlers switch between the 2-, 3- and
 * 4-player panels. Each handler sets the four public color "taken" flags, and the 3-player panel
 * also keeps a set of slot flags so that no color belongs to two slots. DoneChoosing or
 * ChooseColorAgainstCPU then reads those flags, turns on the chosen players' pieces and name
 * labels, and tells the turn manager that play may start. The two reset methods clear the flags
 * and pieces so the screen can be used again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_Manager_Offline : MonoBehaviour
{
    /// <summary>
    /// Assigned in both Awake and OnEnable, so it points at whichever manager was most recently
    /// enabled.
    /// </summary>
    public static Game_Manager_Offline instance;

    /// <summary>
    /// Read only in OnEnable. When false, the 3-player slots and the 2-player pairing get default
    /// picks. When true, all four color flags are cleared so that ChooseColorAgainstCPU starts from
    /// nothing.
    /// </summary>
    public bool againstCPU = false;

    /// <summary>
    /// Each player's pieces are switched on or off through ActivatePieces, and its myName is copied
    /// onto the pieces through UpdateNameToPieces.
    /// </summary>
    public Player_Offline redPlayer;
    public Player_Offline bluePlayer;
    public Player_Offline greenPlayer;
    public Player_Offline yellowPlayer;

    //The game object that holds all the stuff the player start
    //the player start the game in the beginning so he should
    //choose the color before the game start
    public GameObject colorChoosingInterface;

    //Texts that hold the player name
    //in the scene
    public Text redName;
    public Text blueName;
    public Text greenName;
    public Text yellowName;

    //This bool check if there is a player has color
    public bool redTaken;
    /// <summary>
    /// With redTaken, these flags decide which colors get active pieces in DoneChoosing and
    /// ChooseColorAgainstCPU. The Choose_* methods overwrite them whenever the panel changes, so
    /// they only reflect the last panel shown.
    /// </summary>
    public bool blueTaken;
    public bool greenTaken;
    public bool yellowTaken;

    //Script that control the turning on and off of the others players
    //so it control who can play now
    public Turn_Manger_Offline tmo;

    //The GameObject that come when one of the player win the game
    //it show when the game is finished
    public GameObject winningUI;

    //This is the game object that add and remove the UI for offline connection
    public GameObject Offlinecondition;

    /// <summary>
    /// The value decides which set of InputFields DoneChoosing reads names from. cpu is set only by
    /// ChooseColorAgainstCPU, and DoneChoosing assigns no name for it.
    /// </summary>
    public enum typeOfInterface
    {
        Two,
        Three,
        Four,
        cpu
    }
    //==========================
    [Header("Color_Changing_Interface")]
    public typeOfInterface currentInterface;

    //Interfaces
    public GameObject interface2P;
    /// <summary>
    /// Exactly one of these three panels is active after any Choose_2P, Choose_3P or Choose_4P
    /// call.
    /// </summary>
    public GameObject interface3P;
    public GameObject interface4P;
    //==========================
    [Header("2P_Interface_Objects")]
    //2P objects 
    public GameObject upShadow;
    /// <summary>
    /// ChooseOption1_2P always sets the two shadows to opposite states, and the two tick images to
    /// opposite states, so one pairing looks selected and the other greyed.
    /// </summary>
    public GameObject downShadow;
    public GameObject buttonImageTickUp;
    public GameObject buttonImageTickDown;

    //Texts
    public InputField name_2_1;
    /// <summary>
    /// DoneChoosing reads name_2_1 for blue, this field for green, name_2_3 for red and name_2_4
    /// for yellow, so each 2-player pairing uses two of these four fields.
    /// </summary>
    public InputField name_2_2;
    public InputField name_2_3; //Your text
    public InputField name_2_4;
    //==========================
    [Header("3P_Interface_Objects")]
    //3P Texts
    public InputField name_3_1;
    /// <summary>
    /// These fields belong to slots 1, 2 and 3 of the 3-player panel, not to colors. DoneChoosing
    /// gives a color the name from whichever slot holds that color.
    /// </summary>
    public InputField name_3_2;
    public InputField name_3_3; //Your text

    //Buttons rings
    //0 -> Blue1  5 -> Red2  10 -> Green3
    //1 -> Red1   6 -> Green2   11 -> Yellow3
    //2 -> Green1  7 -> Yellow2
    //3 -> Yellow1  8 -> Blue3
    //4 -> Blue2    9 -> Red3
    public GameObject[] buttonRings;

    /// <summary>
    /// Slot flags for the 3-player panel. The letter matches the ring table above (b, r, g, y) and
    /// the digit is the slot. ChooseColor keeps at most one flag true per slot, and it moves a
    /// color out of any other slot that held it, so each color sits in at most one slot.
    /// </summary>
    private bool b1;
    private bool b2;
    private bool b3;

    private bool r1;
    private bool r2;
    private bool r3;

    private bool g1;
    private bool g2;
    private bool g3;

    private bool y1;
    private bool y2;
    private bool y3;

    //==========================
    [Header("4P_Interface_Objects")]
    //Texts
    public InputField name_4_1;
    public InputField name_4_2; //Your text
    public InputField name_4_3;
    public InputField name_4_4;

    /// <summary>
    /// Remembers the last 2-player pairing so that Choose_2P can restore it. true means blue and
    /// green, false means red and yellow.
    /// </summary>
    private bool last2Pconfig = false;
    /// <summary>
    /// Taken state of the 3-player panel as '1'/'0' characters, in the order blue, red, green,
    /// yellow, which differs from the field order above. ChooseColor writes it and Choose_3P reads
    /// it back into the four taken flags.
    /// </summary>
    private char[] last3Pconfig = { '0', '0', '0', '0' };

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Runs every time the object is enabled, so reopening the offline scene shows the color screen
    /// again and hides the winner panel. The private slot flags are not cleared here, so earlier
    /// 3-player picks survive a re-enable.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        colorChoosingInterface.SetActive(true);

        if(!againstCPU)
        {
            // Default 3-player picks: slot 1 Blue, slot 2 Red, slot 3 Green. Starting from all
            // flags false, the three calls leave last3Pconfig as '1','1','1','0'.
            ChooseColor(0);
            ChooseColor(5);
            ChooseColor(10);
            // Must run after the ChooseColor calls, because those calls set the taken flags from
            // the 3-player slots. This call replaces them with the blue-and-green pairing, which
            // matches the 2-player panel the screen opens on. last3Pconfig is left untouched, so
            // Choose_3P still restores blue, red and green.
            ChooseOption1_2P(true);
        }
        else
        {
            // No defaults in computer mode. ChooseColorAgainstCPU checks the flags in a fixed
            // order, so a flag left over from a previous game could win over the player's new
            // pick.
            redTaken = false;
            blueTaken = false;
            greenTaken = false;
            yellowTaken = false;
        }

        // The name labels stay hidden until a color is confirmed. DoneChoosing and
        // ChooseColorAgainstCPU turn on only the labels of colors in play.
        redName.gameObject.SetActive(false);
        blueName.gameObject.SetActive(false);
        greenName.gameObject.SetActive(false);
        yellowName.gameObject.SetActive(false);

        //Turn off the winning UI
        winningUI.SetActive(false);
    }

    void Update()
    {
    }

    /// <summary>
    /// Shows the 2-player panel and reapplies the remembered pairing. The shadow and tick
    /// assignments below are overwritten at once by ChooseOption1_2P(last2Pconfig).
    /// </summary>
    public void Choose_2P()
    {

        interface2P.SetActive(true);
        interface3P.SetActive(false);
        interface4P.SetActive(false);

        upShadow.SetActive(false);
        downShadow.SetActive(true);

        buttonImageTickUp.SetActive(true);
        buttonImageTickDown.SetActive(false);

        currentInterface = typeOfInterface.Two;

        ChooseOption1_2P(last2Pconfig);
    }

    /// <summary>
    /// flag true selects blue and green: the up tick is shown and the down shadow is active. flag
    /// false selects red and yellow and swaps both visuals. For example, ChooseOption1_2P(false)
    /// leaves redTaken and yellowTaken true and the other two flags false.
    /// </summary>
    public void ChooseOption1_2P(bool flag)
    {
        //Choose which players to play with
        upShadow.SetActive(!flag);
        downShadow.SetActive(flag);

        buttonImageTickUp.SetActive(flag);
        buttonImageTickDown.SetActive(!flag);

        blueTaken = flag;
        greenTaken = flag;

        redTaken = !flag;
        yellowTaken = !flag;

        // Stored so that switching to another panel and back with Choose_2P shows the same
        // pairing.
        last2Pconfig = flag;
    }

    /// <summary>
    /// Rebuilds the taken flags from last3Pconfig instead of the slot flags. The ring visuals are
    /// left as ChooseColor last set them, so they still match.
    /// </summary>
    public void Choose_3P()
    {
        interface2P.SetActive(false);
        interface3P.SetActive(true);
        interface4P.SetActive(false);

        //Choose the current interface
        //so start tracking which player 
        //has a taken color so I can know
        //how many player I should  turn on
        currentInterface = typeOfInterface.Three;

        // Each character maps to one color flag. For example, after the OnEnable defaults the
        // array is '1','1','1','0', which gives blue, red and green taken and yellow not.
        if (last3Pconfig[0] == '1') blueTaken = true;
        else blueTaken = false;

        if (last3Pconfig[1] == '1') redTaken = true;
        else redTaken = false;

        if (last3Pconfig[2] == '1') greenTaken = true;
        else greenTaken = false;

        if (last3Pconfig[3] == '1') yellowTaken = true;
        else yellowTaken = false;
    }

    //Update the current button rings before every thing is done
    public void ChooseColor(int i)
    {
        // i selects a ring from the table above: 0–3 are slot 1, 4–7 slot 2 and 8–11 slot 3, each
        // in the order blue, red, green, yellow. The method lights the clicked ring, gives the
        // slot that color, and, if another slot already had the color, hands that slot this slot's
        // previous color through a nested ChooseColor call. The taken flags and last3Pconfig are
        // then recomputed from the slot flags.
        Debug.Log("Passed value was " + i);
        //============================
        //        FIRST PLAYER
        if (i <= 3)
        {
            //Set every ring to false and set the
            //one you clicked on to true
            buttonRings[0].SetActive(false);
            buttonRings[1].SetActive(false);
            buttonRings[2].SetActive(false);
            buttonRings[3].SetActive(false);
            // The slot's four rings are cleared before one is lit, so only one ring per slot
            // shows.
            buttonRings[i].SetActive(true);

            // Captures this slot's color before the switch below changes it. That previous color
            // is what a conflicting slot receives in exchange. If the slot had no color yet, the
            // string stays empty, no inner case matches, and the other slot is simply left without
            // a color.
            string refL_colorName = "";
            //Now we should set to all other colors to false
            //So get the colors or the color
            if (b1)
                refL_colorName = "Blue";
            else if (r1)
                refL_colorName = "Red";
            else if (g1)
                refL_colorName = "Green";
            else if (y1)
                refL_colorName = "Yellow";

            switch (i)
            {
                // The slot's own four flags are set before any nested call. The nested call's own
                // conflict check then sees b1 already false and does not call back into this slot,
                // which is what stops the recursion.
                case 0: b1 = true; r1 = false; g1 = false; y1 = false;

                    //Reflection so when I choose one color in the left side
                    //I should change the color of the other color to show the button
                    //images update
                    if(b2)
                    {
                        //So the first color choosed is all set so we can set b1 to false
                        b2 = false;

                        // Example: slot 1 has Red and slot 2 has Blue, and the player clicks Blue
                        // for slot 1 (i = 0). refL_colorName is "Red", b1 becomes true, b2 is
                        // cleared, and ChooseColor(5) gives slot 2 Red, lighting ring 5. No case
                        // for Blue exists, because a slot's previous color can never be the one
                        // just clicked while another slot holds it.
                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(5);
                                break;
                            case "Green":
                                ChooseColor(6);
                                break;
                            case "Yellow":
                                ChooseColor(7);
                                break;
                        }
                    }

                    //Do for 3rd player
                    if(b3)
                    {
                        b3 = false;

                        // The same exchange for slot 3. The nested indices 9–11 are slot 3's rings
                        // for the previous color.
                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(9);
                                break;
                            case "Green":
                                ChooseColor(10);
                                break;
                            case "Yellow":
                                ChooseColor(11);
                                break;
                        }
                    }

                    break;
                case 1: b1 = false; r1 = true; g1 = false; y1 = false;

                    if (r2)
                    {
                        //So the first color choosed is all set so we can set r1 to false
                        r2 = false;

                        switch (refL_colorName)
                        {
                            case "Blue":
                                ChooseColor(4);
                                break;
                            case "Green":
                                ChooseColor(6);
                                break;
                            case "Yellow":
                                ChooseColor(7);
                                break;
                        }
                    }

                    //Do for 3rd player
                    if (r3)
                    {
                        r3 = false;

                        switch (refL_colorName)
                        {
                            case "Blue":
                                ChooseColor(8);
                                break;
                            case "Green":
                                ChooseColor(10);
                                break;
                            case "Yellow":
                                ChooseColor(11);
                                break;
                        }
                    }

                    break;
                case 2: b1 = false; r1 = false; g1 = true; y1 = false;

                    if(g2)
                    {
                        //So the first color choosed is all set so we can set r1 to false
                        g2 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(5);
                                break;
                            case "Blue":
                                ChooseColor(4);
                                break;
                            case "Yellow":
                                ChooseColor(7);
                                break;
                        }
                    }

                    //Do for 3rd player
                    if (g3)
                    {
                        g3 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(9);
                                break;
                            case "Blue":
                                ChooseColor(8);
                                break;
                            case "Yellow":
                                ChooseColor(11);
                                break;
                        }
                    }

                    break;
                case 3: b1 = false; r1 = false; g1 = false; y1 = true;

                    if(y2)
                    {
                        //So the first color choosed is all set so we can set r1 to false
                        y2 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(5);
                                break;
                            case "Green":
                                ChooseColor(6);
                                break;
                            case "Blue":
                                ChooseColor(4);
                                break;
                        }
                    }

                    //Do for 3rd player
                    if (y3)
                    {
                        y3 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(9);
                                break;
                            case "Green":
                                ChooseColor(10);
                                break;
                            case "Blue":
                                ChooseColor(8);
                                break;
                        }
                    }

                    break;
            }

            //============================
            //        SECOND PLAYER
        } else if (i >= 4 && i <= 7)
        {
            //Set every ring to false and set the
            //one you clicked on to true
            buttonRings[4].SetActive(false);
            // Slot 2 branch. It mirrors the slot 1 logic: clashes with slot 1 are resolved through
            // indices 0–3 and clashes with slot 3 through 8–11.
            buttonRings[5].SetActive(false);
            buttonRings[6].SetActive(false);
            buttonRings[7].SetActive(false);
            buttonRings[i].SetActive(true);

            string refL_colorName = "";
            //Now we should set to all other colors to false
            //So get the colors or the color
            if (b2)
                refL_colorName = "Blue";
            else if (r2)
                refL_colorName = "Red";
            else if (g2)
                refL_colorName = "Green";
            else if (y2)
                refL_colorName = "Yellow";

            // Each case again sets all four slot 2 flags first, so the nested call back into slot
            // 1 or 3 finds the slot 2 flag for the moved color already correct and stops.
            switch (i)
            {
                case 4: b2 = true; r2 = false; g2 = false; y2 = false;

                    //Reflection so when I choose one color in the left side
                    //I should change the color of the other color to show the button
                    //images update
                    if (b1)
                    {
                        //So the first color choosed is all set so we can set b1 to false
                        b1 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(1);
                                break;
                            case "Green":
                                ChooseColor(2);
                                break;
                            case "Yellow":
                                ChooseColor(3);
                                break;
                        }
                    }

                    //Do for 3rd player
                    if (b3)
                    {
                        b3 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(9);
                                break;
                            case "Green":
                                ChooseColor(10);
                                break;
                            case "Yellow":
                                ChooseColor(11);
                                break;
                        }
                    }

                    break;
                case 5: b2 = false; r2 = true; g2 = false; y2 = false;

                    if (r1)
                    {
                        //So the first color choosed is all set so we can set r1 to false
                        r1 = false;

                        switch (refL_colorName)
                        {
                            case "Blue":
                                ChooseColor(0);
                                break;
                            case "Green":
                                ChooseColor(2);
                                break;
                            case "Yellow":
                                ChooseColor(3);
                                break;
                        }
                    }

                    //Do for 3rd player
                    if (r3)
                    {
                        r3 = false;

                        switch (refL_colorName)
                        {
                            case "Blue":
                                ChooseColor(8);
                                break;
                            case "Green":
                                ChooseColor(10);
                                break;
                            case "Yellow":
                                ChooseColor(11);
                                break;
                        }
                    }

                    break;
                case 6: b2 = false; r2 = false; g2 = true; y2 = false;

                    if (g1)
                    {
                        //So the first color choosed is all set so we can set r1 to false
                        g1 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(1);
                                break;
                            case "Blue":
                                ChooseColor(0);
                                break;
                            case "Yellow":
                                ChooseColor(3);
                                break;
                        }
                    }

                    //Do for 3rd player
                    if (g3)
                    {
                        g3 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(9);
                                break;
                            case "Blue":
                                ChooseColor(8);
                                break;
                            case "Yellow":
                                ChooseColor(11);
                                break;
                        }
                    }

                    break;
                case 7: b2 = false; r2 = false; g2 = false; y2 = true;

                    if (y1)
                    {
                        //So the first color choosed is all set so we can set r1 to false
                        y1 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(1);
                                break;
                            case "Green":
                                ChooseColor(2);
                                break;
                            case "Blue":
                                ChooseColor(0);
                                break;
                        }
                    }

                    //Do for 3rd player
                    if (y3)
                    {
                        y3 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(9);
                                break;
                            case "Green":
                                ChooseColor(10);
                                break;
                            case "Blue":
                                ChooseColor(8);
                                break;
                        }
                    }

                    break;
            }

            //============================
            //        THIRD PLAYER
        } else if (i >= 8)
        {
            //Set every ring to false and set the
            //one you clicked on to true
            buttonRings[8].SetActive(false);
            // Slot 3 branch, taken for any i of 8 or more. Clashes go back to slot 1 (0–3) or slot
            // 2 (4–7).
            buttonRings[9].SetActive(false);
            buttonRings[10].SetActive(false);
            buttonRings[11].SetActive(false);
            buttonRings[i].SetActive(true);

            string refL_colorName = "";
            //Now we should set to all other colors to false
            //So get the colors or the color
            if (b3)
                refL_colorName = "Blue";
            else if (r3)
                refL_colorName = "Red";
            else if (g3)
                refL_colorName = "Green";
            else if (y3)
                refL_colorName = "Yellow";


            switch (i)
            {
                // Example: slot 1 Blue, slot 3 Green, and the player clicks Blue for slot 3 (i =
                // 8). refL_colorName is "Green", b1 is cleared, and ChooseColor(2) gives slot 1
                // Green, so the two slots swap colors.
                case 8: b3 = true; r3 = false; g3 = false; y3 = false;

                    //Reflection so when I choose one color in the left side
                    //I should change the color of the other color to show the button
                    //images update
                    if (b1)
                    {
                        //So the first color choosed is all set so we can set b1 to false
                        b1 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(1);
                                break;
                            case "Green":
                                ChooseColor(2);
                                break;
                            case "Yellow":
                                ChooseColor(3);
                                break;
                        }
                    }

                    if (b2)
                    {
                        b2 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(5);
                                break;
                            case "Green":
                                ChooseColor(6);
                                break;
                            case "Yellow":
                                ChooseColor(7);
                                break;
                        }
                    }

                    break;
                case 9: b3 = false; r3 = true; g3 = false; y3 = false;

                    if (r1)
                    {
                        r1 = false;

                        switch (refL_colorName)
                        {
                            case "Blue":
                                ChooseColor(0);
                                break;
                            case "Green":
                                ChooseColor(2);
                                break;
                            case "Yellow":
                                ChooseColor(3);
                                break;
                        }
                    }

                    if (r2)
                    {
                        r2 = false;

                        switch (refL_colorName)
                        {
                            case "Blue":
                                ChooseColor(4);
                                break;
                            case "Green":
                                ChooseColor(6);
                                break;
                            case "Yellow":
                                ChooseColor(7);
                                break;
                        }
                    }

                    break;
                case 10: b3 = false; r3 = false; g3 = true; y3 = false;

                    if (g1)
                    {
                        g1 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(1);
                                break;
                            case "Blue":
                                ChooseColor(0);
                                break;
                            case "Yellow":
                                ChooseColor(3);
                                break;
                        }
                    }

                    if (g2)
                    {
                        g2 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(5);
                                break;
                            case "Blue":
                                ChooseColor(4);
                                break;
                            case "Yellow":
                                ChooseColor(7);
                                break;
                        }
                    }

                    break;
                case 11: b3 = false; r3 = false; g3 = false; y3 = true;

                    if (y1)
                    {
                        y1 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(1);
                                break;
                            case "Green":
                                ChooseColor(2);
                                break;
                            case "Blue":
                                ChooseColor(0);
                                break;
                        }
                    }

                    if (y2)
                    {
                        y2 = false;

                        switch (refL_colorName)
                        {
                            case "Red":
                                ChooseColor(5);
                                break;
                            case "Green":
                                ChooseColor(6);
                                break;
                            case "Blue":
                                ChooseColor(4);
                                break;
                        }
                    }

                    break;
            }
        }

        //Remember the taken values
        redTaken = r1 || r2 || r3;
        // Logs the stored red entry before it is overwritten. These final lines also run inside
        // every nested call, and the outermost call runs last, so its result is what remains.
        Debug.Log(last3Pconfig[1]);
        if (redTaken) last3Pconfig[1] = '1';
        else if (!redTaken) last3Pconfig[1] = '0';
        // A color counts as taken if any of the three slots holds it. With three slots and four
        // colors, exactly one color stays untaken once every slot has a pick.
        blueTaken = b1 || b2 || b3;
        if (blueTaken) last3Pconfig[0] = '1';
        else if (!blueTaken) last3Pconfig[0] = '0';
        greenTaken = g1 || g2 || g3;
        if (greenTaken) last3Pconfig[2] = '1';
        else if (!greenTaken) last3Pconfig[2] = '0';
        yellowTaken = y1 || y2 || y3;
        if (yellowTaken) last3Pconfig[3] = '1';
        else if (!yellowTaken) last3Pconfig[3] = '0';
    }

    /// <summary>
    /// In the 4-player panel every color plays, so all four flags are set regardless of earlier
    /// choices. Switching back to 2P or 3P restores their own remembered state.
    /// </summary>
    public void Choose_4P()
    {
        interface2P.SetActive(false);
        interface3P.SetActive(false);
        interface4P.SetActive(true);

        //Choose the current interface
        //so start tracking which player 
        //has a taken color so I can know
        //how many player I should  turn on
        currentInterface = typeOfInterface.Four;

        // The taken flags are not saved here. Choose_2P and Choose_3P rebuild them from
        // last2Pconfig and last3Pconfig.
        redTaken = true;
        blueTaken = true;
        greenTaken = true;
        yellowTaken = true;
    }

    //Done choosing color
    public void DoneChoosing()
    {
        //Tell the turn manger that we can continue our game
        tmo.doneChoosingColors = true;

        // Each color block reads its name from the panel given by currentInterface. In the Three
        // mode it reads the field of the slot holding that color. In the cpu mode no branch
        // matches, so myName keeps its earlier value.
        if (redTaken)
        {
            redPlayer.ActivatePieces(true);
            redName.gameObject.SetActive(true);

            // In the 2-player panel red always uses name_2_3 and in the 4-player panel name_4_2,
            // whichever pairing or slot layout is shown.
            if (currentInterface == typeOfInterface.Two) redPlayer.myName = name_2_3.text;
            else if (currentInterface == typeOfInterface.Three)
            {
                // redTaken was derived from r1, r2 and r3, so in the Three mode one of them is set
                // and a slot name is always found.
                if (r1) redPlayer.myName = name_3_1.text;
                else if (r2) redPlayer.myName = name_3_2.text;
                else if (r3) redPlayer.myName = name_3_3.text;
            }
            else if (currentInterface == typeOfInterface.Four) redPlayer.myName = name_4_2.text;

            redName.text = redPlayer.myName;
            redPlayer.UpdateNameToPieces();
        }

        if (blueTaken)
        {
            bluePlayer.ActivatePieces(true);
            blueName.gameObject.SetActive(true);

            // Blue uses name_2_1 in 2P and name_4_1 in 4P.
            if (currentInterface == typeOfInterface.Two) bluePlayer.myName = name_2_1.text;
            else if (currentInterface == typeOfInterface.Three)
            {
                if (b1) bluePlayer.myName = name_3_1.text;
                else if (b2) bluePlayer.myName = name_3_2.text;
                else if (b3) bluePlayer.myName = name_3_3.text;
            }
            else if (currentInterface == typeOfInterface.Four) bluePlayer.myName = name_4_1.text;

            blueName.text = bluePlayer.myName;
            bluePlayer.UpdateNameToPieces();
        }

        if (greenTaken)
        {
            greenPlayer.ActivatePieces(true);
            greenName.gameObject.SetActive(true);

            // Green uses name_2_2 in 2P and name_4_3 in 4P.
            if (currentInterface == typeOfInterface.Two) greenPlayer.myName = name_2_2.text;
            else if (currentInterface == typeOfInterface.Three)
            {
                if (g1) greenPlayer.myName = name_3_1.text;
                else if (g2) greenPlayer.myName = name_3_2.text;
                else if (g3) greenPlayer.myName = name_3_3.text;
            }
            else if (currentInterface == typeOfInterface.Four) greenPlayer.myName = name_4_3.text;

            greenName.text = greenPlayer.myName;
            greenPlayer.UpdateNameToPieces();
        }

        if (yellowTaken)
        {
            yellowPlayer.ActivatePieces(true);
            yellowName.gameObject.SetActive(true);

            // Yellow uses name_2_4 in 2P and name_4_4 in 4P.
            if (currentInterface == typeOfInterface.Two) yellowPlayer.myName = name_2_4.text;
            else if (currentInterface == typeOfInterface.Three)
            {
                if (y1) yellowPlayer.myName = name_3_1.text;
                else if (y2) yellowPlayer.myName = name_3_2.text;
                else if (y3) yellowPlayer.myName = name_3_3.text;
            }
            else if (currentInterface == typeOfInterface.Four) yellowPlayer.myName = name_4_4.text;

            yellowName.text = yellowPlayer.myName;
            yellowPlayer.UpdateNameToPieces();
        }

        // Hidden last, after names and pieces are in place.
        colorChoosingInterface.SetActive(false);
    }

    /// <summary>
    /// colorName must be exactly "Red", "Blue", "Green" or "Yellow". Any other string sets no flag.
    /// The turn manager is still told to start, and unless a flag is left over from before, no
    /// pieces are activated. The picked color becomes "You" and its paired color (red with yellow,
    /// blue with green) becomes "Computer", driven by an enabled AI_Powered component.
    /// </summary>
    public void ChooseColorAgainstCPU(string colorName)
    {
        currentInterface = typeOfInterface.cpu;

        // Only one flag is set here, but the if-chain below checks red, blue, green, yellow in
        // that order. This relies on all four flags being false beforehand, as OnEnable in
        // computer mode and ResetComputerPieces leave them.
        switch (colorName)
        {
            case "Red":
                redTaken = true;
                break;
            case "Blue":
                blueTaken = true;
                break;
            case "Green":
                greenTaken = true;
                break;
            case "Yellow":
                yellowTaken = true;
                break;
        }

        //Tell the turn manger that we can continue our game
        tmo.doneChoosingColors = true;

        // Red human, yellow computer. yellowTaken is also set so the taken flags list both sides
        // in play.
        if (redTaken)
        {
            redPlayer.ActivatePieces(true);
            redPlayer.myName = "You";
            redName.gameObject.SetActive(true);
            redName.text = "You";
            redPlayer.UpdateNameToPieces();

            //Let the computer play as well
            yellowTaken = true;
            yellowPlayer.ActivatePieces(true);
            yellowName.gameObject.SetActive(true);
            yellowName.text = "Computer";
            yellowPlayer.myName = "Computer";
            yellowPlayer.UpdateNameToPieces();
            yellowPlayer.GetComponent<AI_Powered>().enabled = true;
            // The computer's four enemy references are the human's myPieces at indices 0–3, so the
            // human player needs at least four pieces.
            yellowPlayer.GetComponent<AI_Powered>().enemyPiece_1 = redPlayer.myPieces[0].GetComponent<Piece_Script_Offline>();
            yellowPlayer.GetComponent<AI_Powered>().enemyPiece_2 = redPlayer.myPieces[1].GetComponent<Piece_Script_Offline>();
            yellowPlayer.GetComponent<AI_Powered>().enemyPiece_3 = redPlayer.myPieces[2].GetComponent<Piece_Script_Offline>();
            yellowPlayer.GetComponent<AI_Powered>().enemyPiece_4 = redPlayer.myPieces[3].GetComponent<Piece_Script_Offline>();
        } else if (blueTaken)
        {
            // Blue human, green computer, with green's AI pointed at blue's four pieces.
            bluePlayer.ActivatePieces(true);
            blueName.gameObject.SetActive(true);
            blueName.text = "You";
            bluePlayer.myName = "You";
            bluePlayer.UpdateNameToPieces();

            //Let the computer play as well
            greenTaken = true;
            greenPlayer.ActivatePieces(true);
            greenName.gameObject.SetActive(true);
            greenName.text = "Computer";
            greenPlayer.myName = "Computer";
            greenPlayer.UpdateNameToPieces();
            greenPlayer.GetComponent<AI_Powered>().enabled = true;
            greenPlayer.GetComponent<AI_Powered>().enemyPiece_1 = bluePlayer.myPieces[0].GetComponent<Piece_Script_Offline>();
            greenPlayer.GetComponent<AI_Powered>().enemyPiece_2 = bluePlayer.myPieces[1].GetComponent<Piece_Script_Offline>();
            greenPlayer.GetComponent<AI_Powered>().enemyPiece_3 = bluePlayer.myPieces[2].GetComponent<Piece_Script_Offline>();
            greenPlayer.GetComponent<AI_Powered>().enemyPiece_4 = bluePlayer.myPieces[3].GetComponent<Piece_Script_Offline>();
        }
        else if (greenTaken)
        {
            // Green human, blue computer, the reverse of the blue case.
            greenPlayer.ActivatePieces(true);
            greenName.gameObject.SetActive(true);
            greenName.text = "You";
            greenPlayer.myName = "You";
            greenPlayer.UpdateNameToPieces();

            //Let the computer play as well
            blueTaken = true;
            bluePlayer.ActivatePieces(true);
            blueName.gameObject.SetActive(true);
            blueName.text = "Computer";
            bluePlayer.myName = "Computer";
            bluePlayer.UpdateNameToPieces();
            bluePlayer.GetComponent<AI_Powered>().enabled = true;
            bluePlayer.GetComponent<AI_Powered>().enemyPiece_1 = greenPlayer.myPieces[0].GetComponent<Piece_Script_Offline>();
            bluePlayer.GetComponent<AI_Powered>().enemyPiece_2 = greenPlayer.myPieces[1].GetComponent<Piece_Script_Offline>();
            bluePlayer.GetComponent<AI_Powered>().enemyPiece_3 = greenPlayer.myPieces[2].GetComponent<Piece_Script_Offline>();
            bluePlayer.GetComponent<AI_Powered>().enemyPiece_4 = greenPlayer.myPieces[3].GetComponent<Piece_Script_Offline>();
        } else if (yellowTaken)
        {
            // Yellow human, red computer, the reverse of the red case.
            yellowPlayer.ActivatePieces(true);
            yellowName.gameObject.SetActive(true);
            yellowName.text = "You";
            yellowPlayer.myName = "You";
            yellowPlayer.UpdateNameToPieces();

            //Let the computer play as well
            redTaken = true;
            redPlayer.ActivatePieces(true);
            redName.gameObject.SetActive(true);
            redName.text = "Computer";
            redPlayer.myName = "Computer";
            redPlayer.UpdateNameToPieces();
            redPlayer.GetComponent<AI_Powered>().enabled = true;
            redPlayer.GetComponent<AI_Powered>().enemyPiece_1 = yellowPlayer.myPieces[0].GetComponent<Piece_Script_Offline>();
            redPlayer.GetComponent<AI_Powered>().enemyPiece_2 = yellowPlayer.myPieces[1].GetComponent<Piece_Script_Offline>();
            redPlayer.GetComponent<AI_Powered>().enemyPiece_3 = yellowPlayer.myPieces[2].GetComponent<Piece_Script_Offline>();
            redPlayer.GetComponent<AI_Powered>().enemyPiece_4 = yellowPlayer.myPieces[3].GetComponent<Piece_Script_Offline>();
        }
        // Hidden whether or not a color matched.
        colorChoosingInterface.SetActive(false);
    }

    //Function reset the game to the beginning
    public void ResetComputerPieces()
    {
        // Returns to the color choice after a computer game. The taken flags and the turn
        // manager's start flag are cleared and its timer is refilled to a full turn. Every
        // player's pieces are hidden, and AI_Powered is disabled on all four players, so a later
        // local game does not keep a computer player.
        redTaken = false;
        blueTaken = false;
        greenTaken = false;
        yellowTaken = false;
        tmo.doneChoosingColors = false;
        // Refills the countdown to a full turn, so the next game does not start with time already
        // used.
        tmo.timer = tmo.timePerTurn;

        redPlayer.ActivatePieces(false);
        bluePlayer.ActivatePieces(false);
        greenPlayer.ActivatePieces(false);
        yellowPlayer.ActivatePieces(false);

        // All four are disabled because any color can become the computer's depending on which
        // color the human picked.
        redPlayer.GetComponent<AI_Powered>().enabled = false;
        bluePlayer.GetComponent<AI_Powered>().enabled = false;
        greenPlayer.GetComponent<AI_Powered>().enabled = false;
        yellowPlayer.GetComponent<AI_Powered>().enabled = false;
    }

    //This function excute when I hit the main menu button
    public void MainMenuForOurPlayer()
    {
        // Unlike replay, this also hides the winner panel.
        Offlinecondition.SetActive(false);
        winningUI.SetActive(false);

        Debug.Log("Player pressed main menu so he should disconnect");
    }

    //This function excute when I hit the replay button
    public void ReplayForOurPlayer()
    {
        // Only the offline panel is hidden. winningUI stays as it was.
        Offlinecondition.SetActive(false);

        Debug.Log("Player Pressed replay so he should not disconnect");
    }

    /// <summary>
    /// Same reset as ResetComputerPieces without touching the AI_Powered components. The private
    /// slot flags, last2Pconfig and last3Pconfig are kept, so the setup screen reopens with the
    /// previous picks.
    /// </summary>
    public void ResetLocalGame()
    {
        redTaken = false;
        blueTaken = false;
        greenTaken = false;
        yellowTaken = false;
        tmo.doneChoosingColors = false;
        tmo.timer = tmo.timePerTurn;

        // The pieces are hidden here, and only the colors confirmed in DoneChoosing or
        // ChooseColorAgainstCPU are turned back on.
        redPlayer.ActivatePieces(false);
        bluePlayer.ActivatePieces(false);
        greenPlayer.ActivatePieces(false);
        yellowPlayer.ActivatePieces(false);
    }
}
