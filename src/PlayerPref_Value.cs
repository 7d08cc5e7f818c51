/*
 * Each frame, reads the preference stored under playerPrefName as a float, int or string, chosen
 * by dataType, and writes it into this object's Text so the label follows changes made elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPref_Value : MonoBehaviour
{
    public string playerPrefName;
    Text thisT;

    public enum typeOfData
    {
        String, Int, Float
    }

    public typeOfData dataType; 

    // Use this for initialization
    void Start ()
    {
        // Update relies on this cached Text, so the object needs a Text component.
        thisT = GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		// A missing key reads as 0 or an empty string, so the label then shows "0" or nothing.
		switch (dataType)
        {
            case typeOfData.Float:
                thisT.text = PlayerPrefs.GetFloat(playerPrefName).ToString();
                break;

            case typeOfData.Int:
                thisT.text = PlayerPrefs.GetInt(playerPrefName).ToString();
                break;

            case typeOfData.String:
                thisT.text = PlayerPrefs.GetString(playerPrefName);
                break;

            default:
                break;
        }
	}
}
