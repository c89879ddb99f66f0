/*
 * Carries the player through a doorway. While the player is inside the trigger, facing along the
 * door's axis and not moving against it, input is turned off and a constant linkMoveSpeed velocity
 * is applied. Entering also aims the camera and, if the player is being knocked back, signals the
 * knockback to stop 0.1 s later. Leaving doubles the player's velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnlockedDoor : MonoBehaviour
{

    public float linkMoveSpeed = 0.4f;
    public GameObject leftChecker;
    public GameObject rightChecker;
    public GameObject leftBlocker;
    public GameObject rightBlocker;
    public bool vertical;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider other)
    {
        if (!other.gameObject.CompareTag("Player"))
        {
            return;
        }
        // A velocity of exactly unit length leaves the player untouched this step.
        if(other.gameObject.GetComponent<Rigidbody>().velocity.magnitude == 1)
        {
            return;
        }
        // Horizontal doors react only to facing 3 or 2, and vertical doors to 0 or 1. The >= 0 and
        // <= 0 tests let a player standing still qualify.
        if (other.gameObject.GetComponent<Rigidbody>().velocity.x >= 0.0f && other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDir() == 3 && vertical == false)
        {
            // Input is turned off here and never turned back on by this class.
            other.gameObject.GetComponent<ArrowKeyMovement>().inputEnable = false;
            other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(linkMoveSpeed, 0, 0);
        }
        else if (other.gameObject.GetComponent<Rigidbody>().velocity.x <= 0.0f && other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDir() == 2 && vertical == false)
        {
            other.gameObject.GetComponent<ArrowKeyMovement>().inputEnable = false;
            other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(-linkMoveSpeed, 0, 0);
        }
        else if (other.gameObject.GetComponent<Rigidbody>().velocity.y <= 0.0f && other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDir() == 0 && vertical == true)
        {
            other.gameObject.GetComponent<ArrowKeyMovement>().inputEnable = false;
            other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, -linkMoveSpeed, 0);
        }
        else if (other.gameObject.GetComponent<Rigidbody>().velocity.y >= 0.0f && other.gameObject.GetComponent<ArrowKeyMovement>().getFacingDir() == 1 && vertical == true)
        {
            other.gameObject.GetComponent<ArrowKeyMovement>().inputEnable = false;
            other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, linkMoveSpeed, 0);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (!coll.gameObject.CompareTag("Player"))
        {
            return;
        }

        if (coll.gameObject.GetComponent<Damage>().KnockingBack)
        {
            // The flag is set after the delay, so a knockback that carried the player in is cut
            // short 0.1 s later.
            StartCoroutine(delayExestopKnockBack(0.1f,coll));    
        }
        if(coll.gameObject.tag == "Player")
        {
            CameraMovement cm = Camera.main.GetComponent<CameraMovement>();
            cm.setEndPosition();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!other.gameObject.CompareTag("Player"))
        {
            return;
        }
        // OnTriggerStay resets the speed every step while inside, so the doubling takes effect
        // only on exit; for example, 0.4 becomes 0.8.
        other.gameObject.GetComponent<Rigidbody>().velocity *= 2;
    }

    IEnumerator delayExestopKnockBack(float time, Collider coll)
    {
        yield return new WaitForSeconds(time);
        coll.gameObject.GetComponent<Damage>().stopKnockBack = true;
    }



}
