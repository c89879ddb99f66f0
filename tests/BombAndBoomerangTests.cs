/*
 * Checks the weapons picked up from the floor: a bomb that bursts into clouds, and a boomerang
 * that collects pickups for its thrower, turns back at its range or on a hit, and is caught only
 * by its thrower. Pickups and foes are placed in the setup callback passed to World.Players, so
 * they exist before the first frame runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BombAndBoomerangTests
{
    [Fact]
    public void ABombExplodesIntoFourCloudsThatHurtEachOtherHealthOnceButNotItsOwner()
    {
        GameObject foe = null;
        GameObject link = World.Players(false, () =>
        {
            Scenes.Pickup("Bomb", "Bomb", false).transform.position = new Vector3(4, 5, 0);
            foe = Scenes.Foe("Stalfos", "Enemy", null, new Vector3(3, 5, 0));
        });
        Host.Frames(2);
        // The player collects the bomb pickup within two frames without moving, and BombWeapon
        // becomes the z weapon.
        Assert.Equal("BombWeapon", link.GetComponent<Attack>().prefabB.name);
        Host.Frame("z");
        Host.Frames(80);
        Assert.Equal(4, World.All("BombCloud(Clone)").Length);
        Assert.Contains("bombExplosion", Host.sounds);
        // Three bombs are left after the throw.
        Assert.Equal(3, link.GetComponent<Inventory>().GetBomb());
        // The owner stays at the full 6 points even though the clouds reach it, while the Stalfos
        // is taken to 0.
        Assert.Equal(6, link.GetComponent<Health>().currentHealth);
        Assert.Equal(0, foe.GetComponent<Health>().currentHealth);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheBoomerangCollectsForItsThrowerTurnsBackAtItsRangeAndIsCaughtByTheThrower()
    {
        GameObject link = World.Players(false, () =>
        {
            Scenes.Pickup("Rupee", "rupee", false).transform.position = new Vector3(7, 5, 0);
            GameObject boomerang = Scenes.Pickup("Boomerang", "Boomerang", false);
            boomerang.transform.position = new Vector3(4, 5, 0);
            // The pickup carries the boomerang weapon prefab, so collecting it equips the
            // boomerang.
            boomerang.GetComponent<itemPrefab>().prefab = Scenes.Weapon("Boomerang");
        });
        Host.Frames(2, "right");
        Host.Frame("z");
        Host.Frames(45);
        GameObject thrown = World.One("Boomerang(Clone)");
        // The rupee at x 7 is credited to the thrower, and within 45 frames the boomerang is
        // already flying back.
        Assert.Equal(1, link.GetComponent<Inventory>().GetRupees());
        Assert.True(thrown.GetComponent<AnimationEvent>().returning);
        // It homes at returnSpeed, so it catches a thrower walking away.
        Host.Frames(120, "left");
        Assert.Empty(World.All("Boomerang(Clone)"));
        Assert.Equal(0, GameManager.gm.getCurrentInstanceAmount(1));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ABoomerangTurnsBackOnAHitAndTheOtherPlayerCannotCatchIt()
    {
        GameObject foe = null;
        GameObject link = World.Players(true, () => foe = Scenes.Foe("Stalfos", "Enemy", null, new Vector3(6, 5, 0)));
        Host.Frame();
        link.GetComponent<Attack>().equipMyWeapon(Scenes.Weapon("Boomerang"), false);
        Host.Frames(2, "right");
        Host.Frame("z");
        GameObject thrown = World.One("Boomerang(Clone)");
        // The return target is pointed at player two, so the boomerang flies home to the wrong
        // player.
        thrown.GetComponent<AnimationEvent>().returnTarget = Inventory.link2Items.gameObject;
        Host.Frames(20);
        // The hit takes the Stalfos to 1 point and turns the boomerang back at once.
        Assert.Equal(1, foe.GetComponent<Health>().currentHealth);
        Assert.True(thrown.GetComponent<AnimationEvent>().returning);
        Host.Frames(100);
        // It ends resting on player two's position but is never removed, so only its thrower can
        // catch it.
        Assert.Equal(Inventory.link2Items.transform.position, thrown.transform.position);
        Assert.True(thrown != null);
    }
}
