/*
 * Teleports a Player-tagged object that enters this trigger to one of two fixed spots, chosen by
 * backTel, and snaps the main camera next to it.
 */
using UnityEngine;

public class BowRoomTel : MonoBehaviour
{
    public bool backTel = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other){
        if (other.gameObject.CompareTag("Player"))
        {
            if(!backTel)
            {
                other.gameObject.transform.position= new Vector3(18.5f, 52, 0);
                Camera.main.transform.position = new Vector3(23.5f, 49f, -10);
                CameraMovement camera = Camera.main.GetComponent<CameraMovement>();
                // The same spot is also handed to CameraMovement as its target; otherwise the
                // camera would glide back toward its old end position on the next frame.
                camera.givenEndPosition(new Vector3(23.5f, 49f, -10));
            }
            else
            {
                other.gameObject.transform.position = new Vector3(23, 58, 0);
                Camera.main.transform.position = new Vector3(23.5f, 60f, -10);
                CameraMovement camera = Camera.main.GetComponent<CameraMovement>();
                camera.givenEndPosition(new Vector3(23.5f, 60f, -10));
            }
        }
    }
}
