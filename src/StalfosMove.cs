/*
 * Walks this enemy around a grid in one-unit steps of localPosition. Each time a step ends it
 * either continues in currentMoveDir or turns to a random other direction. The chance of turning
 * grows with moveCount, and any trigger contact forces a turn. endPosition is the only target
 * stepTransition moves toward, so the Move*OneStep methods, which set it, decide the path.
 */
using UnityEngine;

public class StalfosMove : MonoBehaviour
{

    public bool move = true;
    public float speed = 2.0f;
    public GameObject target;
    public float chasingDistance = 4;

    public float nextChangeDir;
    public float nextChangeSpeed;
    public Vector3 stalfosVel;
    public float roomRangeX = 5.5f;
    public float roomRangeY = 3.0f;
    public float distance;
    public float horizontalDiff;
    public float verticalDiff;
    public int stalfoDir;
    public bool colliding;
    public bool turned;

    public bool moving;
    public Vector3 endPosition;

    private movedir currentMoveDir;
    public int moveCount;
    public Vector3 lastMoveVel;
    enum movedir
    {
        Down,
        Up,
        Left,
        Right
    }
    private Rigidbody rb;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes 3, so the first direction is Down, Up or Left, never
        // Right.
        currentMoveDir = (movedir)UnityEngine.Random.Range(0, 3);
        rb = this.GetComponent<Rigidbody>();
        anim = this.GetComponent<Animator>();
        // Starting with the target at the current position makes the first Update pick a step at
        // once.
        endPosition = this.transform.localPosition;
        colliding = false;
        turned = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            stepTransition();
            // MoveTowards returns the target exactly on arrival, so equality marks the end of a
            // step.
            if (endPosition == this.transform.localPosition)
            {
                // A fresh roll from 1 to 5 is made on every arrival. After 2 steps the turn chance
                // is 1/5, and after 6 or more steps a turn is certain.
                if (moveCount > UnityEngine.Random.Range(1, 6))
                {
                    changeDirtion(currentMoveDir);
                }
                else
                {
                    keepMoveForward(currentMoveDir);
                }
            }
        }
    }

    void stepTransition()
    {
        float step = speed * Time.deltaTime; // calculate distance to move
        this.gameObject.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, endPosition, step);
    }

    void OnTriggerEnter(Collider other)
    {
        // Any trigger turns it, even mid-step. The new target is one unit from the current
        // position, so positions can drift off whole units.
        changeDirtion(currentMoveDir);
    }

    void hitRoomRangeCheck()
    {
        if(this.transform.localPosition.x >= roomRangeX || this.transform.localPosition.x <= -roomRangeX || this.transform.localPosition.y >= roomRangeY || this.transform.localPosition.y <= -roomRangeY)
        {
            changeDirtion(currentMoveDir);
        }
    }

    void keepMoveForward(movedir dir)
    {
        if (dir == StalfosMove.movedir.Down)
        {
            MoveDownOneStep();
        }
        else if (dir == StalfosMove.movedir.Up)
        {
            MoveUpOneStep();
        }
        else if (dir == StalfosMove.movedir.Left)
        {
            MoveLeftOneStep();
        }
        else if (dir == StalfosMove.movedir.Right)
        {
            MoveRightOneStep();
        }
    }

    /// <summary>
    /// The parameter hides the field. The loop rerolls until the new direction differs, so
    /// reversing is allowed but going straight on is not.
    /// </summary>
    void changeDirtion(movedir currentMoveDir)
    {
        int newDir = 0;
        while (true)
        {
            newDir = UnityEngine.Random.Range(0, 4);
            if (newDir != (int)currentMoveDir)
                break;   
        }
        keepMoveForward((movedir)newDir);
        // Zeroed after keepMoveForward has counted the first step in the new direction, so that
        // step does not count.
        moveCount = 0;
    }


    void MoveDownOneStep()
    {
        endPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y - 1, this.transform.localPosition.z);
        moveCount++;
        currentMoveDir = movedir.Down;
    }

    void MoveUpOneStep()
    {
        endPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 1, this.transform.localPosition.z);
        moveCount++;
        currentMoveDir = movedir.Up;
    }

    void MoveLeftOneStep()
    {
        endPosition = new Vector3(this.transform.localPosition.x - 1, this.transform.localPosition.y, this.transform.localPosition.z);
        moveCount++;
        currentMoveDir = movedir.Left;
    }

    void MoveRightOneStep()
    {
        endPosition = new Vector3(this.transform.localPosition.x + 1, this.transform.localPosition.y, this.transform.localPosition.z);
        moveCount++;
        currentMoveDir = movedir.Right;
    }
}
