/*
 * Returns control to the player after it crosses a door in the expected direction. While a Player
 * stays in this trigger, two conditions are checked: it must face the direction this checker is
 * set for, and its velocity must not point the opposite way. When both hold, ArrowKeyMovement
 * input is re-enabled and the Rigidbody stopped. horChecker selects horizontal or vertical;
 * leftChecker then picks left or right, and upChecker picks up or down.
 */
using UnityEngine;

public class DoorChecker : MonoBehaviour
{
    //0: dif; 1: up; 2: left; 3 right
    public bool leftChecker = true;
    public bool horChecker = true;
    public bool upChecker = true;
    //could pass in from the door controller
    public float linkMoveSpeed = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider other){
        if(!other.gameObject.CompareTag("Player")){
            return;
        }
        // right or left
        if (horChecker && !leftChecker)
        {
            // Facing codes follow CameraMovement: 0 down, 1 up, 2 left, 3 right. Zero velocity
            // passes too, so a player standing still in the trigger also regains control.
            if (other.gameObject.GetComponent<Rigidbody>().velocity.x >= 0 && other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDir() == 3)
            {
                other.gameObject.GetComponent<ArrowKeyMovement>().inputEnable = true;
                other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
        else if (horChecker && leftChecker)
        {
            if (other.gameObject.GetComponent<Rigidbody>().velocity.x <= 0 && other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDir() == 2)
            {
                other.gameObject.GetComponent<ArrowKeyMovement>().inputEnable = true;
                other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

            }
        }
        //up or down
        else if (!horChecker && upChecker)
        {
            if (other.gameObject.GetComponent<Rigidbody>().velocity.y >= 0 && other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDir() == 1)
            {
                other.gameObject.GetComponent<ArrowKeyMovement>().inputEnable = true;
                other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
        else if (!horChecker && !upChecker)
        {
            if (other.gameObject.GetComponent<Rigidbody>().velocity.y <= 0 && other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDir() == 0)
            {
                other.gameObject.GetComponent<ArrowKeyMovement>().inputEnable = true;
                other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }
}
