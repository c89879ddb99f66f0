/*
 * Moves this block one pushDir step once the player has pushed against it for pushTime seconds
 * while facing the same way. Several conditions gate each push: pushAable is set from outside,
 * standAside comes from a checker trigger, and the player must give movement input.
 * OnCollisionStay builds up stayTime, and Update turns a full count into a target. blockTransition
 * then slides the block there, and on arrival it hides its child "blocker", swaps the door sprite
 * and plays the end clip.
 */
using UnityEngine;

public class PushableBlock : MonoBehaviour
{
    public float pushTime = 0.5f;
    public bool standAside;
    public bool pushAable;
    public float moveSpeed = 2;
    public float stayTime;
    public AudioClip movingClip;
    public AudioClip endMoveClip;


    private bool moving;
    private Vector2 pushDir;
    private Vector3 endPosition;

    public Sprite _051;
    public GameObject door;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing pushAable here makes the push a one-shot, because OnCollisionStay will not
        // count time again until something sets it back to true.
        if(pushAable && stayTime >= pushTime)
        {
            // The target is the current position plus the player's facing vector; for example, a
            // facing of (1,0) sends the block one unit right.
            endPosition = new Vector3(this.transform.position.x + pushDir.x, this.transform.position.y + pushDir.y, this.transform.position.z) ;
            pushAable = false;
            moving = true;
        }

        if (moving)
        {
            blockTransition();
        }
    }

    private void blockTransition()
    {
        float step = moveSpeed * Time.deltaTime;
        this.gameObject.transform.position = Vector3.MoveTowards(this.transform.position, endPosition, step);
        // Exact equality is reached because MoveTowards returns the target itself once the
        // remaining distance fits within one step.
        if (this.transform.position == endPosition)
        {
            moving = false;
            Transform blocker = this.transform.Find("blocker");
            if(blocker != null)
            {
                blocker.gameObject.SetActive(false);
            }
            if(door != null)
            {
                door.GetComponent<SpriteRenderer>().sprite = _051;
            }
            if (endMoveClip != null)
            {
                AudioSource.PlayClipAtPoint(endMoveClip, Camera.main.transform.position);
            }
        }
    }

    /// <summary>
    /// Runs every physics step while touching. The timer only grows while the player is adjacent,
    /// idle-block, allowed to push and pressing a direction.
    /// </summary>
    void OnCollisionStay(Collision other)
    {
        Debug.Log("pushing block " + stayTime);
        if (pushAable && standAside && other.gameObject.CompareTag("Player") && moving == false
            && (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0))
        {
            stayTime += Time.deltaTime;
            Vector2 faceDir = other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDirVector2();
            // A change of facing restarts the count, so only time spent pushing in one direction
            // adds up toward pushTime.
            if(faceDir != pushDir)
            {
                stayTime = 0;
                pushDir = faceDir;
            }
        }
        else if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            // Input that fails the push conditions, such as another collider or standAside being
            // false, also resets the count.
            stayTime = 0;
        }
    }

    void OnCollisionExit(Collision other)
    {
        Debug.Log("pushing block");
        if (pushAable && other.gameObject.CompareTag("Player") && moving == false)
        {
            // Leaving contact throws away any partial push time.
            stayTime = 0;
        }
    }
}
