/*
 * Drives four kinds of room enemies from one component, choosing the behavior each frame by the
 * object's tag: Keese drift and pulse their speed, Stalfos and Goriya walk grid-aligned in four
 * directions, Gel hop one unit at a time, and Bladetraps charge along a row or column and slide
 * back. Walking enemies and Gel read four child objects named Collider_Left/Right/Up/Down, whose
 * CollideDetect flags tell which sides are blocked. The fields nextChangeDir and nextChangeSpeed
 * are shared timers whose meaning depends on the tag. Coroutines clear the move flag to freeze an
 * enemy, and Update does nothing until it is set again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    //Keese and Stalfos both
    public GameObject target;
    /// <summary>
    /// Set per tag: Keese change it in 0.5 steps, Stalfos and Goriya use 2, Gel 5, and a Bladetrap
    /// 7 while charging and 3 while returning.
    /// </summary>
    public float speed;
    /// <summary>
    /// Unit direction for a Keese; Update multiplies it by speed every frame to get the rigidbody
    /// velocity.
    /// </summary>
    public Vector3 keeseVel;
    /// <summary>
    /// Time.time after which the next direction change is due; a Stalfos collision can pull it
    /// earlier.
    /// </summary>
    public float nextChangeDir;
    /// <summary>
    /// Reused as a timer by three tags: the Keese speed step, the Goriya attack and the Gel hop.
    /// </summary>
    public float nextChangeSpeed;
    /// <summary>
    /// Half-width and half-height of the room in localPosition units; Keese, Stalfos and Gel treat
    /// positions beyond these as outside the room.
    /// </summary>
    public float roomRangeX = 5.5f;
    public float roomRangeY = 3f;

    public bool move = true;

    //the direction for stalfos and goriya
    public Vector3 stalfosVel;
    /// <summary>
    /// Holds a faceDirection value (0 Down, 1 Up, 2 Left, 3 Right) and is sent to the animator and
    /// to GoriyaAttack.
    /// </summary>
    public int stalfoDir;
    public bool colliding;
    /// <summary>
    /// Rebuilt by updateWalkableDir to hold each currently unblocked faceDirection.
    /// </summary>
    public List<int> walkableDir;
    /// <summary>
    /// Set while a blocked-ahead direction change is already scheduled, so more collisions do not
    /// keep moving nextChangeDir; stalfosMovement clears it.
    /// </summary>
    public bool reserveChange;

    private Rigidbody rb;
    private Animator anim;
    private SpriteRenderer sp;

    //keese
    public float maxSpeed = 4;
    public bool accelerating = true;

    //gel
    public int gelDir;
    /// <summary>
    /// World point the Gel is sliding toward; a new one is picked only by setGelEndPosition.
    /// </summary>
    public Vector3 gelEndPosition;

    //bladetrap
    public float chasingDistance = 4;
    /// <summary>
    /// Current goal of the Bladetrap: first the far point of a charge, then originalPosition.
    /// </summary>
    public Vector3 bladeTrapEndPosition;
    public Vector3 originalPosition;
    /// <summary>
    /// True from the start of a charge until the trap is back at originalPosition, which blocks a
    /// second charge.
    /// </summary>
    public bool bladeTrapMove;
    /// <summary>
    /// Axis locks for the current charge: verticalMove bars a horizontal trigger and horizontalMove
    /// bars a vertical one until the trap is home.
    /// </summary>
    public bool verticalMove;
    public bool horizontalMove;
    
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();

        //keese
        if (gameObject.tag == "Keese")
        {
            accelerating = true;
            // The integer overload excludes the upper bound, so a Keese starts at speed 0 or 1.
            speed = Random.Range(0, 2);
        }

        //stalfo
        if (gameObject.tag == "Stalfos" || gameObject.tag == "Goriya")
        {
            speed =2;
            //Initialize
            stalfoDir = Random.Range(0, 4);
            // The random stalfoDir above only serves as the previous direction here;
            // stalfosMovement then draws the real heading from the unblocked directions.
            stalfosMovement();
        }

        //gel
        if(gameObject.tag == "Gel")
        {
            // Starting with the end point at the current spot keeps the Gel still until its first
            // hop is chosen.
            gelEndPosition = transform.position;
            speed = 5;
        }

        //bladetrap
        if (gameObject.tag == "Bladetrap")
        {
            // Saved once so every charge returns to the same spot.
            originalPosition = transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared by the attacking and stopMoving coroutines, which also freeze the rigidbody for
        // their duration.
        if (move)
        {
            if (gameObject.tag == "Keese")
            {
                rb.velocity = keeseVel * speed;
                if (Time.time >= nextChangeSpeed)
                {
                    changeKeeseSpeed();
                    // Advancing the old deadline instead of resetting from Time.time keeps a
                    // steady 0.4 s rhythm; after a long frame several missed steps are caught up
                    // one per frame.
                    nextChangeSpeed += .4f;
                }
                if (Time.time >= nextChangeDir)
                {
                    changeKeeseDir();
                    nextChangeDir += 4f;
                }

                //ai for not leaving the screen
                if (transform.localPosition.x >= roomRangeX || transform.localPosition.x <= -roomRangeX
                    || transform.localPosition.y >= roomRangeY || transform.localPosition.y <= -roomRangeY)
                {
                    // Outside the room box the Keese is aimed back at the local origin, which acts
                    // as the room's centre; e.g. at (6, 1) it gets (-6, -1) normalized.
                    keeseVel = new Vector3(-transform.localPosition.x, -transform.localPosition.y, 0);
                    keeseVel.Normalize();
                }

                // Speed runs from maxSpeed down to -1 before rising again, so for several steps it
                // is at or below zero; during those the Keese is frozen in place and its animation
                // stops.
                if(speed <=0)
                {
                    rb.constraints = RigidbodyConstraints.FreezeAll;
                    anim.enabled = false;
                }
                else
                {
                    // Unfreezing keeps Z and rotation locked so the Keese stays on the play plane.
                    rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                    anim.enabled = true;
                }

            }

            if (gameObject.tag == "Stalfos" || gameObject.tag == "Goriya")
            {
                if (gameObject.tag == "Goriya")
                {
                    // The Goriya sprite follows the chosen direction every frame.
                    anim.SetInteger("faceDirection", stalfoDir);
                    if (Time.time >= nextChangeSpeed)
                    {
                        // The next attack comes 6 to 10 s after the previous deadline.
                        nextChangeSpeed += Random.Range(6f, 10f);
                        // The attack pauses movement for 1 s.
                        StartCoroutine(attacking(1));
                    }
                }
                
                //check if in wall, if yea get out
                intoWall();

                //if no new stimuli then change direction every n sec
                if (Time.time >= nextChangeDir)
                {
                    // Unlike the Keese timers, this one restarts from now, with a random wait of
                    // 0.5 to 4 s.
                    nextChangeDir = Time.time + Random.Range(.5f, 4f);
                    stalfosMovement();
                }
                //when can move
                rb.velocity = stalfosVel * speed;
            }

            if(gameObject.tag =="Gel")
            {
                if(Time.time >= nextChangeSpeed)
                {
                    setGelEndPosition();
                    // One hop is chosen every 1 to 2 s; at speed 5 a one-unit hop takes 0.2 s, so
                    // the Gel rests for the rest of the interval.
                    nextChangeSpeed +=Random.Range(1f,2f);
                }
                gelMovement();
            }

            if(gameObject.tag == "Bladetrap")
            {
                if(target == null)
                {
                    // The target is fetched lazily on the first update.
                    target = GameManager.gm.Link;
                }
                
                // Being within half a unit on x means the target shares the trap's column, so the
                // trap charges vertically; the flags stop it from firing again mid-charge or
                // switching axis.
                if(Mathf.Abs(target.transform.position.x - transform.position.x) <= .5f && !horizontalMove && !bladeTrapMove)   
                {
                    setBladeTrapEndPositionX();
                    bladeTrapMove = true;
                    verticalMove = true;
                    speed = 7;
                }
                // Being within half a unit on y means the target shares the trap's row, so the
                // trap charges horizontally.
                if(Mathf.Abs(target.transform.position.y - transform.position.y)<= .5f && !verticalMove && !bladeTrapMove)
                {
                    setBladeTrapEndPositionY();
                    bladeTrapMove = true;
                    horizontalMove = true;
                    speed = 7;
                }
                // MoveTowards lands exactly on its goal, so this comparison succeeds on arrival;
                // the goal then becomes the home point and the slower return begins.
                if(transform.position == bladeTrapEndPosition)
                {
                    bladeTrapReturn();
                    bladeTrapMove = true;
                    speed = 3;

                }
                if(bladeTrapMove)
                {
                    bladeTrapMovement();
                }
                // Checked last so that arriving home clears every flag in the same frame, making
                // the trap ready for the next charge.
                if(transform.position == originalPosition)
                {
                    bladeTrapMove = false;
                    verticalMove = false;
                    horizontalMove = false;
                }
            }
        }
        
    }

    private void changeKeeseDir()
    {
        keeseVel = Vector3.zero;
        // Each axis is an integer from -180 to 179, and only the resulting direction matters after
        // normalizing; both being 0 leaves a zero vector, so the Keese stays still until the next
        // change.
        keeseVel = new Vector3(Random.Range(-180, 180), Random.Range(-180, 180), 0);
        keeseVel.Normalize();
        rb.velocity = keeseVel * speed;
    }

    private void changeKeeseSpeed()
    {
        if (accelerating)
        {
            // With 0.5 steps from a start of 0 or 1, speed only takes values that are multiples of
            // 0.5, so the exact comparison with -1 below can match.
            speed += .5f;
        }
        else
        {
            speed -= .5f;
        }

        // Starting from 0 the Keese climbs 0, 0.5 … 4 over eight 0.4 s steps (3.2 s), then
        // descends to -1 and turns around.
        if(speed == -1)
        {
            accelerating = true;
            rb.velocity = Vector3.zero;
        }
        if (speed >= maxSpeed)
        {
            accelerating = false;
        }
        rb.velocity = keeseVel * speed;
        // Animation plays at normal rate below speed 2 and twice as fast from 2 upward.
        if (speed < 2)
        {
            anim.speed = 1;
        }
        else if(speed <0)
        {
            anim.speed = 0;
        }
        else
        {
            anim.speed = 2;
        }
    }

    private void stalfosMovement()
    {
        // Reads the collider flags into walkableDir first, so the loop below draws only from open
        // directions.
        updateWalkableDir();
        Debug.Log(walkableDir.ToString());

        int prevDir = stalfoDir;
        bool canWalk = false;
        List<int> walkableDirCopy = new List<int>();
        for(int i = 0; i < 4; i++)
        {
            walkableDirCopy.Add(i);
        }

        //check collision
        GameObject leftCollider = transform.Find("Collider_Left").gameObject;
        bool leftCollide = leftCollider.GetComponent<CollideDetect>().leftCollide;

        GameObject rightCollider = transform.Find("Collider_Right").gameObject;
        bool rightCollide = rightCollider.GetComponent<CollideDetect>().rightCollide;

        GameObject upCollider = transform.Find("Collider_Up").gameObject;
        bool upCollide = upCollider.GetComponent<CollideDetect>().upCollide;

        GameObject downCollider = transform.Find("Collider_Down").gameObject;
        bool downCollide = downCollider.GetComponent<CollideDetect>().downCollide;

        //find a walkable direction
        while (canWalk == false && walkableDir.Count != 0)
        {
            //make sure can walk
            int index = Random.Range(0, walkableDir.Count);
            stalfoDir = walkableDir[index];

            
            if(stalfoDir == (int)faceDirection.Down && downCollide==false)
            {
                
                //go dow
                canWalk = true;
                stalfosVel = Vector3.down;

                //grid correction
                if(prevDir == (int) faceDirection.Left || prevDir == (int) faceDirection.Right)
                {
                    gridMoveCorrection(true);
                }
            }
            else if(stalfoDir == (int)faceDirection.Up && upCollide == false)
            {
                //go up
                canWalk = true;
                stalfosVel = Vector3.up;

                //grid correction
                if (prevDir == (int)faceDirection.Left || prevDir == (int)faceDirection.Right)
                {
                    gridMoveCorrection(true);
                }
            }
            else if(stalfoDir == (int)faceDirection.Left && leftCollide == false)
            {
                //go left
                canWalk = true;
                stalfosVel = Vector3.left;

                //grid correction
                if (prevDir == (int)faceDirection.Up || prevDir == (int)faceDirection.Down)
                {
                    gridMoveCorrection(false);
                }
            }
            else if(stalfoDir == (int)faceDirection.Right && rightCollide == false)
            {
                //go right
                canWalk = true;
                stalfosVel = Vector3.right;

                //grid correction
                if (prevDir == (int)faceDirection.Up || prevDir == (int)faceDirection.Down)
                {
                    gridMoveCorrection(false);
                }
            }
        }
        // A finished pick ends any direction change that hitBlockChangeDir had scheduled.
        reserveChange = false;
    }

    private void hitBlockChangeDir()
    {
        bool isColliding = false;
        // A change is already pending, so the earlier deadline is kept.
        if(reserveChange == true)
        {
            return;
        }
        if (stalfoDir == (int)faceDirection.Down)
        {
            GameObject downCollider = transform.Find("Collider_Down").gameObject;
            isColliding = downCollider.GetComponent<CollideDetect>().downCollide;
        }
        else if (stalfoDir == (int)faceDirection.Up)
        {
            GameObject upCollider = transform.Find("Collider_Up").gameObject;
            isColliding = upCollider.GetComponent<CollideDetect>().upCollide;
        }
        else if (stalfoDir == (int)faceDirection.Left)
        {
            GameObject leftCollider = transform.Find("Collider_Left").gameObject;
            isColliding = leftCollider.GetComponent<CollideDetect>().leftCollide;
        }
        else if (stalfoDir == (int)faceDirection.Right)
        {
            GameObject rightCollider = transform.Find("Collider_Right").gameObject;
            isColliding = rightCollider.GetComponent<CollideDetect>().rightCollide;
        }

        // Reached when the newly chosen direction is also blocked.
        if (isColliding)
        {
            //if drectionchange not already scheduled, then change in the next nextChangeDir
            nextChangeDir = Time.time + 1 / speed;
            reserveChange = true;
        }
        
    }

    private void updateWalkableDir()
    {
        //check collider
        GameObject leftCollider = transform.Find("Collider_Left").gameObject;
        bool leftCollide = leftCollider.GetComponent<CollideDetect>().leftCollide;

        GameObject rightCollider = transform.Find("Collider_Right").gameObject;
        bool rightCollide = rightCollider.GetComponent<CollideDetect>().rightCollide;

        GameObject upCollider = transform.Find("Collider_Up").gameObject;
        bool upCollide = upCollider.GetComponent<CollideDetect>().upCollide;

        GameObject downCollider = transform.Find("Collider_Down").gameObject;
        bool downCollide = downCollider.GetComponent<CollideDetect>().downCollide;


        // Each side is handled the same way: blocked sides are taken out, and open sides are
        // removed then added so they appear only once, at the end of the list.
        if (leftCollide)
        {
            //left blocked, remove left item from list
            walkableDir.Remove((int)faceDirection.Left);
        }
        else
        {
            walkableDir.Remove((int)faceDirection.Left);
            walkableDir.Add((int)faceDirection.Left);
        }
        if (rightCollide)
        {
            //right blocked, remove right item from list
            walkableDir.Remove((int)faceDirection.Right);
        }
        else
        {
            walkableDir.Remove((int)faceDirection.Right);
            walkableDir.Add((int)faceDirection.Right);
        }
        if (upCollide)
        {
            //up blocked, remove up item from list
            walkableDir.Remove((int)faceDirection.Up);
        }
        else
        {
            walkableDir.Remove((int)faceDirection.Up);
            walkableDir.Add((int)faceDirection.Up);
        }
        if (downCollide)
        {
            //down blocked, remove down item from list
            walkableDir.Remove((int)faceDirection.Down);
        }
        else
        {
            walkableDir.Remove((int)faceDirection.Down);
            walkableDir.Add((int)faceDirection.Down);
        }
    }

    private void intoWall()
    {
        // Refreshes walkableDir before any of the wall checks below draw from it.
        updateWalkableDir();
        int prevDir = stalfoDir;
        int counter = 0;
        
        //left or right wall
        //make sure can walk
        if ((transform.localPosition.x <= -roomRangeX && stalfoDir == (int)faceDirection.Left) || (transform.localPosition.x >= roomRangeX && stalfoDir == (int)faceDirection.Right))
        {
            // Draws until it finds Down or Up, giving up after the first draw plus five more; any
            // result other than Down sets an upward velocity.
            int index = Random.Range(0, walkableDir.Count);
            while (walkableDir[index] != (int)faceDirection.Down && walkableDir[index] != (int)faceDirection.Up)
            {
                index = Random.Range(0, walkableDir.Count);
                counter++;
                if (counter > 4)
                {
                    break;
                }
            }
            stalfoDir = walkableDir[index];
            if (stalfoDir == (int)faceDirection.Down)
            {
                stalfosVel = Vector3.down;
            }
            else
            {
                stalfosVel = Vector3.up;
            }

            //correction
            gridMoveCorrection(true);
        }

        counter = 0;
        //top or bottom wall
        //make sure can walk
        if ((transform.localPosition.y <= -roomRangeY && stalfoDir == (int)faceDirection.Down) || (transform.localPosition.y >= roomRangeY && stalfoDir == (int)faceDirection.Up))
        {
            int index = Random.Range(0, walkableDir.Count);
            while (walkableDir[index] != (int)faceDirection.Left && walkableDir[index] != (int)faceDirection.Right)
            {
                index = Random.Range(0, walkableDir.Count);
                counter++;
                if (counter > 4)
                {
                    break;
                }
            }
            stalfoDir = walkableDir[index];
            if (stalfoDir == (int)faceDirection.Left)
            {
                stalfosVel = Vector3.left;
            }
            else
            {
                stalfosVel = Vector3.right;
            }

            //correction
            gridMoveCorrection(false);

        }

        counter = 0;
        //bottom left corner if stalfo went in
        if (transform.localPosition.y <= -roomRangeY)
        {
            if (transform.localPosition.x <= -roomRangeX)
            {
                int index = Random.Range(0, walkableDir.Count);
                
                // In the bottom-left corner only Right or Up leads back into the room.
                while (walkableDir[index] != (int)faceDirection.Right && walkableDir[index] != (int)faceDirection.Up)
                {
                    index = Random.Range(0, walkableDir.Count);
                    counter++;
                    if (counter > 4)
                    {
                        break;
                    }
                }
                stalfoDir = walkableDir[index];
                if (stalfoDir == (int)faceDirection.Up)
                {
                    stalfosVel = Vector3.up;
                    if (prevDir == (int)faceDirection.Left)
                    {
                        gridMoveCorrection(true);
                    }
                }
                else
                {
                    stalfosVel = Vector3.right;
                    if (prevDir == (int)faceDirection.Down)
                    {
                        gridMoveCorrection(false);
                    }
                }
            }
        }

        counter = 0;
        //bottom right corner if stalfo went in
        if (transform.localPosition.y <= -roomRangeY)
        {
            if (transform.localPosition.x >= roomRangeX)
            {
                int index = Random.Range(0, walkableDir.Count);

                // In the bottom-right corner only Left or Up leads back into the room.
                while (walkableDir[index] != (int)faceDirection.Left && walkableDir[index] != (int)faceDirection.Up)
                {
                    index = Random.Range(0, walkableDir.Count);
                    counter++;
                    if (counter > 4)
                    {
                        break;
                    }
                }
                stalfoDir = walkableDir[index];
                if (stalfoDir == (int)faceDirection.Up)
                {
                    stalfosVel = Vector3.up;
                    if (prevDir == (int)faceDirection.Right)
                    {
                        gridMoveCorrection(true);
                    }
                }
                else
                {
                    stalfosVel = Vector3.left;
                    if (prevDir == (int)faceDirection.Down)
                    {
                        gridMoveCorrection(false);
                    }
                }
            }
        }

        counter = 0;
        //up right corner if stalfo went in
        if (transform.localPosition.y >= roomRangeY)
        {
            if (transform.localPosition.x >= roomRangeX)
            {
                //make surewalkable
                int index = Random.Range(0, walkableDir.Count);
                // In the top-right corner only Left or Down leads back into the room.
                while(walkableDir[index] != (int)faceDirection.Left && walkableDir[index] != (int)faceDirection.Down)
                {
                    index = Random.Range(0, walkableDir.Count);
                    counter++;
                    if (counter > 4)
                    {
                        break;
                    }
                }
                stalfoDir = walkableDir[index];
                if (stalfoDir == (int)faceDirection.Down)
                {
                    stalfosVel = Vector3.down;
                    if (prevDir == (int)faceDirection.Right)
                    {
                        gridMoveCorrection(true);
                    }
                }
                else
                {
                    stalfosVel = Vector3.left;
                    if (prevDir == (int)faceDirection.Up)
                    {
                        gridMoveCorrection(false);
                    }
                }
            }
        }

        counter = 0;
        //up left corner if stalfo went in
        if (transform.localPosition.y >= roomRangeY)
        {
            if (transform.localPosition.x <= -roomRangeX)
            {
                int index = Random.Range(0, walkableDir.Count);

                // In the top-left corner only Right or Down leads back into the room.
                while (walkableDir[index] != (int)faceDirection.Right && walkableDir[index] != (int)faceDirection.Down)
                {
                    index = Random.Range(0, walkableDir.Count);
                    counter++;
                    if (counter > 4)
                    {
                        break;
                    }
                }

                stalfoDir = walkableDir[index];
                if (stalfoDir == (int)faceDirection.Down)
                {
                    stalfosVel = Vector3.down;
                    if (prevDir == (int)faceDirection.Left)
                    {
                        gridMoveCorrection(true);
                    }
                }
                else
                {
                    stalfosVel = Vector3.right;
                    if (prevDir == (int)faceDirection.Up)
                    {
                        gridMoveCorrection(false);
                    }
                }
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        GameObject otherObject = other.gameObject;
        // Only Stalfos react to Block collisions here; a Goriya keeps its heading.
        if (otherObject.tag == "Block" && gameObject.tag == "Stalfos")
        {
            if (stalfoDir == (int)faceDirection.Down || stalfoDir == (int)faceDirection.Up)
            {
                //if was going down or up, try left or right next
                stalfoDir = Random.Range(2, 4);
                if (stalfoDir == (int)faceDirection.Left)
                {
                    stalfosVel = Vector3.left;
                }
                else
                {
                    stalfosVel = Vector3.right;
                }
                //correction
                gridMoveCorrection(false);
            }
            else if (stalfoDir == (int)faceDirection.Left || stalfoDir == (int)faceDirection.Right)
            {
                //if was going left or right try down or up next
                stalfoDir = Random.Range(0, 2);
                if (stalfoDir == (int)faceDirection.Down)
                {
                    stalfosVel = Vector3.down;
                }
                else
                {
                    stalfosVel = Vector3.up;
                }
                //correction
                gridMoveCorrection(true);
            }
            //if next move = blocked, keep changing.
            hitBlockChangeDir();
        }

        
    }

    IEnumerator attacking(float time)
    {
        // Clearing move skips Update's velocity writes, and FreezeAll holds the body still while
        // the attack plays.
        move = false;
        GetComponent<GoriyaAttack>().attack(stalfoDir);
        
        rb.constraints = RigidbodyConstraints.FreezeAll;
        yield return new WaitForSeconds(time);
        move = true;
        // Restores the same constraints Update uses for a moving enemy.
        rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

    }

    IEnumerator stopMoving(float time)
    {
        move = false;
        rb.constraints = RigidbodyConstraints.FreezeAll;
        yield return new WaitForSeconds(time);
        rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        move = true;
    }

    //Utility function that stops the monster
    public void stopMove(float time)
    {
        StartCoroutine(stopMoving(time));
    }

    //---------------------------------------
    //Gel Behaviors
    
    private void gelMovement()
    {
        // Moves at most speed × deltaTime per frame and stops exactly on gelEndPosition.
        float step = speed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, gelEndPosition, step);
    }

    private void setGelEndPosition()
    {
        // The ten numbers weight the choices: 0–4 keep the direction (50 %), 5–6 turn one way (20
        // %), 7–8 turn the other way (20 %), 9 reverses (10 %).
        List<int> probList = new List<int>();
        for(int i = 0; i < 10; i++)
        {
            probList.Add(i);
        }

        bool exitCondition = false;

        //check collision
        GameObject leftCollider = transform.Find("Collider_Left").gameObject;
        bool leftCollide = leftCollider.GetComponent<CollideDetect>().leftCollide;

        GameObject rightCollider = transform.Find("Collider_Right").gameObject;
        bool rightCollide = rightCollider.GetComponent<CollideDetect>().rightCollide;

        GameObject upCollider = transform.Find("Collider_Up").gameObject;
        bool upCollide = upCollider.GetComponent<CollideDetect>().upCollide;

        GameObject downCollider = transform.Find("Collider_Down").gameObject;
        bool downCollide = downCollider.GetComponent<CollideDetect>().downCollide;

        // Ends when a legal hop is found; if every choice is blocked the list empties and the Gel
        // keeps its old end point, so it stays put.
        while (exitCondition == false && probList.Count > 0)
        {
            int prob = Random.Range(0, probList.Count);
            // Reset from gelDir on every pass, so each choice is measured from the current heading
            // and not from a rejected one.
            int prevDir = gelDir;
            
            
            if(probList[prob] == 5 || probList[prob] == 6 )
            {
                //gelendpositionpoint turns away from prevdir
                if(prevDir == (int)faceDirection.Down)
                {
                    prevDir = (int)faceDirection.Left;
                }
                else if(prevDir == (int)faceDirection.Up)
                {
                    prevDir = (int)faceDirection.Right;
                }
                else if (prevDir == (int)faceDirection.Left)
                {
                    prevDir = (int)faceDirection.Up;
                }
                else
                {
                    prevDir = (int)faceDirection.Down;
                }
                //remove all the 5 and 6 elements from probList
                for (int i = 0; i < probList.Count; )
                {
                    if (probList[i] == 5 || probList[i] == 6)
                    {
                        probList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }

            }
            else if (probList[prob] == 7 || probList[prob] == 8)
            {
                //gelendpositionpoint turns the other way from prevdir
                if (prevDir == (int)faceDirection.Down)
                {
                    prevDir = (int)faceDirection.Right;
                }
                else if (prevDir == (int)faceDirection.Up)
                {
                    prevDir = (int)faceDirection.Left;
                }
                else if (prevDir == (int)faceDirection.Left)
                {
                    prevDir = (int)faceDirection.Down;
                }
                else
                {
                    prevDir = (int)faceDirection.Up;
                }
                //remove all the 7 and 8 elements from probList
                for (int i = 0; i < probList.Count;)
                {
                    if (probList[i] == 7 || probList[i] == 8)
                    {
                        probList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            else if (probList[prob] == 9 )
            {
                //gelendpositionpoint goes in the opposite dir of prevdir
                if (prevDir == (int)faceDirection.Down)
                {
                    prevDir = (int)faceDirection.Up;
                }
                else if (prevDir == (int)faceDirection.Up)
                {
                    prevDir = (int)faceDirection.Down;
                }
                else if (prevDir == (int)faceDirection.Left)
                {
                    prevDir = (int)faceDirection.Right;
                }
                else
                {
                    prevDir = (int)faceDirection.Left;
                }
                //remove all the 9 elements from probList
                for (int i = 0; i < probList.Count;)
                {
                    if (probList[i] == 9)
                    {
                        probList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            else if (probList[prob] >= 0 && probList[prob] <= 4) //keep  going same dir
            {
                //remove all the 0 4 elements from probList
                for (int i = 0; i < probList.Count;)
                {
                    if (probList[i] >= 0 && probList[i] <= 4)
                    {
                        probList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            if (prevDir == (int)faceDirection.Down)
            {
                //down
                //check if can go down
                if (transform.localPosition.y - 1 >= -roomRangeY && downCollide == false) //moving down wont leave boundary
                {
                    gelEndPosition = new Vector3(transform.position.x, transform.position.y - 1, 0);
                    gelDir = prevDir;
                    exitCondition = true;
                }
            }

            if(prevDir == (int)faceDirection.Up)
            {
                //up
                if (transform.localPosition.y + 1 <= roomRangeY && upCollide == false)//moving up wont leave boundary
                {
                    gelEndPosition = new Vector3(transform.position.x, transform.position.y + 1, 0);
                    gelDir = prevDir;
                    exitCondition = true;
                }
            }
            
            if(prevDir == (int)faceDirection.Left)
            {
                //left
                if (transform.localPosition.x - 1 >= -roomRangeX && leftCollide == false)
                {
                    gelEndPosition = new Vector3(transform.position.x - 1, transform.position.y, 0);
                    gelDir = prevDir;
                    exitCondition = true;
                }
            }
            
            if(prevDir == (int)faceDirection.Right)
            {
                //right
                if (transform.localPosition.x + 1 <= roomRangeX && rightCollide == false)
                {
                    gelEndPosition = new Vector3(transform.position.x + 1, transform.position.y, 0);
                    gelDir = prevDir;
                    exitCondition = true;
                }
            }
            

        }

    }

    private void setBladeTrapEndPositionX()
    {
        // The charge runs 2.3 units toward the room centre: a trap below the middle goes up,
        // otherwise down.
        if(transform.localPosition.y < 0)
        {
            bladeTrapEndPosition = new Vector3(transform.position.x, transform.position.y + 2.3f, 0);
        }
        else
        {
            bladeTrapEndPosition = new Vector3(transform.position.x, transform.position.y - 2.3f, 0);
        }
    }

    private void setBladeTrapEndPositionY()
    {
        // A horizontal charge covers 4.8 units toward the centre, rightward for a trap on the left
        // half.
        if(transform.localPosition.x < 0)
        {
            bladeTrapEndPosition = new Vector3(transform.position.x + 4.8f, transform.position.y, 0);
        }
        else
        {
            bladeTrapEndPosition = new Vector3(transform.position.x - 4.8f, transform.position.y, 0);
        }

    }

    private void bladeTrapMovement()
    {
        // Speed is 7 on the way out and 3 on the way back, so the trap strikes fast and retreats
        // slowly.
        float step = speed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, bladeTrapEndPosition, step);
    }

    private void bladeTrapReturn()
    {
        // The next MoveTowards steps then head home.
        bladeTrapEndPosition = originalPosition;
    }

    //correct for when stalfo is off by some amount
    private void gridMoveCorrection(bool correctHor)
    {
        // true rounds x, for a walker now going vertically; false rounds y, for one now going
        // horizontally.
        if (correctHor)
        {
            float x = Mathf.Round(transform.position.x);
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
        else
        {
            float y = Mathf.Round(transform.position.y);
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }
    }

    /// <summary>
    /// Returns a faceDirection value. For a Keese it is taken from whichever velocity axis
    /// dominates, with a tie going to the x axis. Any other tag gets 0 (Down).
    /// </summary>
    public int getDir()
    {
        if (gameObject.tag == "Keese")
        {
            float h = keeseVel.x;
            float v = keeseVel.y;
            if (Mathf.Abs(h) >= Mathf.Abs(v))
            {
                if (h < 0)
                {
                    return (int)faceDirection.Left;
                }
                else
                {
                    return (int)faceDirection.Right;
                }
            }
            else
            {
                if (v < 0)
                {
                    return (int)faceDirection.Down;
                }
                else
                {
                    return (int)faceDirection.Up;
                }
            }
        }
        else if (gameObject.tag == "Stalfos" || gameObject.tag == "Goriya")
        {
            // Stalfos and Goriya report the heading last chosen by the movement code, Gel the
            // direction of its last hop.
            return stalfoDir;
        }
        else if (gameObject.tag == "Gel")
        {
            return gelDir;
        }
        else
        {
            return (int)faceDirection.Down;
        }
    }

    /// <summary>
    /// The order matters: Random.Range(0, 4), (0, 2) and (2, 4) rely on Down and Up being 0 and 1
    /// and Left and Right being 2 and 3, and the animator receives these integers.
    /// </summary>
    public enum faceDirection
    {
        Down,
        Up,
        Left,
        Right
    }

    private void updateFaceDir(float hor, float ver)
    {
        // Horizontal input wins over vertical; with both at zero stalfoDir is left unchanged and
        // no snap happens.
        faceDirection prevDir = (faceDirection)stalfoDir;
        if (hor > 0)
        {
            stalfoDir = (int)faceDirection.Right;
        }
        else if (hor < 0)
        {
            stalfoDir = (int)faceDirection.Left;
        }
        else if (ver > 0)
        {
            stalfoDir = (int)faceDirection.Up;
        }
        else if (ver < 0)
        {
            stalfoDir = (int)faceDirection.Down;
        }
        

        // Snaps to the grid only when the new direction is on the other axis from the old one.
        if( (prevDir == faceDirection.Down || prevDir == faceDirection.Up) && (stalfoDir == (int)faceDirection.Left || stalfoDir == (int)faceDirection.Right))
        {
            gridMoveCorrection(false);
        }
        else if((prevDir == faceDirection.Left || prevDir == faceDirection.Right) && (stalfoDir == (int)faceDirection.Down || stalfoDir == (int)faceDirection.Up))
        {
            gridMoveCorrection(true);
        }
        
        anim.SetInteger("faceDirection", stalfoDir);
    }
}
