// Stand-in for the Unity Ads manager: shows no ads, only writes to the log that it was called.
using UnityEngine;

public class Unity_Ads_Manager : MonoBehaviour
{
    public void setZeroScore()
    {
        Debug.Log("Unity_Ads_Manager.setZeroScore");
    }
}
