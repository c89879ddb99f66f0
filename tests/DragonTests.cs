/*
 * Checks the dragon: it paces between about x 8 and 12 and fires a group of three balls, aimed at
 * player one normally or at random in the custom level; it hurts on touch, and it drives a sound
 * area that follows player one. Scenes.Dragon builds it at a given position, and the ball group is
 * found as a child of the dragon.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DragonTests
{
    [Fact]
    public void TheDragonPacesLeftOfItsStartAndShootsThreeBallsAimedAtPlayerOne()
    {
        GameObject dragon = null;
        GameObject link = World.Players(false, () => dragon = Scenes.Dragon(null, new Vector3(12, 7, 0)));
        // For 99 frames from x 12 it stays between 7.9 and 12.1 and fires nothing.
        for (int i = 0; i < 99; i++)
        {
            Host.Frame();
            Assert.InRange(dragon.transform.position.x, 7.9f, 12.1f);
        }
        Vector3 origin = dragon.transform.position;
        // On the hundredth frame it fires.
        Host.Frame();
        Transform balls = dragon.transform.Find("DragonBall(Clone)");
        Assert.Equal(3, balls.childCount);
        // The group starts half a unit left of the dragon and half a unit above it.
        Assert.Equal(origin + new Vector3(-0.5f, 0.5f, 0), balls.position);
        // The middle ball flies at -4 on x and keeps the slope towards the player: with the player
        // at (4, 5) and the dragon at (12, 7) the slope is -2 / 8 = -0.25, giving -1 on y.
        float slope = (link.transform.position.y - origin.y) / (origin.x - link.transform.position.x);
        Vector3 middle = balls.Find("child2").GetComponent<Rigidbody>().velocity;
        Assert.Equal(-4f, middle.x, 4);
        Assert.Equal(slope * 4, middle.y, 4);
        // The outer balls fly one unit per second above and below the middle one.
        Assert.Equal(middle.y + 1, balls.Find("child1").GetComponent<Rigidbody>().velocity.y, 4);
        Assert.Equal(middle.y - 1, balls.Find("child3").GetComponent<Rigidbody>().velocity.y, 4);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TouchingTheDragonHurtsThePlayer()
    {
        // With speed 0 the dragon stays at (6, 5), and walking into it costs the player one point.
        GameObject link = World.Players(false, () => Scenes.Dragon(null, new Vector3(6, 5, 0)).GetComponent<DragonMove>().speed = 0);
        Host.Frames(15, "right");
        Assert.Equal(5, link.GetComponent<Health>().currentHealth);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void InTheCustomLevelTheAimIsRandomAndBallsHurtThePlayer()
    {
        GameObject dragon = null;
        GameObject link = World.Players(false, () => dragon = Scenes.Dragon(null, new Vector3(9, 5, 0)));
        // isCustom makes the aim random: after 100 frames the middle ball still moves at -4 on x,
        // with a y speed between -2 and 2.
        dragon.GetComponent<shotDargonBall>().isCustom = true;
        dragon.GetComponent<DragonMove>().speed = 0;
        Host.Frames(100);
        Vector3 middle = dragon.transform.Find("DragonBall(Clone)").Find("child2").GetComponent<Rigidbody>().velocity;
        Assert.Equal(-4f, middle.x, 4);
        Assert.InRange(middle.y, -2f, 2f);
        Host.Frames(60);
        // Within 60 more frames a ball has hit the player.
        Assert.True(link.GetComponent<Health>().currentHealth < 6);
    }

    [Fact]
    public void TheDragonSoundPlaysWhilePlayerOneIsInItsAreaAndGoesWithTheDragon()
    {
        GameObject dragon = null, area = null;
        GameObject link = World.Players(false, () =>
        {
            dragon = Scenes.Dragon(null, new Vector3(40, 7, 0));
            area = Scenes.Make("DragonSound", "Untagged", null, new Vector3(40, 5, 0));
            Scenes.Box(area, 14, 9, true);
            area.AddComponent<AudioSource>().clip = Scenes.Sound("roar");
            area.AddComponent<DragonSound>().dragon = dragon;
        });
        // The player is set after setup because World.Players returns it only after the callback
        // has run.
        area.GetComponent<DragonSound>().player = link;
        Host.Frame();
        link.transform.position = new Vector3(36, 5, 0);
        Host.Frame();
        Assert.Contains("roar", Host.sounds);
        Assert.Equal(1f, area.GetComponent<AudioSource>().volume);
        // Leaving the area silences the roar; destroying the dragon removes the sound area within
        // two frames.
        link.transform.position = new Vector3(20, 5, 0);
        Host.Frame();
        Assert.Equal(0f, area.GetComponent<AudioSource>().volume);
        Object.Destroy(dragon);
        Host.Frames(2);
        Assert.True(area == null);
    }
}
