/*
 * Covers enemy contact damage and what enemies leave when they die: a key carrier drops only its
 * key, ordinary enemies drop at most one rupee, heart or bomb by chance, and a boss scatters
 * rupees or, less often, one weapon. Deaths are caused directly through Health.changeHealth, and
 * drops are counted by their clone names two frames later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyDeathTests
{
    [Theory]
    [InlineData("Stalfos")]
    [InlineData("Goriya")]
    public void TouchingAnEnemyHurtsThePlayerAlongTheEnemysFacing(string kind)
    {
        GameObject foe = null;
        GameObject link = World.Players(false, () => foe = Scenes.Foe(kind, kind, null, new Vector3(6, 5, 0)));
        // Movement is turned off and the velocity zeroed, so the enemy stays at (6, 5) facing
        // stalfoDir 1 while the player walks into it.
        foe.GetComponent<EnemyMovement>().move = false;
        Host.Frame();
        foe.GetComponent<EnemyMovement>().stalfoDir = 1;
        foe.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Host.Frames(15, "right");
        Assert.Equal(5, link.GetComponent<Health>().currentHealth);
        Assert.True(link.GetComponent<Damage>().KnockingBack);
        Host.Frames(10);
        // Ten frames later the player has been pushed above y 5.3, so it went along the enemy's
        // facing and not along the rightward contact.
        Assert.True(link.transform.position.y > 5.3f);
    }

    [Fact]
    public void AKeyCarrierDropsItsKeyStopsAndIsRemovedByItsDeathClip()
    {
        GameObject foe = null;
        World.Players(false, () => foe = Scenes.Foe("Stalfos", "Stalfos", null, new Vector3(10, 2, 0)));
        // Giving a Key pickup as keyPrefab makes this Stalfos a key carrier.
        foe.GetComponent<Enemy>().keyPrefab = Scenes.Pickup("Key", "key", true);
        Host.Frame();
        foe.GetComponent<Health>().changeHealth(-2, Vector3.zero);
        Host.Frames(2);
        Assert.Single(World.All("Key(Clone)"));
        Assert.Empty(World.All("Rupee(Clone)").Concat(World.All("Heart(Clone)")).Concat(World.All("Bomb(Clone)")));
        Assert.False(foe.GetComponent<EnemyMovement>().move);
        Assert.True(foe.GetComponent<Rigidbody>().isKinematic);
        Assert.True(foe.GetComponent<Animator>().GetBool("died"));
        // Within 30 frames the death clip has removed the enemy (Unity's == treats destroyed
        // objects as null), while the key stays.
        Host.Frames(30);
        Assert.True(foe == null);
        Assert.Single(World.All("Key(Clone)"));
    }

    [Fact]
    public void OtherEnemiesDropARupeeHeartOrBombByChance()
    {
        int drops = 0;
        for (int seed = 0; seed < 12; seed++)
        {
            GameObject foe = null;
            World.Players(false, () => foe = Scenes.Foe("Keese", "Keese", null, new Vector3(10, 2, 0)));
            // Seeding the generator makes each of the 12 kills repeatable.
            UnityEngine.Random.generator = new System.Random(seed);
            Host.Frame();
            foe.GetComponent<Health>().changeHealth(-2, Vector3.zero);
            Host.Frames(2);
            int made = World.All("Rupee(Clone)").Length + World.All("Heart(Clone)").Length + World.All("Bomb(Clone)").Length;
            Assert.InRange(made, 0, 1);
            drops += made;
        }
        // Across the twelve seeds between 6 and 11 drops appear, so drops happen often but not
        // every time.
        Assert.InRange(drops, 6, 11);
    }

    [Fact]
    public void ABossScattersTwoRupeesPerStartHealthOrRarelyAWeapon()
    {
        GameObject boss = null;
        World.Players(false, () => boss = Scenes.Dragon(null, new Vector3(10, 2, 0)));
        // Both flags together make the dragon drop as a boss.
        boss.GetComponent<Enemy>().isCustom = true;
        boss.GetComponent<EnemyDropping>().isCustom = true;
        Host.Frame();
        boss.GetComponent<Health>().changeHealth(-6, Vector3.zero);
        Host.Frames(2);
        int rupees = World.All("Rupee(Clone)").Length;
        int weapons = World.All("Sword(Clone)").Length + World.All("Bomb(Clone)").Length + World.All("Boomerang(Clone)").Length;
        // Six points of starting health give 12 rupees, or else one weapon and no rupees; every
        // rupee lands within 1.5 units of where the boss died.
        Assert.True(rupees == 12 && weapons == 0 || rupees == 0 && weapons == 1);
        Assert.True(World.All("Rupee(Clone)").All(r => Vector3.Distance(r.transform.position, new Vector3(10, 2, 0)) < 1.5f));
        Host.Frames(30);
        Assert.True(boss == null);
        Assert.Empty(Host.errors);
    }
}
