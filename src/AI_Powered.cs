/*
 * Plays one colour of the offline game on its own. Each frame, once colours are chosen and
 * me.tmo.currentTurn equals its turnNumber, it rolls the dice once. After the player has worked
 * out its piece status and has options, it moves one piece by name. The rolledDice and movedPiece
 * flags hold each action to once per turn until MinorReset clears them, which also happens on
 * enable. ChoosePiece only looks at pieces whose buttons are interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class AI_Powered : MonoBehaviour
{
    public Piece_Script_Offline enemyPiece_1;
    public Piece_Script_Offline enemyPiece_2;
    public Piece_Script_Offline enemyPiece_3;
    public Piece_Script_Offline enemyPiece_4;

    Player_Offline me;
    bool rolledDice;
    bool movedPiece;


    void Awake()
    {
        me = GetComponent<Player_Offline>();
    }

    void OnEnable()
    {
        MinorReset();
    }

    void Update()
    {
        if (me.tmo.doneChoosingColors && me.tmo.currentTurn == me.turnNumber)
        {
            if (!rolledDice && me.currentStatus == Player_Offline.typeOfTurns.turn)
            {
                rolledDice = true;
                me.RollDice();
            }

            else if (rolledDice && !movedPiece && me.calculatedPieceStatus && me.options != Player_Offline.optionType.noOptions)
            {
                movedPiece = true;
                me.MovePiece(ChoosePiece().name);
            }
        }
    }

    public void MinorReset()
    {
        rolledDice = false;
        movedPiece = false;
    }

    // A piece that cuts an enemy, else one out of the yard, else the one furthest along
    Piece_Script_Offline ChoosePiece()
    {
        byte output = me.tmo.diceOutput;
        Piece_Script_Offline inYard = null;
        Piece_Script_Offline furthest = null;
        Piece_Script_Offline[] enemies = { enemyPiece_1, enemyPiece_2, enemyPiece_3, enemyPiece_4 };

        foreach (GameObject item in me.myPieces)
        {
            Piece_Script_Offline piece = item.GetComponent<Piece_Script_Offline>();

            if (!item.GetComponent<Button>().interactable)
            {
                continue;
            }

            if (piece.myStatus == Piece_Script_Offline.typeOfStatus.closed)
            {
                // Only the first closed piece met is kept.
                if (inYard == null)
                {
                    inYard = piece;
                }
                continue;
            }

            // AbsolutePosition maps an own-path index from 0 to 50 onto the 52-square shared loop,
            // so pieces of different colours can be compared: index 48 with offset 13 gives 61 %
            // 52 = 9. Indices outside that range give -1, and those are never treated as a hit.
            int target = piece.myWorldPos + output;
            int targetAbsolute = AbsolutePosition(target, piece.worldAbsoluteOffset);

            foreach (Piece_Script_Offline enemy in enemies)
            {
                if (targetAbsolute != -1 && !me.myPath[target].GetComponent<world_Pos>().isItSafe &&
                    enemy.myStatus == Piece_Script_Offline.typeOfStatus.opened &&
                    AbsolutePosition(enemy.myWorldPos, enemy.worldAbsoluteOffset) == targetAbsolute)
                {
                    return piece;
                }
            }

            if (furthest == null || piece.myWorldPos > furthest.myWorldPos)
            {
                furthest = piece;
            }
        }

        // With no capture, a piece in the yard is preferred over advancing any piece, so the
        // furthest piece is used only when none is closed.
        return inYard ?? furthest;
    }

    int AbsolutePosition(int worldPos, int offset)
    {
        if (worldPos >= 0 && worldPos <= 50)
        {
            return (worldPos + offset) % 52;
        }

        return -1;
    }
}
