// Stand-in for the Unity IAP purchase manager: sells nothing, only writes to the log that it was called.
using UnityEngine;

namespace FENLANO
{
    public class In_App_Purchase_Manager : MonoBehaviour
    {
        public void RemoveMessage()
        {
            Debug.Log("In_App_Purchase_Manager.RemoveMessage");
        }
    }
}
