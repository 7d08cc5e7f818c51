// Stand-in for the Facebook login holder (Facebook SDK): never logged in, no profile image.
using UnityEngine;

public class myFBHolder : MonoBehaviour
{
    public bool loggedIn;
    public Texture imageData;
}
