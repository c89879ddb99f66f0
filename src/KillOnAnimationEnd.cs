/*
 * Destroys its own GameObject when its destroy method is invoked.
 */
using UnityEngine;

public class KillOnAnimationEnd : MonoBehaviour
{

    // Destroy self
    void destroy()
    {
        Destroy(this.gameObject);
    }
}
