/*
 * Tracks hit points in half-heart units (two per heart) for players and non-players. For player 1
 * it also draws the heart bar and mirrors health into GameManager.gm. changeHealth is the path for
 * both damage and healing: it clamps to the current cap, triggers knockback, sound and multiplayer
 * loot drops on damage, and runs the death sequence at zero. addCurrentMaxHeart raises the cap,
 * reveals new heart images and heals by the added amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public bool notPlayer = true;
    public bool isPlayer1 = true;

    /// <summary>
    /// Upper bound on hearts; heartImages needs at least this many entries.
    /// </summary>
    public int maxHeart = 16;
    public int currentMaxHeart;
    public int startHeart = 3;
    public int currentHealth;
    /// <summary>
    /// -1 means start full, at startHeart hearts; any other value is used as it is.
    /// </summary>
    public int initHealth = -1;

    public const int HEALTH_PER_HEART = 2;

    public AudioClip hitSoundEffect;
    public AudioClip GameOver;

    // UI Heart
    public Image[] heartImages;
    public Sprite[] heartSprites;

    private bool died;
    /// <summary>
    /// Blocks every changeHealth call, healing included.
    /// </summary>
    public bool invincibility;

    private Animator animator;

    // Use this for initialization
    void Start()
    {
        currentMaxHeart = startHeart;
        if (initHealth == -1)
        {
            // For example, startHeart 3 gives 6 health.
            currentHealth = startHeart * HEALTH_PER_HEART;
        }
        else
        {
            currentHealth = initHealth;
        }
        initHeartBar();
        died = false;
        invincibility = false;
        animator = GetComponent<Animator>();
        if (!notPlayer && isPlayer1)
        {
            GameManager.gm.linkHealth = currentHealth;
            GameManager.gm.linkMaxHealth = currentMaxHeart * HEALTH_PER_HEART;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //////////////////////invincibility control///////////////////////////////
        if (Input.GetKeyDown("1") && !notPlayer)
        {
            invincibility = !invincibility;
        }

        if (!notPlayer && !isPlayer1)
        {
            // The second player's sprite is tinted black on every frame.
            GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 1f);
        }
    }

    void initHeartBar()
    {
        // Heart UI exists only for single-player player objects. initHeartBar hides slots from
        // startHeart up to maxHeart and fills the shown ones with the last (full) sprite.
        if (notPlayer || GameManager.gm.multiPlayer)
        {
            return;
        }
        for (int i = startHeart; i < maxHeart; i++)
        {
            heartImages[i].enabled = false;
        }

        for (int i = 0; i < startHeart; i++)
        {
            heartImages[i].sprite = heartSprites[heartSprites.Length - 1];
        }

    }

    void updateHeartBar()
    {
        Debug.Log("Updating Heart Bar");
        if (notPlayer || GameManager.gm.multiPlayer)
        {
            return;
        }

        for (int i = 1; i <= currentMaxHeart; i++)
        {

            // Heart i covers health 2i-1 and 2i, with heartSprites ordered empty, half, full. For
            // example, with health 5, hearts 1 and 2 are full. Heart 3 gives diff 1 and
            // heartSprites[1]; heart 4 gives diff 3 and heartSprites[0].
            if (i * HEALTH_PER_HEART <= currentHealth)
            {
                //full health, most common case
                heartImages[i - 1].sprite = heartSprites[heartSprites.Length - 1];
            }
            else
            {
                int healthDiff = i * HEALTH_PER_HEART - currentHealth;
                Debug.Log("healthDiff: " + healthDiff.ToString());
                if (healthDiff >= HEALTH_PER_HEART)
                {
                    // no health,dead
                    heartImages[i - 1].sprite = heartSprites[0];
                }
                else
                {
                    //some health left, half a heart
                    heartImages[i - 1].sprite = heartSprites[healthDiff % HEALTH_PER_HEART];
                }
            }
        }
    }

    private void testMemberFunctionByKeyInput()
    {
        if (Input.GetKeyDown("p"))
        {
            changeHealth(1);
        }
        if (Input.GetKeyDown("o"))
        {
            changeHealth(-1);
        }
        if (Input.GetKeyDown("i"))
        {
            addCurrentMaxHeart(1);
        }
        if (Input.GetKeyDown("u"))
        {
            addCurrentMaxHeart(1);
        }
    }

    public void changeHealth(int amount, Vector3 dir = new Vector3())
    {
        if (invincibility)
        {
            return;
        }

        // A change that would reach or pass the cap sets health exactly to the cap and skips the
        // damage effects; for example, cap 6, health 5 and +3 give 6.
        if (currentHealth + amount >= currentMaxHeart * HEALTH_PER_HEART)
        {
            currentHealth = currentMaxHeart * HEALTH_PER_HEART;
        }
        else
        {
            currentHealth += amount;
            if (amount < 0)
            {
                // Needs a Damage component here, and a PlayerDrop component on players in
                // multiplayer.
                GetComponent<Damage>().knockBackward(dir);
                if (hitSoundEffect != null)
                {
                    AudioSource.PlayClipAtPoint(hitSoundEffect, Camera.main.transform.position);
                }
                if (!notPlayer && GameManager.gm.multiPlayer)
                {
                    GetComponent<PlayerDrop>().lootDrop(Mathf.Abs(amount));
                }
            }
        }


        if (currentHealth <= 0)
        {
            // Health is floored at 0. On players the death path turns off the collider and raises
            // the sorting order so the body draws above its neighbours.
            currentHealth = 0;
            died = true;
            if (!notPlayer)
            {
                // dead
                GameManager.gm.gameEnd = true;
                animator.SetBool("linkDied", died);
                AudioSource.PlayClipAtPoint(GameOver, Camera.main.transform.position);
                // gameover 
                GetComponent<BoxCollider>().enabled = false;
                SpriteRenderer sprite = GetComponent<SpriteRenderer>();
                sprite.sortingOrder += 1;
            }
        }

        Debug.Log("change current Health: " + amount.ToString());
        if (!notPlayer && isPlayer1)
        {
            // Only player 1 feeds GameManager, whose linkFullHealth compares these values.
            GameManager.gm.linkHealth = currentHealth;
        }

        updateHeartBar();
    }

    public void addCurrentMaxHeart(int amount)
    {
        if (amount <= 0)
        {
            return;
        }
        int oldMaxHeart = currentMaxHeart;
        // The cap never exceeds maxHeart; for example, maxHeart 16, current 15 and +3 give 16.
        if (currentMaxHeart + amount >= maxHeart)
        {
            currentMaxHeart = maxHeart;
        }
        else
        {
            currentMaxHeart += amount;
        }
        Debug.Log("addHeart" + amount.ToString());

        if (!notPlayer && !GameManager.gm.multiPlayer)
        {
            // Reveals only the heart slots unlocked between the old and the new cap.
            for (int i = oldMaxHeart; i < currentMaxHeart; i++)
            {
                heartImages[i].enabled = true;
            }
        }
        if (!notPlayer && isPlayer1)
        {
            GameManager.gm.linkMaxHealth = currentMaxHeart * HEALTH_PER_HEART;
        }
        // Heals two points per requested heart, and changeHealth clamps the result to the new cap;
        // invincibility blocks this heal as well.
        changeHealth(HEALTH_PER_HEART * amount);
        updateHeartBar();
    }

    /// <summary>
    /// Non-players ignore this, so GameManager's pause leaves their vulnerability unchanged.
    /// </summary>
    public void setinvincibility(bool val) { if (notPlayer) { return; } invincibility = val; }

    public bool isDied() { return died; }

    public int getHEALTH_PER_HEART()
    {
        return HEALTH_PER_HEART;
    }

    void GameOverForLinkDie()
    {
        // Marks the game ended, then GameManager.gameOver reloads the active scene.
        GameManager.gm.gameEnd = true;
        GameManager.gm.gameOver();
    }
}
