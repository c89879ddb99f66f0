// The two scenes the game names, built as the engine would load them from the game's scene files,
// which are not part of this repository. Art and sound are blank named placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Host.AddScene("s1", BuildS1);
        Host.AddScene("customLevelCopy", BuildCustomLevel);
    }

    // One player with a sword, the camera, the HUD, the GameManager with its weapon menu, a room with a
    // Stalfos, a rupee, a key and a locked door.
    static void BuildS1()
    {
        // Made first, so when Build wakes objects in the order made, the manager's scripts get
        // Awake before any player's.
        Manager(false);
        // Player 1 starts at (4, 5), inside the 16 by 11 room centred on (8, 5), which spans x 0
        // to 16 and y -0.5 to 10.5.
        GameObject link = Player(true, new Vector3(4, 5, 0), false);
        MainCamera(new Vector3(8, 6.5f, -10), link);
        DoorArt();
        GameObject room = Make("Room", "Untagged", null, new Vector3(8, 5, 0));
        // The room's trigger box has the same 16 by 11 size as the camera's bound, and MainCamera
        // puts that bound on this centre.
        Box(room, 16, 11, true);
        RoomCheck check = room.AddComponent<RoomCheck>();
        // The spawn cloud is an Effect, so it is a prefab and gets no messages itself.
        check.enemyCloud = Effect("SpawnCloud");
        // Parented to the room, yet placed at world (12, 8), since Make sets the position after
        // the parent.
        Foe("Stalfos", "Stalfos", room, new Vector3(12, 8, 0));
        // Not dropped, so these stay in the scene with no time limit. They are placed after Pickup
        // because it leaves them at the origin.
        Pickup("Rupee", "rupee", false).transform.position = new Vector3(6, 5, 0);
        Pickup("Key", "key", false).transform.position = new Vector3(8, 5, 0);
        GameObject door = Make("Tile_LOCK", "Untagged", null, new Vector3(12, 5, 0));
        Look(door, "t_095_0");
        Box(door, 1, 1, true);
        door.AddComponent<LockDoor>();
        // The door's own box is a trigger, and this solid child spans x 12 to 13 beside it.
        // Neither has a Rigidbody, so the blocker is a fixed solid that the player's body stops
        // against.
        Box(Make("blocker", "Untagged", door, new Vector3(12.5f, 5, 0)), 1, 1, false);
    }

    // Two players racing for rupees in the custom room, which spawns enemy waves. The room sits on the
    // world origin: PlayerDrop keeps scattered rupees within ±roomRangeX/Y of it.
    static void BuildCustomLevel()
    {
        GameManager gm = Manager(true);
        GameObject link = Player(true, new Vector3(-4, 0, 0), true);
        // Player 2's objects take the suffix "2": HUD2 and Link2.
        Player(false, new Vector3(4, 0, 0), true);
        MainCamera(new Vector3(0, 1.5f, -10), link);
        GameObject room = Make("CustomRoom", "Untagged", null, Vector3.zero);
        EnemyInstantiation spawner = room.AddComponent<EnemyInstantiation>();
        // The enemies are built once as prefabs at the origin with no room. Outside the scene they
        // get no Awake, Update or physics, and serve only as originals to copy.
        spawner.keesePrefab = Prefab(Foe("Keese", "Keese", null, Vector3.zero));
        spawner.gelPrefab = Prefab(Foe("Gel", "Gel", null, Vector3.zero));
        spawner.stalfoPrefab = Prefab(Foe("Stalfos", "Stalfos", null, Vector3.zero));
        spawner.goriyaPrefab = Prefab(Foe("Goriya", "Goriya", null, Vector3.zero));
        spawner.bossPrefab = Prefab(Dragon(null, Vector3.zero));
        gm.roomCustom = room;
        gm.winAnim = Art("win");
        gm.linkWinMusic = Sound("linkWin");
        gm.shadowWinMusic = Sound("shadowWin");
        // The win texts start inactive, so nothing shows them until a script activates them.
        gm.LinkWon_text = WinText("LinkWon_text");
        gm.ShadowLinkWon_text = WinText("ShadowLinkWon_text");
    }

    /// <summary>
    /// Art and sound carry only a name, and Host.sounds records played clips by that name.
    /// </summary>
    public static Sprite Art(string name) { return new Sprite { name = name }; }
    public static AudioClip Sound(string name) { return new AudioClip { name = name }; }

    public static GameObject Make(string name, string tag, GameObject parent, Vector3 position)
    {
        // The parent is set before the position, so the position given is in world space, not
        // relative to the parent.
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.position = position;
        return go;
    }

    public static GameObject Prefab(GameObject go)
    {
        // The same object comes back, now out of the scene together with all its children.
        // Components added to it afterwards still belong to the prefab.
        Host.MakePrefab(go);
        return go;
    }

    public static BoxCollider Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        // Depth is always 1. Host tests overlap on all three axes, so two boxes meet only when
        // their centres lie within one unit on z.
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody Body(GameObject go)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        // Physics zeroes the z step of a body with frozen z, which keeps bodies on the sprite
        // plane.
        rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        return rb;
    }

    public static SpriteRenderer Look(GameObject go, string sprite)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        return renderer;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, "Untagged", parent, Vector3.zero).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject WinText(string name)
    {
        // The label shows its own name as its text.
        GameObject text = Label(name, null, name).gameObject;
        text.SetActive(false);
        return text;
    }

    public static GameManager Manager(bool multiPlayer)
    {
        GameManager gm = Make("GameManager", "Untagged", null, Vector3.zero).AddComponent<GameManager>();
        gm.multiPlayer = multiPlayer;
        GameObject menu = Make("WeaponMenu", "Untagged", null, Vector3.zero);
        gm.weaponSelectAnimator = menu.AddComponent<Animator>();
        // Eight image slots, each hidden and given an inactive frame child. That is the same count
        // as the eight items each Player's Inventory holds.
        gm.weaponImages = new Image[8];
        for (int i = 0; i < gm.weaponImages.Length; i++)
        {
            GameObject item = Make("Item" + i, "Untagged", menu, Vector3.zero);
            gm.weaponImages[i] = item.AddComponent<Image>();
            gm.weaponImages[i].enabled = false;
            Make("frame", "Untagged", item, Vector3.zero).SetActive(false);
        }
        gm.currentWeapon = Make("CurrentWeapon", "Untagged", menu, Vector3.zero).AddComponent<Image>();
        gm.currentWeapon.enabled = false;
        return gm;
    }

    public static GameObject MainCamera(Vector3 position, GameObject player)
    {
        // Host.MainCamera looks for the MainCamera tag together with a Camera component to answer
        // Camera.main.
        GameObject cam = Make("Main Camera", "MainCamera", null, position);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        CameraAudio audio = cam.AddComponent<CameraAudio>();
        audio.BGM = Sound("BGM");
        audio.gameOverClip = Sound("gameOver");
        audio.pickUpClip = Sound("pickUp");
        audio.getTreasureClip = Sound("getTreasure");
        audio.rupeeObtainClip = Sound("rupeeObtain");
        audio.swordAttackClip = Sound("swordAttack");
        cam.AddComponent<CameraMovement>().player = player;
        // What the camera shows: one room, at the sprites' depth.
        GameObject bound = Make("CameraBound", "CameraBound", cam, Vector3.zero);
        // The offset puts the bound at depth 0 and 1.5 below the camera. For s1 the camera at (8,
        // 6.5, -10) gives (8, 5, 0), the room's centre. For the custom level (0, 1.5, -10) gives
        // the origin, where the custom room sits.
        bound.transform.localPosition = new Vector3(0, -1.5f, 10);
        Box(bound, 16, 11, true);
        // Physics never moves a kinematic body, but a trigger pair needs a body on one side. With
        // this one, the bound's trigger meets boxes that have no body, such as rooms.
        Body(bound).isKinematic = true;
        bound.AddComponent<VisibleScene>();
        return cam;
    }

    // A player and its HUD: counters, weapon slots and, for player 1, the heart bar.
    public static GameObject Player(bool player1, Vector3 position, bool custom)
    {
        string suffix = player1 ? "" : "2";
        GameObject hud = Make("HUD" + suffix, "Untagged", null, Vector3.zero);
        // The custom level's rupee counter starts at "X 20/50", the others at "X 0".
        RupeeDisplayer rupees = Label("RupeeCount", hud, custom ? "X 20/50" : "X 0").gameObject.AddComponent<RupeeDisplayer>();
        rupees.player1UI = player1;
        Label("KeyCount", hud, "X 0").gameObject.AddComponent<KeyDisplay>().player1UI = player1;
        Label("BombCount", hud, "X 0").gameObject.AddComponent<BombDisplay>().player1UI = player1;

        GameObject link = Make("Link" + suffix, "Player", null, position);
        Look(link, "link");
        Body(link);
        // A solid box on a moving body makes the player stop against solids such as the door's
        // blocker. In the custom level the two players also block each other.
        Box(link, 0.9f, 0.9f, false);
        // Setting linkDied true sends GameOverForLinkDie to this object one second later, if the
        // bool is still true by then.
        Host.AddClipEvent(link.AddComponent<Animator>(), "linkDied", "GameOverForLinkDie", 1f);
        link.AddComponent<Animation>();
        Health health = link.AddComponent<Health>();
        health.notPlayer = false;
        health.isPlayer1 = player1;
        health.hitSoundEffect = Sound("hit");
        health.GameOver = Sound("linkDie");
        if (player1)
        {
            health.heartSprites = new[] { Art("heartEmpty"), Art("heartHalf"), Art("heartFull") };
            // The length reads maxHeart straight after AddComponent. Awake is held until the
            // builder ends, so this is the field's declared starting value.
            health.heartImages = new Image[health.maxHeart];
            for (int i = 0; i < health.heartImages.Length; i++)
            {
                health.heartImages[i] = Make("Heart" + i, "Untagged", hud, Vector3.zero).AddComponent<Image>();
            }
        }
        Inventory inventory = link.AddComponent<Inventory>();
        inventory.items = new GameObject[8];
        // Each player gets its own sword and bomb prefabs.
        inventory.swordPrefab = Weapon("Sword");
        inventory.bombPrefab = Weapon("BombWeapon");
        inventory.isCustom = custom;
        inventory.doorOpenClip = Sound("doorOpen");
        Attack attack = link.AddComponent<Attack>();
        // Each slot starts with its weapon sprite inactive.
        attack.UIweaponA = Slot("SlotA", hud);
        attack.UIweaponB = Slot("SlotB", hud);
        link.AddComponent<ArrowKeyMovement>();
        Collector collector = link.AddComponent<Collector>();
        collector.rupee_collection_sound_clip = Sound("rupee");
        collector.item_jingle = Sound("itemJingle");
        collector.restoreHeartPickUp = Sound("heartPickUp");
        link.AddComponent<Damage>();
        // The rupee dropped here is a dropped pickup: a prefab with a limited lifetime.
        link.AddComponent<PlayerDrop>().rupeePrefab = Pickup("Rupee", "rupee", true);
        return link;
    }

    static GameObject Slot(string name, GameObject hud)
    {
        GameObject slot = Make(name, "Untagged", hud, Vector3.zero);
        GameObject sprite = Make("weaponSprite", "Untagged", slot, Vector3.zero);
        sprite.AddComponent<Image>();
        sprite.SetActive(false);
        return slot;
    }

    // A weapon prefab: "Sword", "BombWeapon", "Boomerang" or "Arrow".
    public static GameObject Weapon(string kind)
    {
        // Tagged AttackingWeapon. Every weapon starts with the settings set here, and the branches
        // below change them per kind.
        GameObject weapon = Make(kind, "AttackingWeapon", null, Vector3.zero);
        Look(weapon, kind);
        Body(weapon);
        Box(weapon, 0.5f, 0.5f, true);
        AttackingWeapon attacking = weapon.AddComponent<AttackingWeapon>();
        attacking.weaponInstanceLimit = 2;
        attacking.meleeAttackTime = 0.2f;
        attacking.actionStopTime = 0.2f;
        // Directional sprites go in the order up, down, left, right, from SwordUp to SwordRight
        // for the sword.
        attacking.weaponSprites = new[] { Art(kind + "Up"), Art(kind + "Down"), Art(kind + "Left"), Art(kind + "Right") };
        if (kind == "Sword")
        {
            attacking.needFullHealthForRange = true;
            attacking.explosion = true;
            attacking.shotOutExplosion = true;
            Explosion hit = weapon.AddComponent<Explosion>();
            // The sword's hit effect is of type "sword".
            hit.explosionType = "sword";
            hit.explosionPrefab = Effect("SwordHit");
        }
        else if (kind == "BombWeapon")
        {
            // A bomb is never thrown: its fuse burns for meleeAttackTime, then it explodes in place.
            attacking.canShotOut = false;
            // A bomb has a 1.5 second fuse and one live bomb at a time. It uses one bomb each time
            // and has no directional sprites.
            attacking.meleeAttackTime = 1.5f;
            attacking.bombConsumption = 1;
            attacking.weaponInstanceLimit = 1;
            attacking.weaponSprites = new Sprite[0];
            attacking.explosion = true;
            Explosion blast = weapon.AddComponent<Explosion>();
            blast.damage = 2;
            blast.bombExpolsionClip = Sound("bombExplosion");
            blast.explosionPrefab = Effect("BombCloud");
            // The blast cloud is an Effect prefab given EnemyCloud and a 1 by 1 trigger box, so
            // every copy carries its own box.
            blast.explosionPrefab.AddComponent<EnemyCloud>();
            Box(blast.explosionPrefab, 1, 1, true);
        }
        else if (kind == "Boomerang")
        {
            attacking.returnAsDestroy = true;
            attacking.hasMaxDisance = true;
            attacking.maxRangeDistance = 5;
            // Its hit clip ends by turning it back.
            Host.AddClipEvent(weapon.AddComponent<Animator>(), "hitEnemy", "endHitAnimation", 0.1f);
            weapon.AddComponent<AnimationEvent>();
            weapon.AddComponent<BoomerangCollector>();
        }
        else
        {
            // Any other kind, such as "Arrow", gets rupeeConsumption 1 on top of the common
            // settings.
            attacking.rupeeConsumption = 1;
        }
        return Prefab(weapon);
    }

    // A short effect that removes itself when its clip ends.
    public static GameObject Effect(string name)
    {
        GameObject effect = Make(name, "Untagged", null, Vector3.zero);
        Look(effect, name);
        Animator animator = effect.AddComponent<Animator>();
        // The event is added before playing turns true, and the prefab never wakes, so its
        // animator is not live and no timer starts. Clone sets each copy not live and Wake makes
        // it live, which starts the event for the bool already true. Every copy is therefore sent
        // destroy 0.5 seconds after it is made.
        Host.AddClipEvent(animator, "playing", "destroy", 0.5f);
        animator.SetBool("playing", true);
        effect.AddComponent<KillOnAnimationEnd>();
        return Prefab(effect);
    }

    // A pickup: "rupee", "key", "Bomb", "RestoreHeart", ... Dropped ones vanish after a while.
    public static GameObject Pickup(string name, string tag, bool dropped)
    {
        // Made at the origin; callers place the pickups that stay in the scene.
        GameObject item = Make(name, tag, null, Vector3.zero);
        Look(item, name);
        Box(item, 0.8f, 0.8f, true);
        itemPrefab info = item.AddComponent<itemPrefab>();
        // Only dropped pickups get a limited lifetime.
        info.limitExistingTime = dropped;
        if (tag == "Bomb")
        {
            // A bomb pickup carries four bombs and the bomb weapon prefab.
            info.amount = 4;
            info.prefab = Weapon("BombWeapon");
        }
        // Dropped pickups become prefabs for copying, and the others stay in the scene.
        return dropped ? Prefab(item) : item;
    }

    // An enemy as the room holds it: "Stalfos", "Goriya", "Gel", "Keese" or "Bladetrap".
    public static GameObject Foe(string name, string tag, GameObject room, Vector3 position)
    {
        GameObject foe = Make(name, tag, room, position);
        Look(foe, name);
        Body(foe);
        Box(foe, 0.9f, 0.9f, true);
        // Setting died true sends destroy half a second later.
        Host.AddClipEvent(foe.AddComponent<Animator>(), "died", "destroy", 0.5f);
        foe.AddComponent<Animation>();
        Health health = foe.AddComponent<Health>();
        // Every common foe gets initHealth 2; the dragon gets 6.
        health.initHealth = 2;
        Enemy enemy = foe.AddComponent<Enemy>();
        // Each foe builds its own three drop prefabs.
        enemy.rupeePrefab = Pickup("Rupee", "rupee", true);
        enemy.restoreHeartPrefab = Pickup("Heart", "RestoreHeart", true);
        enemy.bombPrefab = Pickup("Bomb", "Bomb", true);
        foe.AddComponent<Damage>().isPlayer = false;
        foe.AddComponent<KillOnAnimationEnd>();
        foe.AddComponent<EnemyMovement>();
        if (tag == "Goriya")
        {
            GameObject boomerang = Weapon("Boomerang");
            // Goriya's boomerang prefab is flagged shotByEnemy.
            boomerang.GetComponent<AttackingWeapon>().shotByEnemy = true;
            foe.AddComponent<GoriyaAttack>().boomerang = boomerang;
        }
        string[] sides = { "Collider_Up", "Collider_Down", "Collider_Left", "Collider_Right" };
        Vector3[] offsets = { new Vector3(0, 0.6f, 0), new Vector3(0, -0.6f, 0), new Vector3(-0.6f, 0, 0), new Vector3(0.6f, 0, 0) };
        for (int i = 0; i < sides.Length; i++)
        {
            // The sensors sit 0.6 from the centre in world space. A foe at (12, 8) has Collider_Up
            // at (12, 8.6), spanning 8.45 to 8.75, just above the foe's own box, whose top is
            // 8.45.
            GameObject side = Make(sides[i], "Untagged", foe, position + offsets[i]);
            Box(side, 0.3f, 0.3f, true);
            // Their body is the foe's, found through the parent, so Physics never pairs them with
            // the foe's own box.
            side.AddComponent<CollideDetect>();
        }
        return foe;
    }

    // The dragon boss: it paces, and its attack clip calls shot every 2 seconds.
    public static GameObject Dragon(GameObject room, Vector3 position)
    {
        GameObject dragon = Make("Dragon", "Dragon", room, position);
        Look(dragon, "dragon");
        Body(dragon);
        Box(dragon, 1.5f, 1.5f, true);
        Animator animator = dragon.AddComponent<Animator>();
        Host.AddClipEvent(animator, "died", "destroy", 0.5f);
        Host.AddClipEvent(animator, "flashing", "stopFlashing", 1f);
        // Because attack is true and this event loops, each live copy of the dragon is sent shot
        // every 2 seconds from the moment it wakes.
        Host.AddClipEvent(animator, "attack", "shot", 2f, true);
        animator.SetBool("attack", true);
        Health health = dragon.AddComponent<Health>();
        health.initHealth = 6;
        Enemy enemy = dragon.AddComponent<Enemy>();
        // Enemy.curhealth gets the same 6 as Health.initHealth.
        enemy.curhealth = 6;
        EnemyDropping dropping = dragon.AddComponent<EnemyDropping>();
        dropping.rupeePrefab = Pickup("Rupee", "rupee", true);
        dropping.bombPrefab = Pickup("Bomb", "Bomb", true);
        // The sword and boomerang pickups carry weapon prefabs, as the bomb pickup does.
        dropping.swordPrefab = Pickup("Sword", "Sword", true);
        dropping.boomberangPrefab = Pickup("Boomerang", "Boomerang", true);
        dropping.swordPrefab.GetComponent<itemPrefab>().prefab = Weapon("Sword");
        dropping.boomberangPrefab.GetComponent<itemPrefab>().prefab = Weapon("Boomerang");
        dragon.AddComponent<Damage>().isPlayer = false;
        dragon.AddComponent<KillOnAnimationEnd>();
        dragon.AddComponent<AnimationEvent>();
        // Enemy's touch reads the facing from it; it moves nothing for a "Dragon".
        dragon.AddComponent<EnemyMovement>();
        dragon.AddComponent<DragonMove>();
        dragon.AddComponent<shotDargonBall>().ball = DragonBalls();
        return dragon;
    }

    // Three balls under a harmless mother ball, spread up, level and down.
    static GameObject DragonBalls()
    {
        GameObject mother = Make("DragonBall", "dragonBall", null, Vector3.zero);
        Body(mother);
        // The mother ball has a body but no box or sprite, so it touches nothing.
        mother.AddComponent<DragonBall>().motheBall = true;
        for (int i = 1; i <= 3; i++)
        {
            GameObject ball = Make("child" + i, "dragonBall", mother, Vector3.zero);
            Look(ball, "dragonBall");
            Body(ball);
            Box(ball, 0.4f, 0.4f, true);
            // Velocity (-4, 2 - i): i = 1 gives (-4, 1), i = 2 gives (-4, 0) and i = 3 gives (-4,
            // -1), all moving left at 4.
            ball.AddComponent<DragonBall>().vol = new Vector3(-4, 2 - i, 0);
        }
        // Prefab marks the mother and all three children.
        return Prefab(mother);
    }

    static void DoorArt()
    {
        DoorSprites art = Make("DoorSprites", "Untagged", null, Vector3.zero).AddComponent<DoorSprites>();
        art.updoorleft = Art("t_080_open");
        art.updoorright = Art("t_081_open");
        art.leftdoor = Art("t_100_open");
        art.rightdoor = Art("t_095_open");
    }
}
