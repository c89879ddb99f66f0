/*
 * Opens a locked door when a Player-tagged collider enters with at least one key; one key is
 * spent. unlockDoor chooses a branch from the first five characters of the current sprite's
 * ToString text. Each branch swaps in an open sprite from DoorSprites and disables colliders,
 * either on both halves of a two-part door and their parent, or on this object and its first
 * child.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockDoor : MonoBehaviour
{
    private bool locked = true;

    public void unlockDoor()
    {
        // locked is cleared even when no sprite name matches.
        locked = false;
        SpriteRenderer doorRenderer = gameObject.GetComponent<SpriteRenderer>();
        string spriteName = doorRenderer.sprite.ToString();
        // Substring(0, 5) needs the sprite text to be at least five characters long.
        spriteName = spriteName.Substring(0, 5);
        Debug.Log(spriteName);

        if (spriteName == "t_080")
        {
            doorRenderer.sprite = DoorSprites.doorSprite.updoorleft;
            GameObject doorParent = transform.parent.gameObject;
            doorParent.GetComponent<BoxCollider>().enabled = false;
            // Each half finds its partner by child name under the same parent and opens both, so
            // touching either half unlocks the whole door.
            GameObject otherHalf = doorParent.transform.Find("Tile_LOCK_RIGHT").gameObject;
            SpriteRenderer otherRenderer = otherHalf.GetComponent<SpriteRenderer>();
            otherRenderer.sprite = DoorSprites.doorSprite.updoorright;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            otherHalf.GetComponent<BoxCollider>().enabled = false;
        }

        if (spriteName == "t_081")
        {
            doorRenderer.sprite = DoorSprites.doorSprite.updoorright;
            GameObject doorParent = transform.parent.gameObject;
            doorParent.GetComponent<BoxCollider>().enabled = false;
            GameObject otherHalf = doorParent.transform.Find("Tile_LOCK_LEFT").gameObject;
            SpriteRenderer otherRenderer = otherHalf.GetComponent<SpriteRenderer>();
            otherRenderer.sprite = DoorSprites.doorSprite.updoorleft;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            otherHalf.GetComponent<BoxCollider>().enabled = false;
        }

        if (spriteName == "t_100")
        {
            doorRenderer.sprite = DoorSprites.doorSprite.leftdoor;
            // Single-piece doors also switch off the first child's collider, so the object needs
            // at least one child.
            GameObject child = transform.GetChild(0).gameObject;
            child.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }

        if (spriteName == "t_095")
        {
            doorRenderer.sprite = DoorSprites.doorSprite.rightdoor;
            GameObject child = transform.GetChild(0).gameObject;
            child.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public bool doorStatus()
    {
        return locked;
    }

    void OnTriggerEnter(Collider coll)
    {
        GameObject obj = coll.gameObject;
        if (obj.tag == "Player")
        {
            Inventory inventoryReference = obj.GetComponent<Inventory>();
            int keysLeft = inventoryReference.GetKeys();
            // A player with no keys is ignored. Otherwise the key is spent before unlocking, which
            // also plays the door sound.
            if (keysLeft > 0)
            {
                inventoryReference.AddKeys(-1);
                unlockDoor();
            }
        }
    }
}
