/*
 * Reports whether a side probe touches a Block-tagged collider. The same script sits on child
 * objects named Collider_Up, Collider_Down, Collider_Left or Collider_Right. The object's name
 * picks which flag is set while a Block stays inside the trigger and cleared when one leaves.
 * Under any other name no flag changes.
 */
using UnityEngine;

public class CollideDetect : MonoBehaviour
{
    public bool leftCollide = false;
    public bool rightCollide = false;
    public bool downCollide = false;
    public bool upCollide = false;
    // Start is called before the first frame update
    void Start()
    {
        leftCollide = false;
        rightCollide = false;
        downCollide = false;
        upCollide = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider other){

        GameObject collidObject = other.gameObject;
        // OnTriggerStay runs every physics step, so a flag cleared by one Block leaving is set
        // again on the next step if another Block still overlaps.
        if(collidObject.tag == "Block"){
            if(this.gameObject.name == "Collider_Up"){
                upCollide = true;
                
            }else if(this.gameObject.name == "Collider_Down"){
                downCollide = true;
            }else if(this.gameObject.name == "Collider_Left"){
                leftCollide = true;
            }else if(this.gameObject.name == "Collider_Right"){   
                rightCollide = true;
            }
        }
    }
    void OnTriggerExit(Collider other){
        GameObject collidObject = other.gameObject;
        if(collidObject.tag == "Block"){
            if(this.gameObject.name == "Collider_Up"){
                upCollide = false;
                
            }else if(this.gameObject.name == "Collider_Down"){
                downCollide = false;
            }else if(this.gameObject.name == "Collider_Left"){
                leftCollide = false;
            }else if(this.gameObject.name == "Collider_Right"){   
                rightCollide = false;
            }
        }
    }
}
