/*
 * Syncs a dice button's roll animation over Photon. The owner drives the Animator's "isRolling"
 * flag from syncRolling and streams syncRolling and syncSpriteIndex. Other clients receive both
 * and, once rolling stops, disable the Animator and show the sprite at the received index.
 */
using Photon;
using UnityEngine;
using UnityEngine.UI;

public class Dice_NW_Animation : Photon.MonoBehaviour
{

    public bool syncRolling;
    public Sprite[] allSprites;
    public byte syncSpriteIndex;
    public Image myButtonImage;
    Animator thisAnime;


    private void Start()
    {
        thisAnime = GetComponent<Animator>();
        myButtonImage = GetComponent<Button>().image;
    }

    private void Update()
    {
        if (photonView.isMine)
        {
            thisAnime.SetBool("isRolling", syncRolling);

        }

        else if (!photonView.isMine)
        {

            if (syncRolling == true)
            {
                thisAnime.enabled = true;
                thisAnime.SetBool("isRolling", syncRolling);
            }

            else if (syncRolling == false)
            {
                thisAnime.SetBool("isRolling", syncRolling);
                thisAnime.enabled = false;
                myButtonImage.sprite = allSprites[syncSpriteIndex];

            }

        }
    }


    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(syncRolling);
            stream.SendNext(syncSpriteIndex);
        }


        else if (stream.isReading)
        {
            // These reads must keep the write order above, the bool first and then the byte,
            // because the stream is read by position.
            syncRolling = (bool)stream.ReceiveNext();
            syncSpriteIndex = (byte)stream.ReceiveNext();

        }
    }
}
