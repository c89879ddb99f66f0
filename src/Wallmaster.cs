/*
 * Spawns prefab as a child of this detector when the player enters, after delaySpawnTime seconds.
 * The spawn point depends on the detector's exact name and on which side of its parent it sits.
 * While a spawned child still exists, nothing new spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wallmaster : MonoBehaviour
{
    public GameObject prefab;
    public GameObject target;
    public float delaySpawnTime = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        GameObject obj = other.gameObject;
        if (obj.tag == "Player")
        {
            if (prefab != null)
            {
                Debug.Log("Player");
                StartCoroutine(delaySpawn(delaySpawnTime, obj));
            }
        }
    }

    void spawn(GameObject obj_collide_with)
    {
        Vector3 defaultVector = Vector3.zero;
        Debug.Log(this.transform.gameObject.name);
        // A horizontal detector below its parent spawns one unit right and one unit down of
        // itself. Above its parent, it spawns one right and one up.
        if (this.transform.gameObject.name == "WallmasterDetectorHorizontal")
        {
            if (this.transform.localPosition.y < 0)
            {
                defaultVector = new Vector3(this.transform.position.x + 1, this.transform.position.y - 1, 0);
            }
        }
        if (this.transform.gameObject.name == "WallmasterDetectorHorizontal")
        {
            if (this.transform.localPosition.y > 0)
            {
                defaultVector = new Vector3(this.transform.position.x + 1, this.transform.position.y + 1, 0);
            }
        }


        // A vertical detector right of its parent spawns at (x+1, y-1), and one to the left at
        // (x-1, y-1).
        if (this.transform.gameObject.name == "WallmasterDetectorVertical")
        {
            if (this.transform.localPosition.x > 0)
            {
                defaultVector = new Vector3(this.transform.position.x + 1, this.transform.position.y - 1, 0);
            }
        }
        if (this.transform.gameObject.name == "WallmasterDetectorVertical")
        {
            if (this.transform.localPosition.x < 0)
            {
                defaultVector = new Vector3(this.transform.position.x - 1, this.transform.position.y - 1, 0);
            }
        }
        // Any other name, or a local coordinate of exactly 0, leaves defaultVector at the world
        // origin.
        if (this.transform.childCount == 0)
        {
            GameObject go = GameObject.Instantiate(prefab, defaultVector, Quaternion.identity);
            // Setting parent keeps the world position, so the spawn point holds.
            go.transform.parent = this.gameObject.transform;
        }
    }

    IEnumerator delaySpawn(float time, GameObject gameObject)
    {
        yield return new WaitForSeconds(time);
        spawn(gameObject);
    }
}
