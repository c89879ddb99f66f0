/*
 * Picks up items touched by this object's trigger and applies them to its Inventory and Health,
 * with sounds. collectionList handles the instant pickups: rupees, bombs, keys, dropped heart
 * containers and restoring hearts. BoomerangCollector also calls it for objects the boomerang
 * touches. OnTriggerEnter adds the held-up pickups (heart power-ups, sword, bow) and the
 * boomerang, and it catches this player's own returning weapon. pickUpItem freezes the player,
 * shows the item overhead, and after 1.5 s a coroutine restores the player, deletes the item and
 * restarts the music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Collector : MonoBehaviour
{
    /// <summary>
    /// True from pickUpItem until playLinkCollectMotion finishes; while it is set, OnTriggerEnter
    /// ignores every contact.
    /// </summary>
    private bool collecting;
	// get reference to the inventory
	private Inventory inventory;
    private Health health;
    
    public AudioClip rupee_collection_sound_clip; // sound when grabbing a single rupee
    public AudioClip item_jingle; //sound when grabbing a key, bomb, sword, or dropped heart container

    public AudioClip restoreHeartPickUp;


    /// <summary>
    /// Per-Collector flag: in single player only this Collector's first bomb adds the bomb item to
    /// the static item list.
    /// </summary>
    public bool firstTimeGetBomb = true;

    void Awake()
    {
        health = GetComponent<Health>();
    }

	// Use this for initialization
	void Start ()
    {
        collecting = false;
		inventory = GetComponent<Inventory>();
		
		// Without an Inventory, rupee, bomb and key counts are skipped, but those items are still
		// destroyed.
		if(inventory == null)
		{
			Debug.Log("WARNING: Gameobject with a collector has no inventory to store thing in!");
		}
	}

    private void OnTriggerEnter(Collider coll)
    {
       
        //check the box is touching collision?
        if (collecting)
        {
            return;
        }
        GameObject object_collied_with = coll.gameObject;
        // Instant pickups are handled first for every contact, before any of the tag checks below.
        collectionList(object_collied_with);
        
        if(object_collied_with.CompareTag("PowerUpHeart")){
            GetComponent<Health>().addCurrentMaxHeart(1);
            pickUpItem(object_collied_with);
        }

        if (object_collied_with.CompareTag("Sword"))
        {
            // Single player puts the sword in slot 0 and plays the held-up pickup. Multiplayer
            // puts it in slot 1 with only a jingle and removes it at once, without freezing the
            // player.
            if (!GameManager.gm.multiPlayer)
            {
                GetComponent<Inventory>().addItem(object_collied_with.GetComponent<itemPrefab>().prefab, 0);
                pickUpItem(object_collied_with);
            }
            else
            {
                GetComponent<Inventory>().addItem(object_collied_with.GetComponent<itemPrefab>().prefab, 1);
                AudioSource.PlayClipAtPoint(item_jingle, CameraAudio.cameraAudio.transform.position);
                Destroy(object_collied_with);
            }
            GetComponent<Inventory>().pickUpSword();
        }
        //allow picking up boomerang
        if (object_collied_with.CompareTag("Boomerang"))
        {
            Debug.Log("Find boomerange");
            GetComponent<Inventory>().addItem(object_collied_with.GetComponent<itemPrefab>().prefab, 1);
            Destroy(object_collied_with);
            AudioSource.PlayClipAtPoint(item_jingle, CameraAudio.cameraAudio.transform.position);
        }

        // Catching a returning weapon requires all of these: an AnimationEvent in its returning
        // state, returnAsDestroy set, not fired by an enemy, and a shooter matching this player's
        // isPlayer1. So one player cannot catch the other's weapon.
        if (object_collied_with.CompareTag("AttackingWeapon") && 
            object_collied_with.GetComponent<AnimationEvent>() != null &&
            object_collied_with.GetComponent<AttackingWeapon>().returnAsDestroy &&
            object_collied_with.GetComponent<AnimationEvent>().returning &&
            !object_collied_with.GetComponent<AttackingWeapon>().shotByEnemy &&
            object_collied_with.GetComponent<AttackingWeapon>().shotByPlayer1 == health.isPlayer1
            )
        {
            // returnAsDestroy is cleared first, so a second trigger contact with the same weapon
            // fails the test above.
            object_collied_with.GetComponent<AttackingWeapon>().returnAsDestroy = false;
            object_collied_with.GetComponent<AttackingWeapon>().selfDestory(0, false);
            // Plays the attack pose on catching; Attack.stopAttack is started as a coroutine to
            // end it.
            GetComponent<Animator>().SetBool("attacking", true);
            StartCoroutine(GetComponent<Attack>().stopAttack());
        }

        // collect bow
        if (object_collied_with.CompareTag("Bow"))
        {
            GetComponent<Inventory>().addItem(object_collied_with.GetComponent<itemPrefab>().prefab, 1);
            GetComponent<Inventory>().pickUpBow();
            pickUpItem(object_collied_with);
        }
    }

    public void pickUpItem(GameObject object_collied_with)
    {
        collecting = true;
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<ArrowKeyMovement>().enabled = false;
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

        // The item is raised 0.5 units and its first child is activated, so it shows above the
        // hidden player.
        object_collied_with.transform.position = new Vector3(object_collied_with.transform.position.x,
            object_collied_with.transform.position.y + 0.5f, object_collied_with.transform.position.z);
        //place the posessed item's sprite slightly above link's head so it can be seen...
        object_collied_with.transform.GetChild(0).gameObject.SetActive(true);
        //sound preplaced
        CameraAudio.cameraAudio.playPickUp();
        // After the wait the player is placed one unit below the raised item. An item raised from
        // y 3 to 3.5 puts the player at y 2.5.
        Vector2 adjustPos = new Vector2(0, 1);
        StartCoroutine(playLinkCollectMotion(object_collied_with, 1.5f, adjustPos));
    }

    //after a delay of seconds...
    IEnumerator playLinkCollectMotion(GameObject obj, float delayTime, Vector2 adjustPosition)
    {
        // Until this wait ends, collecting stays true and movement input is off.
        yield return new WaitForSeconds(delayTime);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.GetComponent<ArrowKeyMovement>().enabled = true;
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.position = new Vector3(obj.transform.position.x - adjustPosition.x,
             obj.transform.position.y - adjustPosition.y, obj.transform.position.z);
        Destroy(obj);
        //play BGM
        CameraAudio.cameraAudio.playBGM();
        collecting = false;
    }

    /// <summary>
    /// Each tag is checked on its own, and every matching branch destroys the object. This method
    /// has no collecting guard, so callers such as BoomerangCollector collect even during a held-up
    /// pickup.
    /// </summary>
    public void collectionList(GameObject object_collied_with)
    {
        //if is rupee
        if (object_collied_with.tag == "rupee")
        {
            if (inventory != null)
            {
                inventory.AddRupees(1);     // increment the number of rupees we are holding
            }
            Destroy(object_collied_with);
            AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, CameraAudio.cameraAudio.transform.position);
        }
        //bomb
        if (object_collied_with.tag == "Bomb")
        {
            if (inventory != null)
            {
                Debug.Log("iNVENTORY add bomb");
                inventory.addBombs(object_collied_with.GetComponent<itemPrefab>().amount);
            }

            Destroy(object_collied_with);
            playClip(item_jingle);

            // if there is only one player store it in the inventory regardless of out of game
            if (!GameManager.gm.multiPlayer && firstTimeGetBomb)
            {
                if (health != null)
                {
                    if (health.isPlayer1)
                    {
                        
                        Inventory.linkItems.addItem(object_collied_with.GetComponent<itemPrefab>().prefab, 1);
                        firstTimeGetBomb = false;
                    }
                    else
                    {
                        Inventory.link2Items.addItem(object_collied_with.GetComponent<itemPrefab>().prefab, 1);
                        firstTimeGetBomb = false;
                    }
                }
            }
            else if (GameManager.gm.multiPlayer)
            {
                Debug.Log("pick boom");
                if (health != null)
                {
                    if (health.isPlayer1)
                    {
                        
                        Inventory.linkItems.addItem(object_collied_with.GetComponent<itemPrefab>().prefab, 1);
                    }
                    else
                    {
                        Inventory.link2Items.addItem(object_collied_with.GetComponent<itemPrefab>().prefab, 1);
                    }
                }
            }
        }

        if (object_collied_with.tag == "dropHeartContainer")
        {
            GetComponent<Health>().addCurrentMaxHeart(1);
            Destroy(object_collied_with);
            playClip(item_jingle);
        }

        //key
        if (object_collied_with.tag == "key")
        {
            if (inventory != null)
            {
                inventory.AddKeys(1);
            }
            playClip(item_jingle);
            Destroy(object_collied_with);
        }

        if (object_collied_with.CompareTag("RestoreHeart"))
        {
            // Adds 2 health, passing a zero vector as the direction.
            GetComponent<Health>().changeHealth(2, new Vector3());
            playClip(restoreHeartPickUp);
            Destroy(object_collied_with);
        }
    }

    private void playClip(AudioClip clip)
    {
        // A missing clip is skipped silently; otherwise the clip plays at the main camera's
        // position.
        if (clip == null)
        {
            return;
        }
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);

    }
}
