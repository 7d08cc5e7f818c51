using UnityEngine;

public class world_Pos : MonoBehaviour
{
    [Tooltip("Will range from -128 to 127")]
    public sbyte worldPos; // creating -128 to 127 unique numbers

    public bool isItSafe; // Whether this path is special or not
}
