/*
 * Shakes the object it sits on by moving its local position to random points for a set time, then
 * resets it to zero. The static instance lets any code call Shake without a reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance;

    // Start is called before the first frame update
    void Start()
    {
        if(instance != null && instance != this)
        {
            // Only the duplicate component is destroyed, not its GameObject.
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        
    }

    public static void Shake(float duration, float radius)
    {
        instance.StartCoroutine(instance.ShakeEffect(duration,radius));
    }

    public IEnumerator ShakeEffect(float duration,float radius)
    {
        float t = 0;
        while (t < duration)
        {
            // onUnitSphere times radius puts the offset exactly radius away from zero in 3D, so z
            // also jitters.
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
            t += Time.deltaTime;
        }
        transform.localPosition = Vector3.zero;

    }
}
