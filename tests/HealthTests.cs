/*
 * Checks health and the HUD: the heart images, the counters in the race, enemy inventories leaving
 * the HUD alone, knockback with invincibility, the healing cap, hit flashing, the game over and
 * scene reload, and the debug keys. The player starts with 6 points over three hearts; as the
 * sprites show, each heart holds two points.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HealthTests
{
    [Fact]
    public void TheHeartBarShowsFullHalfAndEmptyHeartsAndHidesSlotsBeyondTheMaximum()
    {
        GameObject link = World.Players();
        Host.Frame();
        Health health = link.GetComponent<Health>();
        // Only the first three heart images are shown; the slots beyond the maximum are hidden.
        Assert.True(health.heartImages.Take(3).All(i => i.enabled));
        Assert.True(health.heartImages.Skip(3).All(i => !i.enabled));
        // 6 - 3 leaves 3 points: the first heart is full (2), the second half (1) and the third
        // empty.
        health.changeHealth(-3, Vector3.zero);
        Assert.Equal(new[] { "heartFull", "heartHalf", "heartEmpty" }, health.heartImages.Take(3).Select(i => i.sprite.name));
        // A new maximum heart enables a fourth slot and raises the health from 3 to 5 points,
        // shown as full, full, half, empty; the fifth slot stays hidden.
        health.addCurrentMaxHeart(1);
        Assert.True(health.heartImages[3].enabled);
        Assert.Equal(new[] { "heartFull", "heartFull", "heartHalf", "heartEmpty" }, health.heartImages.Take(4).Select(i => i.sprite.name));
        Assert.False(health.heartImages[4].enabled);
    }

    [Fact]
    public void CountersShowOutOfFiftyInTheRace()
    {
        World.Players(true);
        Host.Frame();
        Inventory.link2Items.AddRupees(1);
        Inventory.link2Items.AddKeys(2);
        Inventory.link2Items.addBombs(3);
        // In the race the rupee counter reads out of 50: both players show 20, and player two's 20
        // + 1 gives "21/50", while keys and bombs show plain counts.
        Assert.Equal("X 21/50", RupeeDisplayer.rupeeUI_2.GetComponent<Text>().text);
        Assert.Equal("X 2", KeyDisplay.keyUI_2.keyText.text);
        Assert.Equal("X 3", BombDisplay.bombUI_2.bombText.text);
        Assert.Equal("X 20/50", RupeeDisplayer.rupeeUI.GetComponent<Text>().text);
    }

    [Fact]
    public void AnEnemysInventoryIsNotPlayerOnesAndLeavesTheHudAlone()
    {
        Inventory enemy = null;
        // The Inventory is added to an enemy, not to a player.
        GameObject link = World.Players(false, () => enemy = Scenes.Foe("Stalfos", "Stalfos", null, new Vector3(10, 8, 0)).AddComponent<Inventory>());
        Host.Frame();
        enemy.AddRupees(3);
        enemy.AddKeys(2);
        enemy.addBombs(1);
        // Player one's inventory stays the static one, and the HUD counters stay at 0.
        Assert.Same(link.GetComponent<Inventory>(), Inventory.linkItems);
        Assert.Equal("X 0", RupeeDisplayer.rupeeUI.GetComponent<Text>().text);
        Assert.Equal("X 0", KeyDisplay.keyUI.keyText.text);
        Assert.Equal("X 0", BombDisplay.bombUI.bombText.text);
    }

    [Fact]
    public void DamageKnocksBackWithInputOffAndThePlayerInvincibleForKnockTime()
    {
        GameObject link = World.Players();
        Host.Frame();
        Health health = link.GetComponent<Health>();
        // The hit pushes along +x; holding left for 20 frames still leaves the player right of x
        // 5, with input off and invincibility on.
        health.changeHealth(-1, new Vector3(1, 0, 0));
        Assert.Equal(5, health.currentHealth);
        Assert.Contains("hit", Host.sounds);
        Host.Frames(20, "left");
        Assert.True(link.transform.position.x > 5);
        Assert.False(link.GetComponent<ArrowKeyMovement>().inputEnable);
        Assert.True(health.invincibility);
        // A second hit during the invincibility does nothing.
        health.changeHealth(-1, new Vector3(1, 0, 0));
        Assert.Equal(5, health.currentHealth);
        // After 35 more frames control is back, invincibility is off and the held left key moves
        // the player again.
        Host.Frames(35, "left");
        Assert.True(link.GetComponent<ArrowKeyMovement>().inputEnable);
        Assert.False(health.invincibility);
        Assert.True(link.GetComponent<Rigidbody>().velocity.x < 0);
    }

    [Fact]
    public void HealingStopsAtTheMaximumAndAHitEnemyFlashes()
    {
        GameObject foe = null;
        GameObject link = World.Players(false, () => foe = Scenes.Foe("Stalfos", "Enemy", null, new Vector3(10, 2, 0)));
        Host.Frame();
        Health health = link.GetComponent<Health>();
        // 6 - 2 + 5 would be 9, but healing stops at 6.
        health.changeHealth(-2, Vector3.zero);
        health.changeHealth(5, Vector3.zero);
        Assert.Equal(6, health.currentHealth);
        foe.GetComponent<Health>().changeHealth(-1, Vector3.zero);
        Assert.True(foe.GetComponent<Animation>().IsPlaying("enemyFlashing"));
        Assert.True(link.GetComponent<Animation>().IsPlaying("damage_flashing"));
    }

    [Fact]
    public void AtZeroHealthTheGameEndsAndTheDeathClipReloadsTheScene()
    {
        // The world is built empty and scene s1 loaded through Host, so the reload has a scene to
        // return to.
        World.Build(() => { });
        Scenes.Register();
        Host.LoadScene("s1");
        Host.Frame();
        GameObject link = Inventory.linkItems.gameObject;
        // Six points take the player to 0, ending the game, starting the death animation and
        // turning off its collider.
        link.GetComponent<Health>().changeHealth(-6, new Vector3(1, 0, 0));
        Assert.True(GameManager.gm.gameEnd);
        Assert.True(link.GetComponent<Animator>().GetBool("linkDied"));
        Assert.False(link.GetComponent<BoxCollider>().enabled);
        // Holding right during death does nothing because movement is disabled, and gameOver plays
        // only once.
        Host.Frames(10, "right");
        Assert.False(link.GetComponent<ArrowKeyMovement>().enabled);
        Assert.Equal(1, Host.sounds.Count(s => s == "gameOver"));
        Assert.Contains("linkDie", Host.sounds);
        // Within 45 frames the death clip has removed the player; one frame later s1 is active
        // again with a new player at 6 points and gameEnd cleared.
        Host.Frames(45);
        Assert.True(link == null);
        Host.Frame();
        Assert.Equal("s1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(6, Inventory.linkItems.GetComponent<Health>().currentHealth);
        Assert.False(GameManager.gm.gameEnd);
    }

    [Fact]
    public void DebugKeyTwoHurtsPlayerOneAndKeyOneFillsTheInventoryAndTogglesInvincibility()
    {
        GameObject link = World.Players();
        Host.Frame();
        // Debug key 2 takes one point from player one; 60 frames pass before key 1 is pressed.
        Host.Frame("2");
        Health health = link.GetComponent<Health>();
        Assert.Equal(5, health.currentHealth);
        Host.Frames(60);
        Host.Frame("1");
        Inventory inventory = link.GetComponent<Inventory>();
        Assert.True(health.invincibility);
        // Key 1 sets these exact rupee, key and bomb counts, updates the HUD, equips BombWeapon
        // and turns invincibility on.
        Assert.Equal(494495, inventory.GetRupees());
        Assert.Equal(1000, inventory.GetKeys());
        Assert.Equal(1000, inventory.GetBomb());
        Assert.Equal("X 1000", KeyDisplay.keyUI.keyText.text);
        Assert.Equal("BombWeapon", link.GetComponent<Attack>().prefabB.name);
        Host.Frame();
        // A second press of key 1 turns invincibility off, and itemsSize then reads 1.
        Host.Frame("1");
        Assert.False(health.invincibility);
        Assert.Equal(1, inventory.itemsSize);
        Assert.Empty(Host.errors);
    }
}
