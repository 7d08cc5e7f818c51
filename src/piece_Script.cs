/*
 * Moves one board piece and keeps its copies in sync. The owner tracks the piece's step along its
 * own path in myWorldPos, turns it into a square on the shared 52-square loop in myAbsolutePos,
 * and streams that, the walking flag and its local position; other clients ease toward the
 * received position. During its owner's movingPiece turn, once moveNow is set, the piece hops
 * through the mid points from InitializeMidPoints to targetPosition and then tells its owner it
 * has moved. Touching an enemy piece on the same square, when cutting is allowed, sends that
 * piece's owner a CutMe RPC.
 */
using System.Collections.Generic;
using UnityEngine;

public class piece_Script : Photon.MonoBehaviour
{
    /// <summary>
    /// -1 means closed at home, 0 to 55 on the path, 56 and above cleared; Update derives myStatus
    /// from it.
    /// </summary>
    public sbyte myWorldPos;

    /// <summary>
    /// Set to -1 by the owner while myWorldPos is outside 0 to 52.
    /// </summary>
    public int myAbsolutePos;
    public sbyte worldAbsoluteOffset;

    public bool syncWalk;
    Vector2 syncPos;

    public enum typeOfStatus
    {
        closed,
        opened,
        cleared
    }

    public typeOfStatus myStatus;

    public string myColor;

    public Turn_Synchronization myOwner;

    public Vector3 targetPosition;

    /// <summary>
    /// Set while touching a piece that was just cut, so the move does not finish until the pieces
    /// separate.
    /// </summary>
    bool dontEndNow;
    public bool canCutOthers;

    public bool moveNow;
    Vector3 initPos;

    int currentMidPoint;
    /// <summary>
    /// Path steps. The code reads Capacity as the number of points, which InitializeMidPoints makes
    /// equal to the count and ClearMidPts resets to 0.
    /// </summary>
    List<Transform> midPts;

    Animator myAnime;

    AudioSource jumpAudio;
    bool canPlayAudio = true;

    public Vector3 awakePos;

    /// <summary>
    /// Puts the piece at awakePos and records that world position as initPos, where ResetPosition
    /// later returns it.
    /// </summary>
    void OnEnable()
    {
        transform.localPosition = awakePos;

        myAnime = GetComponent<Animator>();
        initPos = transform.position;
        syncPos = awakePos;
        midPts = new List<Transform>(0);

        jumpAudio = GetComponent<AudioSource>();
    }

    private void Start()
    {
        if (Main_Menu_Manager.isSoundOn)
        {
            jumpAudio.mute = false;
        }
        else
        {
            jumpAudio.mute = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        myAnime.SetBool("bouncing", syncWalk);

        if (photonView.isMine)
        {
            // Example: myWorldPos 50 with offset 13 gives 63, which wraps to 11 on the 52-square
            // loop.
            if (myWorldPos >= 0 && myWorldPos <= 52)
            {
                myAbsolutePos = myWorldPos + worldAbsoluteOffset;
                if (myAbsolutePos >= 52)
                {
                    myAbsolutePos = (myWorldPos + worldAbsoluteOffset) - 52;
                }
            }
            else { myAbsolutePos = -1; }
        }
        else if (!photonView.isMine)
        {
            // Remote copies ease toward the streamed position; going through Vector2 sets the
            // local z to 0.
            transform.localPosition = Vector2.Lerp(transform.localPosition, syncPos, Time.deltaTime * 10f);
        }

        if (myWorldPos == -1)
        {
            myStatus = typeOfStatus.closed;
        }
        else if (myWorldPos >= 0 && myWorldPos <= 55)
        {
            myStatus = typeOfStatus.opened;
        }
        else if (myWorldPos >= 56)
        {
            myStatus = typeOfStatus.cleared;
        }

        if (myOwner != null && myOwner.currentStatus == Turn_Synchronization.typeOfTurns.movingPiece && moveNow)
        {
            if (midPts.Capacity > 0)
            {
                Transform target = midPts[currentMidPoint];

                syncWalk = true;

                if (!jumpAudio.isPlaying && canPlayAudio)
                {
                    jumpAudio.Play();
                    canPlayAudio = false;
                }

                // Moves toward the current mid point. Within 0.4 units it advances, clamped to the
                // last index, and the jump sound is allowed again for the next hop.
                if (target.position != targetPosition)
                {
                    transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * 10f);

                    if (Vector3.Distance(transform.position, target.position) <= 0.4f)
                    {
                        canPlayAudio = true;

                        currentMidPoint++;
                        if (currentMidPoint >= (midPts.Capacity - 1))
                        {
                            currentMidPoint = (midPts.Capacity - 1);
                        }
                    }
                }
                else//Last mid pt is the target position
                {
                    // Once the current mid point sits at targetPosition, the piece eases onto the
                    // target.
                    transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * 10f);

                    //Just play the audio
                    if (!jumpAudio.isPlaying && canPlayAudio)
                    {
                        jumpAudio.Play();
                        canPlayAudio = false;
                    }
                }
            }
            else if (midPts.Capacity == 0)
            {
                transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * 10f);
                Debug.Log("Moving local piece directly coz mid pts were 0");
            }

            // Ends the move within 1 unit of the target unless a cut collision is still in
            // contact; hasMovedPieces lets the owner's turn logic continue.
            if (Vector3.Distance(transform.position, targetPosition) <= 1f && !dontEndNow)
            {
                myOwner.hasMovedPieces = true;
                moveNow = false;
                syncWalk = false;

                canPlayAudio = true;
            }
        }

        if (Main_Menu_Manager.isSoundOn)
        {
            jumpAudio.mute = false;
        }
        else
        {
            jumpAudio.mute = true;
        }
    }

    /// <summary>
    /// Reads mirror the write order: walk flag, absolute square, local position.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(syncWalk);
            stream.SendNext(myAbsolutePos);
            stream.SendNext((Vector2)transform.localPosition);
        }
        else if (stream.isReading)
        {
            syncWalk = (bool)stream.ReceiveNext();
            myAbsolutePos = (int)stream.ReceiveNext();
            syncPos = (Vector2)stream.ReceiveNext();
        }
    }

    /// <summary>
    /// Only the owner's copy, during its owner's movingPiece turn, decides cuts. A cut needs
    /// canCutOthers and both pieces on the same absolute square, and the CutMe RPC goes only to the
    /// client that owns the other piece.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (photonView.isMine)
        {
            if (myOwner.currentStatus == Turn_Synchronization.typeOfTurns.movingPiece)
            {
                if (col.collider.GetComponent<piece_Script>() != null)
                {
                    piece_Script col1 = col.collider.GetComponent<piece_Script>();

                    if (col1.myColor == myColor)
                    {
                        //I cannot cut my own
                        return;
                    }
                    else if (col1.myColor != myColor)//If its enemy's piece
                    {
                        //If its allowed to kill others
                        if (canCutOthers)
                        {
                            if (col1.myAbsolutePos == myAbsolutePos)
                            {
                                dontEndNow = true;

                                myOwner.hasCuttedSomeOne = true;

                                //Cut him
                                col1.photonView.RPC("CutMe", col1.photonView.owner);
                                Debug.Log("Attacked some piece.");
                            }
                        }
                    }
                }
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (photonView.isMine)
        {
            if (col.collider.GetComponent<piece_Script>() != null)
            {
                //We aren't colliding with one, so we can go to normal cycle
                dontEndNow = false;
            }
        }
    }

    [PunRPC]
    public void CutMe()
    {
        // The victim's owner resolves the cut using this piece's object name.
        myOwner.CutPiece(gameObject.name);
    }


    /// <summary>
    /// Sends the piece home and marks it closed by setting myWorldPos to -1.
    /// </summary>
    public void ResetPosition()
    {
        transform.position = initPos;

        ClearMidPts();

        myWorldPos = -1;
    }

    /// <summary>
    /// Copies the path and restarts at its first point; the list is sized to the input, so its
    /// Capacity equals its Count.
    /// </summary>
    public void InitializeMidPoints(List<Transform> points)
    {
        midPts = new List<Transform>(points.Count);
        Debug.Log("Initialized local mid points on piece with length = " + midPts.Capacity);

        for (int i = 0; i < points.Count; i++)
        {
            midPts.Add(points[i]);
        }

        currentMidPoint = 0;
    }

    void ClearMidPts()
    {
        midPts = new List<Transform>();
    }
}
