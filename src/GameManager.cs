/*
 * Central game controller reached through the static gm. It tracks the pause, weapon-select and
 * match-end flags, per-player health mirrors and item-instance counters, and it drives the
 * weapon-select UI. Each frame Update resolves the two player objects from Inventory's statics and
 * runs getInput, which toggles the pause or the weapon menu and sets Time.timeScale. Update then
 * freezes the players while paused, checks the rupee win condition in multiplayer and switches
 * scenes on keys 3 and 4. Other scripts read and adjust the instance counters through the getters
 * and changeInstanceAmount, and Inventory fills the weapon slots through addWeaponToUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static handle that other scripts use as GameManager.gm; it is assigned in Awake.
    /// </summary>
    public static GameManager gm = null;

    // Game control mechanism
    public bool multiPlayer = false;
    public bool gamePaused = false;
    public bool gameEnd = false;
    /// <summary>
    /// True while the weapon menu is open; shift cannot toggle gamePaused then, and Return closes
    /// the menu and the pause together.
    /// </summary>
    public bool gameWeaponSelecting = false;

    public int linkHealth;
    public int linkMaxHealth;
    /// <summary>
    /// The A/B limit and current-count pairs are selected by position 0 and 1 in getInstanceLimit,
    /// getCurrentInstanceAmount and changeInstanceAmount; the _Link2 set serves the second player.
    /// </summary>
    public int prefabAInstanceLimit;
    public int prefabBInstanceLimit;
    public int currentPrefabAInsAmount;
    public int currentPrefabBInsAmount;

    public int prefabAInstanceLimit_Link2;
    public int prefabBInstanceLimit_Link2;
    public int currentPrefabAInsAmount_Link2;
    public int currentPrefabBInsAmount_Link2;

    // PVP game control mechanism
    public Vector3 linkEnterDoorPos;
    public Vector3 linkEnterDoorVelocity;
    /// <summary>
    /// Inventory writes linkExitDoorPos each frame its BoxCollider is disabled, and
    /// linkReachDoorOtherSide measures it against linkEnterDoorPos.
    /// </summary>
    public Vector3 linkExitDoorPos;

    public GameObject Link;
    public GameObject Link2;
    public GameObject roomCustom;
    public Sprite winAnim;
    public AudioClip shadowWinMusic;
    public AudioClip linkWinMusic;
    public GameObject LinkWon_text;
    public GameObject ShadowLinkWon_text;

    // Weapon select UI
    public Animator weaponSelectAnimator;
    public Image[] weaponImages;
    public Image currentWeapon;
    /// <summary>
    /// -1 means no B weapon is equipped; Inventory.addItem sets it on the first B pickup and the Z
    /// key in getInput updates it.
    /// </summary>
    public int currentWeaponIdx = -1;
    /// <summary>
    /// Slot the highlight frame sits on; it can be -1, which switchSelectFrame handles separately.
    /// </summary>
    public int currentSelectedIdx;
    /// <summary>
    /// Number of filled weapon slots, set by Inventory.addItem; the highlight wraps modulo this
    /// value.
    /// </summary>
    public int weaponSize;



    void Awake()
    {
        // First instance becomes gm; a later duplicate destroys its own GameObject and gm stays.
        if (gm == null)
        {
            gm = this;
        }
        else if (gm != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Link == null)
        {
            // Link is looked up lazily because Inventory registers its statics in its own Awake;
            // this assumes a player-1 Inventory exists in the scene.
            Link = Inventory.linkItems.gameObject;
        }

        // Link2 is only looked up in multiplayer, so the single-player paths must cope with a null
        // Link2.
        if (Link2 == null && multiPlayer)
        {
            Link2 = Inventory.link2Items.gameObject;
        }

        // getInput runs before the pause block, so a pause toggled this frame takes effect at
        // once.
        getInput();

        // While paused, the players lose input and become invincible on every frame; getInput
        // restores them only on the frame the pause ends.
        if (gamePaused == true)
        {
            Link.GetComponent<ArrowKeyMovement>().inputEnable = false;
            Link.GetComponent<Health>().setinvincibility(true);
            if (Link2 != null)
            {
                Link2.GetComponent<ArrowKeyMovement>().inputEnable = false;
                Link2.GetComponent<Health>().setinvincibility(true);
            }
        }

        if (multiPlayer)
        {
            // This is checked first, so player 2 wins whenever both conditions hold. For example,
            // Link at 0 rupees and Link2 at 60 rupees means Link2 wins. The check repeats every
            // frame after the match ends, so multiGameEnd keeps being called until the reload.
            if (Link.GetComponent<Inventory>().rupee_count <= 0 || Link2.GetComponent<Inventory>().rupee_count > 50)
            {
                multiGameEnd(Link2);
            }
            else if (Link.GetComponent<Inventory>().rupee_count > 50 || Link2.GetComponent<Inventory>().rupee_count <= 0)
            {
                multiGameEnd(Link);
            }
        }

        if (multiPlayer == false)
        {
            // Key 4 in single player sets multiPlayer and loads customLevelCopy; key 3 in
            // multiplayer does the reverse with s1.
            if (Input.GetKeyDown("4"))
            {
                multiPlayer = true;
                SceneManager.LoadScene("customLevelCopy");
            }
        }

        if (multiPlayer)
        {
            if (Input.GetKeyDown("3"))
            {
                multiPlayer = false;
                SceneManager.LoadScene("s1");
            }
        }
    }

    public void gameOver()
    {
        // Invoke with a zero delay defers reloadLevel instead of calling it inline.
        Invoke("reloadLevel", 0f);

    }

    /// <summary>
    /// Stops the enemies and both players, swaps the winner's sprite to winAnim and hands the music
    /// to CameraAudio's end clip. The gameEnd guard plays the win music and banner once, although
    /// Update calls this every frame. Each call still schedules a reloadLevel five seconds later.
    /// </summary>
    public void multiGameEnd(GameObject winner)
    {
        roomCustom.GetComponent<EnemyInstantiation>().destoyAllChild();
        roomCustom.GetComponent<EnemyInstantiation>().enabled = false;
        Link.GetComponent<ArrowKeyMovement>().inputEnable = false;
        Link2.GetComponent<ArrowKeyMovement>().inputEnable = false;
        Link.GetComponent<Animator>().enabled = false;
        Link2.GetComponent<Animator>().enabled = false;
        winner.GetComponent<SpriteRenderer>().sprite = winAnim;
        Camera.main.GetComponent<AudioSource>().clip = null;
        Camera.main.GetComponent<CameraAudio>().playEndClip = true;
        if (winner == Link && !gameEnd)
        {
            AudioSource.PlayClipAtPoint(linkWinMusic, Camera.main.transform.position);
            gameEnd = true;
            LinkWon_text.SetActive(true);
        }
        else if (winner == Link2 && !gameEnd)
        {
            AudioSource.PlayClipAtPoint(shadowWinMusic, Camera.main.transform.position);
            gameEnd = true;
            ShadowLinkWon_text.SetActive(true);

        }
        Invoke("reloadLevel", 5f);
    }


    public void reloadLevel()
    {
        gameEnd = false;
        // Reloading by the active scene's name restarts whichever level is currently loaded.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public bool linkFullHealth()
    {

        // True only on an exact match of the values that Health mirrors for player 1.
        return linkHealth == linkMaxHealth;
    }

    public bool linkReachDoorOtherSide()
    {
        // True once the entry and exit points are at least 5 units apart; for example, (0,0,0) and
        // (0,6,0) give 6.
        return Mathf.Abs(Vector3.Distance(linkExitDoorPos, linkEnterDoorPos)) >= 5;
    }

    public void cheat()
    {

    }

    public void LinkReportToGM(Transform linkTrans, bool isPlayer1 = true)
    {
        // Stores the reporting transform's GameObject as Link.
        Link = linkTrans.gameObject;
    }

    // ——————————————————————————————————————Item Control—————————————————————————————————————————————//
    // Instance Control
    public int getInstanceLimit(int position, bool isPlayer1 = true)
    {
        // Positions other than 0 and 1 fall through to -1, both here and in
        // getCurrentInstanceAmount.
        if (isPlayer1)
        {
            if (position == 0)
            {
                return prefabAInstanceLimit;
            }
            else if (position == 1)
            {
                return prefabBInstanceLimit;
            }
        }
        else
        {
            if (position == 0)
            {
                return prefabAInstanceLimit_Link2;
            }
            else if (position == 1)
            {
                return prefabBInstanceLimit_Link2;
            }
        }
        return -1;
    }

    public int getCurrentInstanceAmount(int position, bool isPlayer1 = true)
    {
        if (isPlayer1)
        {
            if (position == 0)
            {
                return currentPrefabAInsAmount;
            }
            else if (position == 1)
            {
                return currentPrefabBInsAmount;
            }
        }
        else
        {
            if (position == 0)
            {
                return currentPrefabAInsAmount_Link2;
            }
            else if (position == 1)
            {
                return currentPrefabBInsAmount_Link2;
            }
        }
        return -1;
    }

    public void changeInstanceAmount(int position, int amount, float delay = 0f, bool isPlayer1 = true)
    {
        // The amount is added by a coroutine after delay seconds, so negative values lower the
        // count and unknown positions change nothing.
        StartCoroutine(delayChangeInstanceAmount(position, amount, delay, isPlayer1));
    }

    IEnumerator delayChangeInstanceAmount(int position, int amount, float time = 0f, bool isPlayer1 = true)
    {
        // WaitForSeconds uses scaled time, so while Time.timeScale is 0 during a pause the change
        // waits until the game resumes.
        yield return new WaitForSeconds(time);
        if (isPlayer1)
        {
            if (position == 0)
            {
                currentPrefabAInsAmount += amount;
            }
            else if (position == 1)
            {
                currentPrefabBInsAmount += amount;
            }
        }
        else
        {
            if (position == 0)
            {
                currentPrefabAInsAmount_Link2 += amount;
            }
            else if (position == 1)
            {
                currentPrefabBInsAmount_Link2 += amount;
            }
        }
    }

    // Link movement control
    public void linkStopForTime(float time, bool isPlayer1)
    {
        if (isPlayer1)
        {
            // Zeroing the Rigidbody velocity stops any drift before the input is locked.
            Link.GetComponent<Rigidbody>().velocity = Vector3.zero;
            StartCoroutine(disableLinkMoveMovement(time));
        }
        else
        {
            Link2.GetComponent<Rigidbody>().velocity = Vector3.zero;
            StartCoroutine(disableLink2MoveMovement(time));
        }
    }

    /// <summary>
    /// Input comes back when this timer ends, so with overlapping calls the earliest-ending timer
    /// frees the player.
    /// </summary>
    IEnumerator disableLinkMoveMovement(float time, GameObject gameObject = null)
    {
        Link.GetComponent<ArrowKeyMovement>().inputEnable = false;
        yield return new WaitForSeconds(time);
        Link.GetComponent<ArrowKeyMovement>().inputEnable = true;
    }

    IEnumerator disableLink2MoveMovement(float time, GameObject gameObject = null)
    {
        Link2.GetComponent<ArrowKeyMovement>().inputEnable = false;
        yield return new WaitForSeconds(time);
        Link2.GetComponent<ArrowKeyMovement>().inputEnable = true;
    }

    private void getInput()
    {
        // Game pause control
        bool pausedBeforeInput = gamePaused;

        if (Input.GetKeyDown("left shift") || Input.GetKeyDown("right shift"))
        {
            // Shift cannot unpause while the weapon menu is open, because the menu controls the
            // pause.
            if (!gameWeaponSelecting)
            {
                gamePaused = !gamePaused;
            }
        }

        // Zelda weapon changing
        if (Input.GetKeyDown("return"))
        {
            gameWeaponSelecting = !gameWeaponSelecting;
            // "selecting" is set true even when the menu closes; the !gameWeaponSelecting block
            // below resets it to false in the same call.
            weaponSelectAnimator.SetBool("selecting", true);

            // restore
            currentSelectedIdx = currentWeaponIdx;
            // Reopening the menu puts the frame on the equipped weapon; with nothing equipped in B
            // (-1) no frame is shown.
            setSelectFrame(currentSelectedIdx);


            // pause
            if (gameWeaponSelecting)
            {
                gamePaused = true;
            }
            else
            {
                gamePaused = false;
            }
        }



        // game pause effect
        if (gamePaused == true)
        {
            // timeScale 0 stops physics and scaled timers, including the WaitForSeconds coroutines
            // in this class.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;

        }

        if (!gameWeaponSelecting)
        {
            if (weaponSelectAnimator != null)
            {
                weaponSelectAnimator.SetBool("selecting", false);
            }
        }
        else
        {
            // Releasing an arrow moves the frame one slot; right wins if both arrows are released
            // in the same frame.
            if (Input.GetKeyUp("left") || Input.GetKeyUp("right"))
            {
                if (Input.GetKeyUp("right"))
                {
                    switchSelectFrame(1);
                }
                else
                {
                    switchSelectFrame(-1);
                }
            }
        }

        // select weapon by pressing Z
        if (gameWeaponSelecting && Input.GetKeyUp("z") && currentSelectedIdx >= 0)
        {
            // Z equips the highlighted slot only while the menu is open and a slot is highlighted.
            // It always goes to player 1, through Inventory.linkItems and Link.
            currentWeapon.sprite = weaponImages[currentSelectedIdx].sprite;
            GameObject prefab = Inventory.linkItems.getPrefab(currentSelectedIdx);
            Link.GetComponent<Attack>().equipMyWeapon(prefab, false);
            currentWeaponIdx = currentSelectedIdx;
        }

        // resume everything when unpause
        if (pausedBeforeInput != gamePaused)
        {
            // Only the change from paused to running restores input and vulnerability; the lock in
            // Update stops as soon as gamePaused clears.
            if (gamePaused == false)
            {
                Link.GetComponent<ArrowKeyMovement>().inputEnable = true;
                Link.GetComponent<Health>().setinvincibility(false);
                if (Link2 != null)
                {
                    Link2.GetComponent<ArrowKeyMovement>().inputEnable = true;
                    Link2.GetComponent<Health>().setinvincibility(false);
                }
            }
        }
    }

    public bool addWeaponToUI(GameObject prefab, int idx)
    {
        // Weapon slots are not shown in multiplayer. idx must index weaponImages.
        if (prefab == null || multiPlayer)
        {
            return false;
        }
        else
        {
            // add sprite
            weaponImages[idx].enabled = true;
            weaponImages[idx].sprite = prefab.GetComponent<SpriteRenderer>().sprite;



            return true;
        }
    }

    public void switchSelectFrame(int next)
    {
        // With no selection (-1), an arrow press leaves currentSelectedIdx and the frames
        // unchanged.
        int temp = currentSelectedIdx;
        if (currentSelectedIdx == -1)
        {
            temp = 0;

        }
        else
        {
            // The next slot's frame is lit before the current one is hidden. For example, with
            // weaponSize 3, current slot 2 and next +1, slot 0 lights up and slot 2 goes dark.
            weaponImages[modFunction(temp + next, weaponSize)].transform.Find("frame").gameObject.SetActive(true);
            weaponImages[temp].transform.Find("frame").gameObject.SetActive(false);

            currentSelectedIdx = modFunction(temp + next, weaponSize);
            Debug.Log("weaponsize: " + weaponSize.ToString());
            // This raw % value can be negative, such as (0 - 1) % 3 = -1, unlike the modFunction
            // result.
            Debug.Log("idx: " + ((temp + next) % weaponSize).ToString());
            Debug.Log("modFunction(temp + next, weaponSize) " + modFunction(temp + next, weaponSize).ToString());
            Debug.Log("currentWeaponIdx " + currentWeaponIdx.ToString());
            Debug.Log("currentSelectedIdx " + currentSelectedIdx.ToString());
        }
    }

    public void setSelectFrame(int idx)
    {
        // Clears the frames of all weaponSize slots, then lights only idx; a negative idx leaves
        // none lit.
        for (int i = 0; i < weaponSize; i++)
        {
            weaponImages[i].transform.Find("frame").gameObject.SetActive(false);
        }
        if (idx >= 0)
        {
            weaponImages[idx].transform.Find("frame").gameObject.SetActive(true);
        }
    }

    int modFunction(int a, int b)
    {
        // Wraps into 0..b-1 even for negative a: modFunction(-1, 3) takes -1 % 3 = -1 and adds 3
        // to give 2. b must not be zero.
        if (a % b < 0) return a % b + b;
        else return a % b;
    }
}
