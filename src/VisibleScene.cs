using UnityEngine;

public class VisibleScene : MonoBehaviour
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
    /// Weapons and dragon balls that leave the visible area are removed.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("AttackingWeapon"))
        {
            other.gameObject.GetComponent<AttackingWeapon>().hitted = true;
            other.gameObject.GetComponent<AttackingWeapon>().selfDestory(0.0f, false);

        }

        if (other.gameObject.CompareTag("dragonBall"))
        {
            Destroy(other.gameObject);
        }
    }
}
