/*
 * Drives the player's attacks through the Host frame loop and then checks the world: the sword
 * thrust and its flying shot, the cost check for weapons fired with z, the per-player instance
 * counters in GameManager, and player two's controls. Each test builds a fresh world with
 * World.Players, feeds key names to Host.Frame or Host.Frames, and reads positions, sprites,
 * velocities and counters from the spawned clones.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AttackTests
{
    [Fact]
    public void XThrustsTheSwordAheadWithItsSpriteAndItFliesAtFullHealth()
    {
        GameObject link = World.Players();
        // Three "right" frames turn the player to face right, so the sword that appears on "x"
        // must sit 0.8 units to the right with the SwordRight sprite.
        Host.Frames(3, "right");
        Host.Frame("x");
        GameObject sword = World.One("Sword(Clone)");
        Assert.Equal(link.transform.position + new Vector3(0.8f, 0, 0), sword.transform.position);
        Assert.Equal("SwordRight", sword.GetComponent<SpriteRenderer>().sprite.name);
        GameObject slotA = link.GetComponent<Attack>().UIweaponA.transform.Find("weaponSprite").gameObject;
        Assert.True(slotA.activeSelf);
        Assert.Equal("Sword", slotA.GetComponent<Image>().sprite.name);
        // The player stands still for actionStopTime (0.2 s), then the sword flies.
        Host.Frames(5, "right");
        // In these tests counter 0 tracks swords: one sword is counted while the player is still
        // locked in place.
        Assert.Equal(1, GameManager.gm.getCurrentInstanceAmount(0));
        Assert.False(link.GetComponent<ArrowKeyMovement>().inputEnable);
        Host.Frames(10, "right");
        Assert.True(link.GetComponent<ArrowKeyMovement>().inputEnable);
        // The velocity is compared to four decimal places because it comes out of float physics.
        Assert.Equal(8f, sword.GetComponent<Rigidbody>().velocity.x, 4);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void BelowFullHealthTheSwordIsRemovedInsteadOfFlying()
    {
        GameObject link = World.Players();
        Host.Frame();
        // One point below the maximum is enough to stop the flight; the 60 frames pass after the
        // hit before x is pressed.
        link.GetComponent<Health>().changeHealth(-1, Vector3.zero);
        Host.Frames(60);
        Host.Frame("x");
        Host.Frames(5);
        // Five frames after the press the sword still exists; ten frames later it is gone and its
        // counter is back to 0, so it was removed instead of launched.
        Assert.Single(World.All("Sword(Clone)"));
        Host.Frames(10);
        Assert.Empty(World.All("Sword(Clone)"));
        Assert.Equal(0, GameManager.gm.getCurrentInstanceAmount(0));
    }

    [Fact]
    public void InTheRaceEachPlayersSwordFliesAtThatPlayersOwnFullHealth()
    {
        World.Players(true);
        Host.Frame();
        Health first = Inventory.linkItems.health, second = Inventory.link2Items.health;
        // Returns the owners of the swords that are moving, as "1" or "2" joined by commas, so a
        // single string shows whose sword flew.
        string Flying() => string.Join(",", World.All("Sword(Clone)").Where(s => s.GetComponent<Rigidbody>().velocity.magnitude > 0).Select(s => s.GetComponent<AttackingWeapon>().shotByPlayer1 ? "1" : "2"));
        second.changeHealth(-1, Vector3.zero);
        Host.Frames(60);
        // "x" and "]" in the same frame make both players attack at once; only player one is at
        // full health here.
        Host.Frame("x", "]");
        Host.Frames(15);
        Assert.Equal("1", Flying());
        Host.Frames(60);
        // The health states swap: player one drops below full and player two heals back to full,
        // so now only "2" should fly.
        first.changeHealth(-1, Vector3.zero);
        second.changeHealth(1, Vector3.zero);
        Host.Frames(60);
        Host.Frame("x", "]");
        Host.Frames(15);
        Assert.Equal("2", Flying());
    }

    [Fact]
    public void CostsAreCheckedOnThePressAndPaidWhenTheWeaponStarts()
    {
        GameObject link = World.Players();
        Host.Frame();
        Inventory inventory = link.GetComponent<Inventory>();
        link.GetComponent<Attack>().equipMyWeapon(Scenes.Weapon("Arrow"), false);
        // With no rupees, pressing z spawns no arrow.
        Host.Frame("z");
        Assert.Empty(World.All("Arrow(Clone)"));
        inventory.AddRupees(3);
        Host.Frame();
        Host.Frame("z");
        Assert.Single(World.All("Arrow(Clone)"));
        // In the frame of the press the count is still 3; it drops to 2 one frame later, when the
        // arrow starts.
        Assert.Equal(3, inventory.GetRupees());
        Host.Frame();
        Assert.Equal(2, inventory.GetRupees());
        Assert.Equal("X 2", RupeeDisplayer.rupeeUI.GetComponent<Text>().text);
        // Two arrows at most are out at once.
        Host.Frames(12);
        Host.Frame("z");
        Host.Frames(12);
        Host.Frame("z");
        Host.Frame();
        Assert.Equal(2, World.All("Arrow(Clone)").Length);
        Assert.Equal(2, GameManager.gm.getCurrentInstanceAmount(1));
        Assert.Equal(1, inventory.GetRupees());
    }

    [Fact]
    public void PlayerTwoUsesBracketsAndItsWeaponIsTintedBlack()
    {
        World.Players(true);
        Host.Frame();
        // "]" is player two's attack key; its sword is not marked as shot by player one and its
        // red channel is 0.
        Host.Frame("]");
        GameObject sword = World.One("Sword(Clone)");
        Assert.False(sword.GetComponent<AttackingWeapon>().shotByPlayer1);
        Assert.Equal(0f, sword.GetComponent<SpriteRenderer>().color.r);
        Host.Frame();
        // The false argument reads player two's counter.
        Assert.Equal(1, GameManager.gm.getCurrentInstanceAmount(0, false));
    }
}
