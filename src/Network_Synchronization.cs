/*
 * Keeps one player's state in sync over Photon. The owning client fills in color, country, dice
 * result and avatar choice, and OnPhotonSerializeView streams them to the other copies in a fixed
 * order. The owner also runs the dice roll, where holding number keys 1 to 6 forces a value, and
 * passes disconnect and replay requests to Game_Manager. Remote copies rebuild the custom avatar
 * texture from the streamed PNG bytes every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Network_Synchronization : Photon.MonoBehaviour
{
    public byte syncDiceOutput;

    [TooltipAttribute("1 for Red, 2 for blue, 3 for green, 4 for yellow")]
    public byte syncColor;

    public bool syncColorTaken;

    public string syncCountry;

    public Texture2D syncIMG;
    /// <summary>
    /// Index into Game_Manager.allAvatars, or 100 when the face is the custom texture syncIMG.
    /// </summary>
    public byte syncSpriteIndex;
    /// <summary>
    /// PNG bytes of the custom face; the owner encodes them and other copies receive them from the
    /// stream.
    /// </summary>
    byte[] syncIMGData;

    public Game_Manager gmMine;
    Turn_Synchronization myTS;

    public bool rollingDice;

    [HideInInspector]
    public int diceOutput;

    public bool isMaster;

    public Sprite[] allDiceSprites;

    myFBHolder fbHolder;
    Turn_Manager myTM;

    /// <summary>
    /// Owners reset their color, read country and avatar from PlayerPrefs and look up the shared
    /// managers. gmMine, myTS and myTM are set only on the owned copy, so only that copy can use
    /// the methods that rely on them.
    /// </summary>
    void OnEnable()
    {
        if (photonView.isMine)
        {
            syncColor = 0;
            syncColorTaken = false;

            myTM = FindObjectOfType<Turn_Manager>();

            fbHolder = FindObjectOfType<myFBHolder>();

            syncCountry = PlayerPrefs.GetString("PL_Country_Name");

            if (fbHolder.loggedIn)
            {
                syncIMG = fbHolder.imageData as Texture2D;

                syncIMGData = syncIMG.EncodeToPNG();

                Debug.Log("The size of the image data should be " + syncIMGData.Length);

                // 100 marks the face as the custom image rather than an avatar index.
                syncSpriteIndex = 100;
            }
            else
            {
                syncSpriteIndex = (byte)(PlayerPrefs.GetInt("PL_Avatar"));
            }

            gmMine = FindObjectOfType<Game_Manager>();
            myTS = GetComponent<Turn_Synchronization>();

            if (PhotonNetwork.isMasterClient)
            {
                isMaster = true;
            }

            // The master client hides the room on enable; Game_Manager shows it again once a color
            // has been picked.
            if (isMaster)
            {
                MakeRoomVisible(false);
            }
        }
        else if(!photonView.isMine)
        {
            // A 130 by 130 target texture that Update loads the received PNG into.
            syncIMG = new Texture2D(130, 130, TextureFormat.RGB24, false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (photonView.isMine)
        {
            // While rolling, diceOutput changes every frame, and whatever value it holds when
            // StopRollingDice runs becomes the result. Random.Range with int bounds excludes 7,
            // giving 1 to 6.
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
                    diceOutput = Random.Range(1, 7);
                }
            }
        }
        else if(!photonView.isMine)
        {
            // The texture is decoded again every frame while bytes are present.
            if(syncIMGData != null)
            {
                syncIMG.LoadImage(syncIMGData);
            }
        }
    }

    /// <summary>
    /// Reads must follow the write order exactly, and each value is cast back to its sent type, so
    /// changing one side without the other breaks the stream.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        //Which Object is sending info
        if (stream.isWriting)
        {
            stream.SendNext(syncColor);
            stream.SendNext(syncColorTaken);
            stream.SendNext(syncDiceOutput);
            stream.SendNext(syncCountry);
            stream.SendNext(syncIMGData);
            stream.SendNext(syncSpriteIndex);
        }
        else if (stream.isReading)
        {
            syncColor = (byte)stream.ReceiveNext();
            syncColorTaken = (bool)stream.ReceiveNext();
            syncDiceOutput = (byte)stream.ReceiveNext();
            syncCountry = (string)stream.ReceiveNext();
            syncIMGData = (byte[])stream.ReceiveNext();
            syncSpriteIndex = (byte)stream.ReceiveNext();
        }
    }

    /// <summary>
    /// Unknown names leave syncColor as it was.
    /// </summary>
    public void ApplyColor(string s)
    {
        Debug.Log("Applying color " + s + " to player: " + this.name);

        switch (s)
        {
            case "Red":
                syncColor = 1;
                break;
            case "Blue":
                syncColor = 2;
                break;
            case "Green":
                syncColor = 3;
                break;
            case "Yellow":
                syncColor = 4;
                break;
            default:
                Debug.Log("Invalid color string passed in chooseColor");
                break;
        }
    }

    [PunRPC]
    public void Update_UI_RPC()
    {
        // Only the owning client acts, and gmMine is set only on that copy.
        if (photonView.isMine)
        {
            gmMine.UpdateUI();
        }
    }

    public void StartRollingDice()
    {
        rollingDice = true;
        StartCoroutine(StopRollingDice(1));
    }

    /// <summary>
    /// The sprite index is diceOutput - 1, e.g. a roll of 6 shows allDiceSprites[5]. The same index
    /// goes to Dice_NW_Animation, and the turn is then marked as rolled.
    /// </summary>
    IEnumerator StopRollingDice(float f)
    {
        yield return new WaitForSeconds(f);

        myTM.rollDiceBTN.GetComponent<Animator>().enabled = false;
        myTM.rollDiceBTN.image.sprite = allDiceSprites[diceOutput - 1];

        myTM.rollDiceBTN.GetComponent<Dice_NW_Animation>().syncSpriteIndex = (byte)(diceOutput-1);
        Debug.Log("Dice's sprite setted");

        syncDiceOutput = (byte)diceOutput;
        rollingDice = false;
        myTS.hasRolledDice = true;
    }

    public void MakeRoomVisible(bool flag)
    {
        PhotonNetwork.room.IsVisible = flag;
        Debug.Log("We just changed the visibility of room to " + flag);
    }

    public void DisconnectFromNetwork()
    {
        StartCoroutine(DisconnectMe());
    }

    public void QuitMatch()
    {
        int i = PlayerPrefs.GetInt("PL_Loss");
        i++;
        PlayerPrefs.SetInt("PL_Loss", i);

        StartCoroutine(DisconnectMe());
    }

    /// <summary>
    /// Checks once per frame until Photon reports disconnected, then calls back with mode 1.
    /// </summary>
    IEnumerator DisconnectMe()
    {
        PhotonNetwork.Disconnect();

        while (PhotonNetwork.connected)
        {
            yield return null;
        }

        gmMine.DisconnectMe(mode:1);
    }

    public void ReplayOnNetwork()
    {
        PhotonNetwork.LeaveRoom();
        gmMine.DisconnectMe(mode:2);
    }
}
