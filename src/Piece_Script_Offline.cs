using System.Collections.Generic;
using UnityEngine;

public class Piece_Script_Offline : MonoBehaviour
{
    //This is the terms
    //World position is the position
    //related to the 52 blocks of the game
    //like and return index of it in the game
    public sbyte myWorldPos;

    //Initial point
    public Vector3 initPos;

    //box position terms
    public enum typeOfStatus
    {
        closed,
        opened,
        cleared
    }

    //Initial status of the box
    //the box meant to be closed not open
    //to enter this while state we should roll on die at least
    public typeOfStatus myStatus;

    //To check for collision of other players
    public Player_Offline myOwner;

    //To track the owner name
    public string ownerName;

    //Move point is the point that this game is focusing on like the
    //target now while last staying point is the point that this
    //the piece is staying on currently like it is floating not standing on it
    //Last staying point will be the target point when we reach these ctions
    private List<Transform> midPts;
    /// <summary>
    /// This is an index into midPts, moved forward as each mid point is reached.
    /// </summary>
    private int currentMidPoint;
    public Transform lastStayingPt, targetPt;
    public Vector3 targetPosition;

    //Relative absolute position
    public int absolutePosition;
    /// <summary>
    /// This is added to myWorldPos to get absolutePosition on the shared 52-square loop.
    /// </summary>
    public int worldAbsoluteOffset;

    //The speed of the transition
    public float pieceTransitionSpeed = 10;

    //Help for timing in moving the positions in collisions
    private bool dontEndNow;

    //Flag for cutting other players
    public bool canCutOthers;

    //Animator to play animations for this piece
    public Animator myAnime;

    //Check if the player can move
    public bool moveNow;

    public bool chances;

    //Audio
    private AudioSource jumpAudio;
    private bool canPlayAudio = true;

    private void Start()
    {
        myAnime = this.GetComponent<Animator>();
        initPos = this.transform.position;
        midPts = new List<Transform>(0);
        jumpAudio = GetComponent<AudioSource>();

        Debug.Log("Sound Status : " + Main_Menu_Manager.isSoundOn);

        if (Main_Menu_Manager.isSoundOn)
        {
            jumpAudio.mute = false;
        }
        else
        {
            jumpAudio.mute = true;
        }
    }

    void Update()
    {
        // -1 means closed, 0 to 55 opened, and 56 or more cleared; any other negative value leaves
        // the status unchanged.
        if (myWorldPos == -1) myStatus = typeOfStatus.closed;
        else if (myWorldPos >= 0 && myWorldPos <= 55)
        {
            myStatus = typeOfStatus.opened;
            Debug.Log("loop");
        }
        else if (myWorldPos >= 56) myStatus = typeOfStatus.cleared;

        //Make sure that I am synced with my owner
        if (myOwner != null)
        {
            if (myOwner.currentStatus == Player_Offline.typeOfTurns.movingPiece)
            {
                //IMPORTANT NOTE : You need every piece to pass from
                //its mid point to its target point and not just going
                //straight to its target point, here is how I did so
                //first I check if the mid points includes any points
                //then try to go to the first point cause at least
                //every piece will pass by one point not zero ever so
                //it should always exist
                //If it does reach the mid point (X), then go to the
                //next point and so long as the points exist
                //if it does not exist means you are not going anywhere
                //so I put in the else statement so in case
                //that it does not exist, it will directly
                //go to the target point it self
                if (moveNow)
                {
                    //Start now
                    if (midPts.Capacity > 0)
                    {
                        // Capacity stands in for the point count only because midPts is always
                        // rebuilt with a capacity of points.Count or zero, so currentMidPoint
                        // stays a valid index.
                        Transform refL_currentMidPoint = midPts[currentMidPoint];

                        //Play the jumping animation
                        myAnime.SetBool("bouncing", true);

                        if (!jumpAudio.isPlaying && canPlayAudio)
                        {
                            jumpAudio.Play();
                            // The jump sound plays once per hop; the flag is set back when a mid
                            // point is reached or the move ends.
                            canPlayAudio = false;
                        }

                        //Focus on the mid point
                        if (refL_currentMidPoint.position != targetPosition)
                        {
                            //Go to the mid point first
                            transform.position = Vector3.Lerp(transform.position, refL_currentMidPoint.position, Time.deltaTime * pieceTransitionSpeed);

                            //Check for the point
                            if (Vector3.Distance(transform.position, refL_currentMidPoint.position) <= 0.4f)
                            {
                                //If we are close to the mid point then move to the next mid point
                                //and so on
                                canPlayAudio = true;

                                currentMidPoint++;

                                // Clamp to the last index so it is held once reached; from then on
                                // its position is compared with targetPosition to decide when to
                                // head for the target itself.
                                if (currentMidPoint >= (midPts.Capacity - 1))
                                {
                                    currentMidPoint = (midPts.Capacity - 1);
                                }
                            }

                            //Focus on the target
                        }
                        else
                        {
                            //Go to the target
                            transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * pieceTransitionSpeed);

                            if (!jumpAudio.isPlaying && canPlayAudio)
                            {
                                jumpAudio.Play();
                                canPlayAudio = false;
                            }
                        }
                    } else if (midPts.Capacity == 0)
                    {
                        //Go straight to the target
                        transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * pieceTransitionSpeed);
                    }

                    //Check target reached
                    if (Vector3.Distance(transform.position, targetPosition) <= 1 && !dontEndNow)
                    {
                        // Within 1 unit the move counts as done, unless a cut has set dontEndNow
                        // and the pieces are still touching.
                        myOwner.hasMovedPieces = true;
                        myAnime.SetBool("bouncing", false);
                        canPlayAudio = true;
                        moveNow = false;
                    }
                }
            }

            //Check my target transform if it does not match target point
            //then it means that we want to update absolute position
            if (lastStayingPt != targetPt)
            {
                // Runs only once per new target, not every frame.
                lastStayingPt = targetPt;

                //Work if the world position exist in th game
                if (myWorldPos >= 0 && myWorldPos < 52)
                {
                    //Otherwise im making 52 equal to 0 and after that it will be
                    //equal to 1 but in the next loop around here (1 - 51 in the next set)
                    //so I have to and after that check if it is 52 again, make it go to the first again,
                    //the loop thing
                    absolutePosition = myWorldPos + worldAbsoluteOffset;

                    // Wraps around the 52-square loop once, e.g. myWorldPos 45 with offset 13
                    // gives 58, then 6. A single subtraction keeps the result below 52 only while
                    // the offset is under 52.
                    if (absolutePosition >= 52)
                    {
                        absolutePosition = (myWorldPos + worldAbsoluteOffset) - 52;
                    }
                }
                else //Otherwise make it wrong
                {
                    // World positions 52 to 55 count as opened in the status check but get no
                    // absolute position here.
                    absolutePosition = -1;
                }
            }
        }

        // The mute is applied again every frame so a sound setting changed later takes effect.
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
    /// This reads myOwner without a null check, so it must be set before any collision happens.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        //Check for colliding pieces
        //if the owner is moving now
        if (myOwner.currentStatus == Player_Offline.typeOfTurns.movingPiece)
        {
            //Only if the collider is another piece
            if (col.collider.GetComponent<Piece_Script_Offline>() != null)
            {
                //Now if the piece that you touched in not yours
                //so if it is another piece and it is on the same
                //point at the moment the two pieces touched 
                //on one point then you could cut it
                //of course for the player 1 at all time
                //for other players false and for cpu true
                Piece_Script_Offline refL_colliderPiece = col.collider.GetComponent<Piece_Script_Offline>();

                // Ownership is compared by ownerName, so two owners sharing a name never cut each
                // other.
                if (refL_colliderPiece.ownerName != ownerName && canCutOthers == true)
                {
                    //Check if we are reaching the same point
                    if (targetPt.position == refL_colliderPiece.lastStayingPt.position)
                    {
                        //To not end the turn until this piece back to the
                        //inital point
                        dontEndNow = true;

                        //To tell the player that he has cut someone and he is getting
                        //a high score get him to play again
                        myOwner.hasCuttedSomeOne = true;

                        //Cut him and tell the system so the turn manger can
                        //tell the player he can roll again
                        refL_colliderPiece.CutMe();
                    }
                }
            }
        }
    }

    private void OnCollisionExit(Collision col)
    {
        // Leaving contact with any piece lets the move end again.
        if (col.collider.GetComponent<Piece_Script_Offline>() != null)
        {
            //This piece touched another piece and we should now
            //end the turn
            dontEndNow = false;
        }
    }

    /// <summary>
    /// Sends the piece back to where it stood at Start, marks it closed and drops its path.
    /// </summary>
    public void CutMe()
    {
        transform.position = initPos;

        //Reset my world position
        myWorldPos = -1;
        absolutePosition = -1;
        myStatus = typeOfStatus.closed;

        //Delete my mid points
        ClearMidPts();
    }

    //Method to fill in the mid point array
    public void InitializeMidPoints(List<Transform> points)
    {
        // The capacity is set to points.Count on purpose, since Update reads Capacity as the
        // number of mid points.
        midPts = new List<Transform>(points.Count);

        for (int refL_i = 0; refL_i < points.Count; refL_i++)
        {
            //Send again for system update
            midPts.Add(points[refL_i]);
        }

        //Reset the index
        currentMidPoint = 0;
    }

    //Method to empty the mid point array
    public void ClearMidPts()
    {
        // A new list has capacity zero, so the next move goes straight to targetPosition;
        // currentMidPoint is left as is until InitializeMidPoints resets it.
        midPts = new List<Transform>();
    }
}
