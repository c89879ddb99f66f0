/*
 * Fires one ball from just up and left of this shooter, aimed at GameManager.gm.Link. The ball's y
 * speed is the slope to Link times 4, and isCustom replaces it with a random y in [-2, 2). The
 * resulting vector goes to DragonBall.changeChildVol on the spawned ball.
 */
using UnityEngine;

public class shotDargonBall : MonoBehaviour
{
    public GameObject ball;
    public bool isCustom;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void shot()
    {
        if(ball == null)
        {
            return;
        }
        GameObject ballTemp = GameObject.Instantiate(ball, transform);
        // The ball is parented to the shooter but placed 0.5 left and 0.5 up of it.
        ballTemp.transform.position = new Vector3(transform.position.x - 0.5f, transform.position.y + 0.5f, transform.position.z);
        Vector3 linkPostion = GameManager.gm.Link.transform.position;

        float Yoffeset = linkPostion.y - transform.position.y;
        float Xoffeset = transform.position.x - linkPostion.x;
        if (Xoffeset > 0)
        {
            // Link to the left: with the shooter at (5,0) and Link at (1,2), the offsets are 4 and
            // 2, so the y speed is 2/4*4 = 2 and x stays 0.
            float vol = Yoffeset/Xoffeset*4.0f;
            Vector3 temp = new Vector3(0,vol, 0);
            if (isCustom)
            {
                temp = new Vector3(0, Random.Range(-2f, 2f), 0);
            }
            ballTemp.GetComponent<DragonBall>().changeChildVol(temp);
        }
        else
        {
            // Link at the same x or to the right gives x 8. At exactly the same x, float division
            // by zero yields an infinite or NaN y.
            float vol = Yoffeset / -Xoffeset * 4.0f;
            Vector3 temp = new Vector3(8, vol, 0);
            if (isCustom)
            {
                temp = new Vector3(0, Random.Range(-2f, 2f), 0);
            }
            ballTemp.GetComponent<DragonBall>().changeChildVol(temp);
        }
    }
}
