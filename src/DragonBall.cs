/*
 * Moves a dragon projectile at velocity vol, set in Start. A Player it touches loses damage health
 * and the ball destroys itself. A ball flagged motheBall deals no damage. changeChildVol adds one
 * velocity offset to the children named child1 to child3.
 */
using UnityEngine;

public class DragonBall : MonoBehaviour
{
    public Vector3 vol;
    public bool motheBall;
    public int damage = 1;
    void Start()
    {
        GetComponent<Rigidbody>().velocity = vol;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (!motheBall)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                // The knockback direction is always -x, whatever side the ball hits from.
                other.gameObject.GetComponent<Health>().changeHealth(-damage, new Vector3(-1.0f, 0.0f, 0.0f));
                Destroy(gameObject);
            }
        }
    }

    public void changeSpeed(Vector3 errvol)
    {
        // vol accumulates, so repeated calls keep adding offsets rather than replacing the speed.
        vol += errvol;
        GetComponent<Rigidbody>().velocity = vol;
    }

    public void changeChildVol(Vector3 errVol)
    {
        this.transform.Find("child3").gameObject.GetComponent<DragonBall>().changeSpeed(errVol);
        this.transform.Find("child2").gameObject.GetComponent<DragonBall>().changeSpeed(errVol);
        this.transform.Find("child1").gameObject.GetComponent<DragonBall>().changeSpeed(errVol);
    }
}
