/*
 * Paces the dragon horizontally between its start x and 4 units left of it. Beyond either bound it
 * turns back at full speed. Otherwise, every half second it either stops (half the time) or picks
 * a random speed up to speed in either direction. The velocity is reapplied every frame and keeps
 * the y and z it had at Start.
 */
using UnityEngine;

public class DragonMove : MonoBehaviour
{
    public Vector3 originalPos;

    public float speed = 0.5f;
    private float timeCount;

    public Vector3 curVol;

    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        originalPos = this.transform.position;
        curVol = rb.velocity;
        curVol.x = -speed;
    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = curVol;
        timeCount += Time.deltaTime;
        // With a start x of 10, a dragon at x 5.9 is 4.1 units left, so it turns right; past x 10
        // it turns left.
        if(originalPos.x - this.transform.position.x >= 4)
        {
            curVol.x = speed;
        }else if(originalPos.x - this.transform.position.x < 0)
        {
            curVol.x = -speed;
        }else if(timeCount >0.5f)
        {
            updateVol();
        }
    }

    private void updateVol()
    {
        int ranValue = Random.Range(0, 4);
        if(ranValue == 0 || ranValue == 1)
        {
            curVol.x = 0;
        }else if (ranValue == 2)
        {
            curVol.x = -Random.Range(0, speed);
        }
        else if (ranValue == 3)
        {
            curVol.x = Random.Range(0, speed);
        }
        timeCount = 0;
    }
}
