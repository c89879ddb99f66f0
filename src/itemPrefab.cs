/*
 * Plays a drop sound when the item appears. If limitExistingTime is set, it also removes the item
 * after existingTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class itemPrefab : MonoBehaviour
{

    public AudioClip dropAudioClip;
    public bool limitExistingTime = false;
    public float existingTime = 5f;
    public int amount = 1;
    public GameObject prefab;

    // Use this for initialization
    void Start()
    {
        if (limitExistingTime)
        {
            // Random.Range(0, 2) returns 0 or 1, choosing between a coroutine and Destroy's delay;
            // both remove the object after the same time.
            if (Random.Range(0, 2) == 0)
            {
                StartCoroutine(selfDestroy(existingTime));
            }
            else
            {
                Destroy(this.gameObject, existingTime);
            }
        }
        if (dropAudioClip != null)
        {
            AudioSource.PlayClipAtPoint(dropAudioClip, Camera.main.transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator selfDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(this.gameObject);
    }

}
