using UnityEngine;

/// <summary>
/// Scene-wide table of per-colour board data. Turn_Synchronization copies one colour's path,
/// pieces, dice button and emoji spawn from here.
/// </summary>
public class Path_Manager : MonoBehaviour
{
    // Create 4 path of 57 transforms.
    public Transform[] redPath;
    public Transform[] bluePath;
    public Transform[] greenPath;
    public Transform[] yellowPath;

    // Create 4 transform[] to store all pieces of all teams
    public Transform[] redPieces;
    public Transform[] bluePieces;
    public Transform[] greenPieces;
    public Transform[] yellowPieces;

    public GameObject redDice;
    public GameObject blueDice;
    public GameObject greenDice;
    public GameObject yellowDice;

    public Transform redEmoji;
    public Transform blueEmoji;
    public Transform greenEmoji;
    public Transform yellowEmoji;
}
