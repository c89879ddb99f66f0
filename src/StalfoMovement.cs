/*
 * Chases target in straight, axis-aligned legs once the camera bound has touched it. Until then,
 * its Rigidbody is frozen on every axis. Update moves toward endPosition every frame and picks a
 * new one about once a second, travelling along whichever axis is farther from the target. Other
 * code can call changeDir to force a switch to the other axis, and can read getDir. dir codes are
 * 0 down, 1 up, 2 left and 3 right.
 */
using UnityEngine;

public class StalfoMovement : MonoBehaviour
{
    public GameObject target;
    public float StalfosSpeed = 2.0f;
    
    private Vector3 endPosition;
    private int dir;
    private float nextSetEndPosition = 0.1f;
    private bool changeDirection;
    private bool isSeen;
    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // transform.Find returns null for a missing child, so Start throws unless all four named
        // children exist.
        GameObject leftCollider = transform.Find("Collider_Left").gameObject;
        GameObject rightCollider = transform.Find("Collider_Right").gameObject;
        GameObject upCollider = transform.Find("Collider_Up").gameObject;
        GameObject downCollider = transform.Find("Collider_Down").gameObject;
        rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (isSeen)
        {
            enemyMove();
            if (Time.time >= nextSetEndPosition)
            {
                setEndPosition();
                // Adding 1 s, rather than resetting from now, keeps a steady one-second rhythm
                // from the first retarget.
                nextSetEndPosition += 1.0f;
            }
        }
    }


    void enemyMove()
    {
        float step = StalfosSpeed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, endPosition, step);
    }

    void setEndPosition()
    {
        if (changeDirection)
        {
            // dir 0 or 1 means the last leg was vertical. A forced change therefore heads to the
            // target's x, while 2 or 3 heads to its y.
            if (dir == 0 || dir == 1)
            {
                endPosition = new Vector3(target.transform.position.x, transform.position.y, transform.position.z);
            }
            else
            {
                endPosition = new Vector3(transform.position.x, target.transform.position.y, transform.position.z);
            }
            changeDirection = false;
        }
        else
        {
            float verticalDiff = target.transform.position.y - transform.position.y;
            float horizontalDiff = target.transform.position.x - transform.position.x;
            // Ties go vertical. A target 3 right and 1 up (diffs 3 and 1) gives a horizontal leg
            // of +3 and dir 3.
            if (Mathf.Abs(verticalDiff) >= Mathf.Abs(horizontalDiff))
            {
                endPosition = new Vector3(transform.position.x, transform.position.y + verticalDiff, transform.position.z);
                if (dir == 2 || dir == 3)
                {
                    // Switching from a horizontal leg snaps y to the half-unit grid. endPosition
                    // was already computed from the old y.
                    gridMoveCorrection(false);
                }
                if (verticalDiff > 0)
                {
                    dir = 1;
                }
                else
                {
                    dir = 0;
                }
            }
            else
            {
                endPosition = new Vector3(transform.position.x + horizontalDiff, transform.position.y, transform.position.z);
                if (dir == 0 || dir == 1)
                {
                    gridMoveCorrection(true);
                }
                if (horizontalDiff > 0)
                {
                    dir = 3;
                }
                else
                {
                    dir = 2;
                }
            }
        }
    }

    public int getDir()
    {
        return dir;
    }

    /// <summary>
    /// Retargets at once but does not move the one-second schedule.
    /// </summary>
    public void changeDir()
    {
        changeDirection = true;
        setEndPosition();
    }


    void gridMoveCorrection(bool correctHor)
    {
        if (correctHor)
        {
            // Rounds to the nearest half unit; for example, x 2.3 becomes round(4.6)/2 = 2.5.
            // Mathf.Round sends .5 to the even number, so 2.25 becomes round(4.5)/2 = 2.0.
            float newX = Mathf.Round(transform.position.x * 2) / 2;
            transform.position = new Vector3(newX, transform.position.y, transform.position .z);
        }else
        {
            float newY = Mathf.Round(transform.position.y * 2) / 2;
            transform.position = new Vector3(transform.position.x, newY, transform.position.z);

        }
    }

    void OnTriggerEnter(Collider other)
    {
        GameObject obj = other.gameObject;
        if (obj.tag == "CameraBound")
        {
            isSeen = true;
            // The first retarget comes 0.1 s after being seen; until then it stays where it is.
            nextSetEndPosition = Time.time + 0.1f;
            endPosition = transform.position;
            // Unlocks x and y so the Stalfos can move once seen.
            rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        }
    }
}
