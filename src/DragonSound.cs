/*
 * Plays the dragon sound while the player is inside this trigger: entering unmutes and restarts
 * it, and leaving mutes it. Update also mutes it whenever the player is more than 12.2 units away
 * horizontally or 18.2 vertically. Once dragonAlive is false or the dragon reference is gone, this
 * object destroys itself.
 */
using UnityEngine;

public class DragonSound : MonoBehaviour
{
    public AudioClip dragonSound;

    public GameObject dragon;

    public GameObject player;

    public bool dragonAlive= true;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(!dragonAlive || dragon == null)
        {
            // Destroy takes effect at the end of the frame, so the distance check below still runs
            // this frame.
            Destroy(this.gameObject);
        }
        if(player.transform.position.x > this.transform.position.x + 12.2f|| player.transform.position.x < this.transform.position.x -12.2f)
        {
            GetComponent<AudioSource>().volume = 0;
        }else if(player.transform.position.y > this.transform.position.y + 18.2f || player.transform.position.y < this.transform.position.y - 18.2f)
        {
            GetComponent<AudioSource>().volume = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (dragonAlive && other.gameObject.CompareTag("Player"))
        {
            GetComponent<AudioSource>().volume = 1;
            GetComponent<AudioSource>().Play();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (dragonAlive && other.gameObject.CompareTag("Player"))
        {
            GetComponent<AudioSource>().volume = 0;
        }
    }
}
