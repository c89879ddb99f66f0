/*
 * Moves the camera toward endPosition by cameraMoveSpeed units per second each frame.
 * setEndPosition picks the next room one screen away in the player's facing direction.
 * givenEndPosition and serEndPositionByValue set an exact target. cameraMoving makes
 * setEndPosition ignore new calls until the camera reaches its current target.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public GameObject player;
    public Vector3 endPosition;

    private bool cameraMoving = false;
    private float cameraMoveSpeed = 10;
    // Start is called before the first frame update
    void Start()
    {
        //set first end position as the current ending position
        endPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        roomTransition();
        // MoveTowards lands exactly on the target once the remaining distance is within one step,
        // so this check fires and frees setEndPosition for the next transition.
        if(transform.position == endPosition)
        {
            cameraMoving = false;
        }

        //debug command by pressing 2 
        if (Input.GetKeyDown("2")){
            player.GetComponent<Health>().changeHealth(-1, new Vector2(-1, 0));
        }
    }

    void roomTransition() 
    {
        //camera moving
        float step = cameraMoveSpeed * Time.deltaTime; // calculate distance to move
        gameObject.transform.position = Vector3.MoveTowards(transform.position, endPosition, step);
    }

    public void serEndPositionByValue(Vector3 end)
    {
        endPosition = end;
    }

    public void setEndPosition(){
        
        // Repeated calls during a transition are ignored, so touching a door trigger twice cannot
        // push the target two rooms away.
        if(cameraMoving){
            return;
        }
        cameraMoving = true;

        int playerDir = player.GetComponent<ArrowKeyMovement>().getFacingDir();
        Debug.Log("Camera: " + playerDir);
        if (playerDir == 0) // moving down
        {
            cameraMoveSpeed = 10;
            // Moving down shifts only when the camera's y is at least 7. From y 18 the target
            // becomes y 7; from y 5 the target stays where it is.
            if(transform.position.y >= 7){
                endPosition = new Vector3(transform.position.x, transform.position.y-11, transform.position.z);
            }
            
        }
        else if (playerDir == 1) // moving up
        {
            cameraMoveSpeed = 10;
            endPosition = new Vector3(transform.position.x, transform.position.y + 11, transform.position.z);
        }
        else if (playerDir == 2) // moving left
        {
            cameraMoveSpeed = 12;
            // Rooms are 16 units wide and 11 tall. At speed 12 a horizontal move takes about 1.33
            // s; at speed 10 a vertical move takes 1.1 s.
            endPosition = new Vector3(transform.position.x - 16, transform.position.y, transform.position.z);
        }
        else if (playerDir == 3) // moving right
        {
            cameraMoveSpeed = 12;
            endPosition = new Vector3(transform.position.x + 16, transform.position.y, transform.position.z);
        }
    }

    public void givenEndPosition(Vector3 input){
        endPosition = input;
    }
}
