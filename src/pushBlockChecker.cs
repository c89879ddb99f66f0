using UnityEngine;

public class pushBlockChecker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Flags the parent block so a push counts only while the player stands in this checker's zone.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            this.transform.GetComponentInParent<PushableBlock>().standAside = true;
        }
    }

    /// <summary>
    /// Leaving the zone clears the flag, and OnCollisionStay then stops counting.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            this.transform.GetComponentInParent<PushableBlock>().standAside = false;
        }
    }
}
