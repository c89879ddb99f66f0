using UnityEngine;
using Xunit;

/// <summary>
/// Tests AttackingSword on a hand-built object. Make gives it four direction sprites in up, down,
/// left, right order, sets isBow and aims it with setDirection. A bow shot waits and then flies. A
/// sword shot flies only while the player is at full health; otherwise it vanishes quickly.
/// </summary>
public class OldSwordTests
{
    static AttackingSword Make(bool isBow, Vector3 position, Vector2 direction)
    {
        GameObject sword = Scenes.Make(isBow ? "Arrow" : "OldSword", "Untagged", null, position);
        Scenes.Look(sword, "old");
        Scenes.Body(sword);
        Scenes.Box(sword, 0.5f, 0.5f, true);
        AttackingSword attacking = sword.AddComponent<AttackingSword>();
        attacking.isBow = isBow;
        attacking.swordSprites = new[] { Scenes.Art("up"), Scenes.Art("down"), Scenes.Art("left"), Scenes.Art("right") };
        attacking.setDirection(direction);
        return attacking;
    }

    [Fact]
    public void ABowShotTakesItsSpriteFliesAfterPointThreeSecondsAndGoesAfterOneAndAHalf()
    {
        World.Players();
        // Aimed up, the shot shows the "up" sprite at once. After 15 frames it is still at rest,
        // and by frame 17 it moves up at 8 units per second.
        AttackingSword arrow = Make(true, new Vector3(8, 2, 0), new Vector2(0, 1));
        Assert.Equal("up", arrow.GetComponent<SpriteRenderer>().sprite.name);
        Host.Frames(15);
        Assert.Equal(Vector3.zero, arrow.GetComponent<Rigidbody>().velocity);
        Host.Frames(2);
        Assert.Equal(new Vector3(0, 8, 0), arrow.GetComponent<Rigidbody>().velocity);
        // After ninety frames in total it still exists; two frames later it is destroyed.
        Host.Frames(73);
        Assert.True(arrow != null);
        Host.Frames(2);
        Assert.True(arrow == null);
    }

    [Fact]
    public void TheOldSwordFliesOnlyAtFullHealthAndHurtsNonPlayers()
    {
        GameObject foe = null;
        GameObject link = World.Players(false, () => foe = Scenes.Foe("Stalfos", "Enemy", null, new Vector3(11, 5, 0)));
        Host.Frame();
        AttackingSword flying = Make(false, new Vector3(8, 5, 0), new Vector2(1, 0));
        // The second sword starts on the player, which checks that a sword does not hurt the
        // player it overlaps; health stays at 6.
        Make(false, link.transform.position, new Vector2(-1, 0));
        Host.Frames(40);
        Assert.True(flying == null);
        Assert.Equal(1, foe.GetComponent<Health>().currentHealth);
        Assert.Equal(6, link.GetComponent<Health>().currentHealth);
        // Dropping below full health turns the next sword into a short stab that faces left and is
        // gone within 17 frames instead of flying.
        link.GetComponent<Health>().changeHealth(-1, Vector3.zero);
        AttackingSword stab = Make(false, new Vector3(8, 2, 0), new Vector2(-1, 0));
        Assert.Equal("left", stab.GetComponent<SpriteRenderer>().sprite.name);
        Host.Frames(17);
        Assert.True(stab == null);
    }
}
