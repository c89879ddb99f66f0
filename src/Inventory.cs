/*
 * Holds a character's rupees, keys, bombs and weapon list, and registers player objects in static
 * slots that GameManager and the HUD displays read. The Health component on the same object
 * decides which player this is, so every counter change goes to the matching player-1 or player-2
 * display. addItem routes weapons into Attack's A or B slot. In single player it also appends them
 * to items and to GameManager's weapon-select UI.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    /// <summary>
    /// Set in Awake from the Health flags; GameManager.Update reads them to find the players.
    /// </summary>
    public static Inventory linkItems = null;
    public static Inventory link2Items = null;
    public int rupee_count = 0;
    public int key_count = 0;
    public int bomb_count = 0;
    public bool haveSword = false;
    public bool haveBow = false;

    public AudioClip doorOpenClip;
    public GameObject[] items;
    public GameObject swordPrefab;
    public GameObject bombPrefab;
    public Health health;
    public bool isCustom;
    /// <summary>
    /// Index in items of the weapon placed in B on the first pickup; it stays -1 until then.
    /// </summary>
    public int currentBwesponIdx=-1;
       /// <summary>
       /// Count of filled entries in items, mirrored to GameManager.weaponSize.
       /// </summary>
       public int itemsSize=0;





    private Attack attack;

    private void Awake()
    {
        // Registering in Awake lets GameManager.Update find the players on the first frame; this
        // requires a Health component on the same object.
        health = GetComponent<Health>();
        if (!health.notPlayer && health.isPlayer1)
        {
            linkItems = this;
        }
        else if (!health.notPlayer && !health.isPlayer1)
        {
            link2Items = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        attack = GetComponent<Attack>();
        if (swordPrefab != null)
        {
            Debug.Log("equip init weapon");
            // The starting sword goes straight into slot A.
            addItem(swordPrefab, 0);
        }
        if (isCustom)
        {
            rupee_count = 20;
        }

    }


    // Update is called once per frame
    void Update()
    {

        if (!this.GetComponent<BoxCollider>().enabled)
        {
            // While the collider is off, this object's position is published as the door exit
            // point; every Inventory does this, not only players.
            GameManager.gm.linkExitDoorPos = transform.position;
        }

        // Key 1 sets large counts, then adds one of each so the displays refresh. The first time,
        // it also lists the bomb as a B item for the owning player.
        if (Input.GetKeyDown("1"))
        {
            rupee_count = 494494;
            key_count = 999;
            bomb_count = 999;
            addBombs(1);
            AddKeys(1);
            AddRupees(1);
            if (GetComponent<Collector>().firstTimeGetBomb)
            {
                if (health.isPlayer1)
                {
                    linkItems.addItem(bombPrefab, 1);
                    GetComponent<Collector>().firstTimeGetBomb = false;

                }
                else
                {
                    link2Items.addItem(bombPrefab, 1);
                    GetComponent<Collector>().firstTimeGetBomb = false;
                }
            }
        }
    }

    // Add rupees to the inventory
    public void AddRupees(int num_rupees)
    {
        rupee_count += num_rupees;
        if (!health.notPlayer && health.isPlayer1)
        {
            // Players refresh their HUD; non-players only change the count.
            RupeeDisplayer.rupeeUI.updateRupeeUI(rupee_count);
        }
        else if (!health.notPlayer && !health.isPlayer1)
        {
            RupeeDisplayer.rupeeUI_2.updateRupeeUI(rupee_count);
        }
    }

    // Return the number of rupees in the inventory
    public int GetRupees()
    {
        return rupee_count;
    }

    // Add keys to the inventory
    public void AddKeys(int num_keys)
    {
        key_count += num_keys;
        if (!health.notPlayer && health.isPlayer1)
        {
            KeyDisplay.keyUI.updateKeyUI(key_count);
        }
        else if (!health.notPlayer && !health.isPlayer1)
        {
            KeyDisplay.keyUI_2.updateKeyUI(key_count);
        }
        // A negative key change plays the door sound; LockDoor spends one key per unlock.
        if (num_keys < 0 && doorOpenClip != null)
        {
            AudioSource.PlayClipAtPoint(doorOpenClip, Camera.main.transform.position);
        }
    }

    // Return the number of keys in the inventory
    public int GetKeys()
    {
        return key_count;
    }

    public void addBombs(int num_bombs)
    {
        bomb_count += num_bombs;
        if (!health.notPlayer && health.isPlayer1)
        {
            Debug.Log("Link1 pick bomb");
            BombDisplay.bombUI.updateBombUI(bomb_count);
        }
        else if (!health.notPlayer && !health.isPlayer1)
        {
            Debug.Log("Link2 pick bomb");
            BombDisplay.bombUI_2.updateBombUI(bomb_count);
        }
    }

    public int GetBomb()
    {
        return bomb_count;
    }


    public void pickUpSword()
    {
        haveSword = true;
    }


    public void pickUpBow()
    {
        haveBow = true;
    }

    //position: 0: A weapon 1: B weapon
    public bool addItem(GameObject prefab, int position = 1)
    {
        if (prefab == null)
        {
            return false;
        }
        // Position 0 replaces the A weapon without touching items or the UI.
        if (position == 0)
        {
            // A
            attack.equipMyWeapon(prefab, true);
            swordPrefab = prefab;

            return true;
        }
        else if (position == 1 && attack.getEmptyWeaponPosition() == 1 && !GameManager.gm.multiPlayer)
        {
            // B weapon is empty
            attack.equipMyWeapon(prefab, false);
            
            // In single player, the first B weapon is equipped and shown as current, then falls
            // through and is appended like the rest. It lands at index itemsSize; for example, an
            // empty list gives index 0 and weaponSize 1.
            currentBwesponIdx = itemsSize;
            GameManager.gm.currentWeaponIdx = currentBwesponIdx;

            GameManager.gm.weaponSize = itemsSize+1;
            GameManager.gm.currentWeapon.enabled = true;
            GameManager.gm.currentWeapon.sprite = prefab.GetComponent<SpriteRenderer>().sprite;
            
        }
        else if (position == 1 && GameManager.gm.multiPlayer)
        {
            // In multiplayer a B weapon is only equipped, never listed.
            attack.equipMyWeapon(prefab, false);
            return true;
        }

        // Any position other than 0, 1 also reaches here. Appending needs items to have more than
        // itemsSize slots.
        items[itemsSize] = prefab;

        GameManager.gm.addWeaponToUI(prefab, itemsSize);
        itemsSize++;
            GameManager.gm.weaponSize = itemsSize;

        return true;
    }


    public GameObject getPrefab(int idx)
    {
        // idx must be a valid items index; GameManager passes currentSelectedIdx.
        return items[idx];
    }
}
