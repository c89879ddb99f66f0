/*
 * Runs a room's encounter. The room's child objects, its enemies, are hidden at Start and revealed
 * when the camera bound enters: a cloud effect plays on each one, then they are activated with
 * fresh movement timers. They are hidden again when the bound leaves. The player entering moves
 * the camera to this room. Each frame, Update watches for the child count to reach zero so it can
 * unlock pushBlock and drop dropItem once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomCheck : MonoBehaviour
{
    public float spawnTime = 1.0f;
    public float delayTime = 2;
    public bool dropAtClear;
    public Vector3 dropItemPosition;
    public GameObject enemyCloud;
    public GameObject dropItem;
    public AudioClip dropItemClip;
    public GameObject pushBlock;
    public bool triggerOldMan;
    public GameObject text;
    public bool noShowUpCloud;

    // Start is called before the first frame update
    void Start()
    {
        // Hides every enemy until the camera reaches this room.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            GameObject child = this.transform.GetChild(i).gameObject;
            child.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (pushBlock != null)
        {
            // A count of zero means every enemy child is gone. pushBlock is cleared after
            // unlocking so the unlock happens only once.
            if (transform.childCount == 0)
            {
                pushBlock.GetComponent<PushableBlock>().pushAable = true;
                pushBlock = null;
            }
        }


        if (dropAtClear)
        {
            // dropAtClear is turned off only after a successful spawn. With no dropItem, the check
            // just repeats every frame.
            if(transform.childCount == 0)
            {
                if(dropItem != null)
                {
                    GameObject newItem = GameObject.Instantiate(dropItem);
                    // dropItemPosition is applied as a world position.
                    newItem.transform.position = dropItemPosition;
                    dropAtClear = false;
                    AudioSource.PlayClipAtPoint(dropItemClip, Camera.main.transform.position);
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CameraBound")
        {
            Debug.Log("playerEnter");
            StartCoroutine(delayEnableChild(spawnTime));
        }
        if (other.gameObject.CompareTag("Player"))
        {
            // The camera is aimed 1.5 units above the room's centre, at z -10.
            Vector3 endPosition = this.transform.position;
            endPosition.y += 1.5f;
            endPosition.z = -10;
            Camera.main.GetComponent<CameraMovement>().serEndPositionByValue(endPosition);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "CameraBound")
        {
            // When the camera bound leaves, the room's enemies are hidden again and a pending
            // spawn is called off. Destroyed ones stay gone.
            StopAllCoroutines();
            for (int i = 0; i < this.transform.childCount; i++)
            {
                GameObject child = this.transform.GetChild(i).gameObject;
                child.SetActive(false);
            }
        }

        // This runs for any collider that leaves, not only the camera bound.
        if(triggerOldMan ==  true)
        {
            text.SetActive(false);
        }
    }

    /// <summary>
    /// The time argument is not read. The waits are fixed: 0.5 s before the clouds and 1 s more
    /// before the enemies appear.
    /// </summary>
    IEnumerator delayEnableChild(float time)
    {
        yield return new WaitForSeconds(0.5f);
        if (!noShowUpCloud)
        {
            for(int i=0; i<this.transform.childCount; i++)
            {
                // Each cloud is parented under its enemy, so it becomes a grandchild and does not
                // change this room's childCount.
                GameObject go = GameObject.Instantiate(enemyCloud, this.transform.GetChild(i));
                go.transform.position = this.transform.GetChild(i).position;
                go.GetComponent<Animator>().speed = 1.5f;
            }
        }  
        yield return new WaitForSeconds(1.0f);

        for (int i=0; i<this.transform.childCount; i++)
        {
            GameObject go = this.transform.GetChild(i).gameObject;
            EnemyMovement em = go.GetComponent<EnemyMovement>();
            BatMove bm = go.GetComponent<BatMove>();
            if (em != null)
            {
                // Deadlines are absolute Time.time values set from now. Walkers turn after 3 to 7
                // s and bats after 0.5 s, and both change speed after 0.5 s.
                em.nextChangeDir = Time.time + UnityEngine.Random.Range(3.0f, 7.0f);
                em.nextChangeSpeed = Time.time + 0.5f;
            }

            if (bm != null)
            {
                bm.nextChangeDir = Time.time + 0.5f;
                bm.nextChangeSpeed = Time.time + 0.5f;
            }
            go.SetActive(true);
        }
        // The old man's text starts only after the enemies have been shown.
        if(triggerOldMan == true)
        {
            if (text != null)
            {
                text.GetComponent<OldManWord>().startTalk();
            }
        }
    }
}
