using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hand that moves in three legs: one tile out of the wall, three tiles along it towards the
/// target, then one tile back. It is destroyed at the end of the third leg, carrying the target off
/// if grabbed was set.
/// </summary>
public class WallmasterMovement : MonoBehaviour
{
    GameObject parent; 
    GameObject target;
    int type; //0 left, 1 right, 2 down, 3 up

    public Vector3 current;

    public Vector3 first; //1 tile outside stone wall
    public Vector3 second; //3 tiles along the wall towards target
    public Vector3 third; //back to room
    
    public bool movingFirst = true;
    public bool movingSecond;
    public bool movingThird;
    public bool grabbed;

    public float speed = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        //set object type and get references
        parent = transform.parent.gameObject;
        // Read once, so the hand follows whatever target the parent Wallmaster held when this hand
        // started.
        target = parent.GetComponent<Wallmaster>().target;

        //get type of wallmaster
        if (transform.localPosition.x < 0 && parent.name == "WallmasterDetectorVertical"){
            type = 0;
        } else if (transform.localPosition.x > 0 && parent.name == "WallmasterDetectorVertical"){
            type = 1;
        } else if (transform.localPosition.y < 0 && parent.name == "WallmasterDetectorHorizontal"){
            type = 2;
        } else if (transform.localPosition.y > 0 && parent.name == "WallmasterDetectorHorizontal"){
            type = 3;
        } else {
            // If no case matches, type stays 0 and the hand moves as a left hand.
            Debug.Log("error type");
        }

        first = setFirst();
    }


    // Update is called once per frame
    void Update()
    {
        //if first movement is done, set second
        if (transform.position == first){
            movingFirst = false;
            movingSecond = true;

            // Computed from the hand's position at the end of the first leg, so the direction is
            // fixed by where the target is at that moment.
            second = setSecond();
        }

        //if second movement is done, set third
        if (transform.position == second){
            movingSecond = false;
            movingThird = true;

            third = setThird();
        }

        //if grabbed
        if (grabbed){
            // Runs every frame while grabbed, keeping the target pinned to the hand with
            // collisions and input off.
            target.GetComponent<BoxCollider>().enabled = false;
            target.GetComponent<ArrowKeyMovement>().inputEnable = false;
            target.GetComponent<Rigidbody>().velocity = Vector3.zero;
            target.transform.position = transform.position;
            GetComponent<SpriteRenderer>().sortingOrder = 2; //spawn over link
            target.transform.parent = gameObject.transform; //set link as children of hand
        }

        //if movement is done
        if (transform.position == third){
            if (grabbed){
                grab();
            }
            // The target is unparented in grab() first; otherwise it would be destroyed along with
            // the hand.
            Destroy(gameObject);
        }

        //handle movements
        if (movingFirst){
            movement(first);
        }
        if (movingSecond) {
            movement(second);
        }
        if (movingThird){
            movement(third);
        }


        current = transform.position;
    }


    //sets first point according to type of wallmaster
    Vector3 setFirst(){
        Vector3 temp = new Vector3();

        if (type == 0){
            temp = new Vector3(transform.position.x + 1, transform.position.y, 0);
        } else if (type == 1){
            temp = new Vector3(transform.position.x - 1, transform.position.y, 0);
        } else if (type == 2){
            temp = new Vector3(transform.position.x, transform.position.y + 1, 0);
        } else if (type == 3) {
            temp = new Vector3(transform.position.x, transform.position.y - 1, 0);
        }

        return temp;
    }


    //set second point according to relative position of target
    Vector3 setSecond(){
        Vector3 temp = new Vector3();

        //vertical case
        if (type == 0 || type == 1){
            // A difference of exactly zero counts as positive, so the hand goes up (or right at
            // 135).
            if ((target.transform.position.y - transform.position.y) >= 0){
                temp = new Vector3(transform.position.x, transform.position.y + 3, 0);
            } else {
                temp = new Vector3(transform.position.x, transform.position.y - 3, 0);
            }
        //horizontal case
        } else if (type == 2 || type == 3){
            if ((target.transform.position.x - transform.position.x) >= 0){
                temp = new Vector3(transform.position.x + 3, transform.position.y, 0);
            } else {
                temp = new Vector3(transform.position.x - 3, transform.position.y, 0);
            }
        }

        return temp;
    }


    //set third point according to type of wallmaster
    Vector3 setThird(){
        Vector3 temp = new Vector3();

        if (type == 0){
            temp = new Vector3(transform.position.x - 1, transform.position.y, 0);
        } else if (type == 1){
            temp = new Vector3(transform.position.x + 1, transform.position.y, 0);
        } else if (type == 2){
            temp = new Vector3(transform.position.x, transform.position.y - 1, 0);
        } else if (type == 3) {
            temp = new Vector3(transform.position.x, transform.position.y + 1, 0);
        }

        return temp;
    }


    //movement
    void movement(Vector3 endPosition){
        // At 0.1 per second a one-tile leg takes about 10 seconds and the three-tile leg about 30.
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, endPosition, step);
    }


    //moves target to given point
    void grab(){
        target.transform.parent = null; //remove as children
        target.GetComponent<BoxCollider>().enabled = true;
        target.GetComponent<ArrowKeyMovement>().inputEnable = true;
        // Fixed entrance position; the camera below is set 5 units higher in y at z -10 to frame
        // it.
        target.transform.position = new Vector3(39.5f, 1.5f, 0f);

        // Removes one health point; the zero vector is passed as the second argument.
        target.GetComponent<Health>().changeHealth(-1, new Vector3());

        //move camera
        Camera.main.transform.position = new Vector3(39.5f, 6.5f, -10);
        CameraMovement cameraMovement = Camera.main.GetComponent<CameraMovement>();
        cameraMovement.givenEndPosition(new Vector3(39.5f, 6.5f, -10));
    }
}
