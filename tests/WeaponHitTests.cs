using UnityEngine;
using Xunit;

/// <summary>
/// Checks weapons after launch: a thrown sword hitting and knocking back a foe, the rules for hits
/// between two players, stunning with damageBound, and removal of weapons that leave the view or
/// pass their range. Thrown spawns a weapon from its template, sets its owner and aims it. The
/// checks then read Health, Damage and GameManager's instance count for slot 0.
/// </summary>
public class WeaponHitTests
{
    static GameObject Thrown(string kind, bool byPlayer1, Vector3 position, Vector2 direction)
    {
        GameObject weapon = Object.Instantiate(Scenes.Weapon(kind), position, Quaternion.identity);
        weapon.GetComponent<AttackingWeapon>().shotByPlayer1 = byPlayer1;
        weapon.GetComponent<AttackingWeapon>().setDirection(direction);
        return weapon;
    }

    [Fact]
    public void AFlyingSwordHurtsAndKnocksBackAnEnemyThenGoesWithOneHitEffect()
    {
        GameObject stalfos = null;
        GameObject link = World.Players(false, () => stalfos = Scenes.Foe("Stalfos", "Enemy", null, new Vector3(8, 5, 0)));
        // Facing right and pressing x throws the sword from the player's start at the Stalfos at x
        // 8.
        Host.Frames(2, "right");
        Host.Frame("x");
        Host.Frames(30);
        // The foe drops to 1 health and is knocked back past 8.1. The sword leaves exactly one hit
        // effect, and the slot count returns to 0.
        Assert.Equal(1, stalfos.GetComponent<Health>().currentHealth);
        Assert.True(stalfos.GetComponent<Damage>().KnockingBack);
        Assert.True(stalfos.transform.position.x > 8.1f);
        Assert.Empty(World.All("Sword(Clone)"));
        Assert.Single(World.All("SwordHit(Clone)"));
        Assert.Equal(0, GameManager.gm.getCurrentInstanceAmount(0));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AWeaponNeverHurtsItsThrowerAndHurtsTheOtherPlayerTwiceAsHard()
    {
        GameObject link = World.Players(true);
        GameObject link2 = Inventory.link2Items.gameObject;
        Host.Frame();
        // Both arrows count as player one's. The arrow on player one leaves health at 6, while the
        // one on player two takes 2, from 6 to 4.
        Thrown("Arrow", true, link.transform.position, new Vector2(1, 0));
        Thrown("Arrow", true, link2.transform.position, new Vector2(1, 0));
        Host.Frames(2);
        Assert.Equal(6, link.GetComponent<Health>().currentHealth);
        Assert.Equal(4, link2.GetComponent<Health>().currentHealth);
    }

    [Fact]
    public void ADamageBoundWeaponStunsInsteadOfHurting()
    {
        GameObject foe = null;
        GameObject link = World.Players(false, () => foe = Scenes.Foe("Keese", "Keese", null, new Vector3(8, 2, 0)));
        Host.Frame();
        foe.GetComponent<Health>().initHealth = 3;
        GameObject arrow = Thrown("Arrow", true, foe.transform.position, new Vector2(1, 0));
        // With damageBound the hit leaves 2 health and stops the foe's movement, which resumes
        // within 200 frames.
        arrow.GetComponent<AttackingWeapon>().damageBound = true;
        Host.Frames(2);
        Assert.Equal(2, foe.GetComponent<Health>().currentHealth);
        Assert.False(foe.GetComponent<EnemyMovement>().move);
        Host.Frames(200);
        Assert.True(foe.GetComponent<EnemyMovement>().move);
    }

    [Fact]
    public void AWeaponLeavingTheViewOrItsRangeIsRemovedAndItsSlotFreed()
    {
        GameObject link = World.Players();
        // A sword thrown left from the start leaves the view within 40 frames, which frees its
        // slot.
        Host.Frames(2, "left");
        Host.Frame("x");
        Host.Frames(40);
        Assert.Empty(World.All("Sword(Clone)"));
        Assert.Equal(0, GameManager.gm.getCurrentInstanceAmount(0));
        GameObject arrow = Thrown("Arrow", true, new Vector3(8, 5, 0), new Vector2(0, 1));
        // With a maximum range of 1, the arrow is removed within 25 frames.
        arrow.GetComponent<AttackingWeapon>().hasMaxDisance = true;
        arrow.GetComponent<AttackingWeapon>().maxRangeDistance = 1;
        Host.Frames(25);
        Assert.Empty(World.All("Arrow(Clone)"));
        Assert.Empty(Host.errors);
    }
}
