/*
 * Checks how each enemy kind moves inside a room: the Stalfos picking an open side and keeping off
 * walls, a Stalfos in a walled-in corner, the Keese speeding up and turning, the Goriya throwing
 * its boomerang, the Gel hopping one tile, and the Bladetrap dashing and returning. InRoom and
 * Block set up the scene; the room is the enemy's parent, so localPosition is measured from the
 * room's centre at (8, 5).
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class EnemyKindsTests
{
    // A room centred on (8, 5) holding one enemy at the given room-local position.
    static GameObject InRoom(string tag, Vector3 local, GameObject link = null)
    {
        GameObject foe = null;
        World.Players(false, () =>
        {
            GameObject room = Scenes.Make("Room", "Untagged", null, new Vector3(8, 5, 0));
            foe = Scenes.Foe(tag, tag, room, room.transform.position + local);
        });
        return foe;
    }

    /// <summary>
    /// Places a solid 1×1 block tagged Block at the given position, which the Stalfos tests use to
    /// close off directions.
    /// </summary>
    static void Block(Vector3 position)
    {
        Scenes.Box(Scenes.Make("Block", "Block", null, position), 1, 1, false);
    }

    [Fact]
    public void AStalfosWalksTheOneSideThatIsNotBlocked()
    {
        GameObject stalfos = InRoom("Stalfos", Vector3.zero);
        // Blocks on the right, above and below leave only the left open; the Stalfos settles on
        // stalfoDir 2 at -2 along x.
        Block(new Vector3(9, 5, 0));
        Block(new Vector3(8, 6, 0));
        Block(new Vector3(8, 4, 0));
        Host.Frames(2);
        Host.Frames(20);
        Assert.Equal(new Vector3(-2, 0, 0), stalfos.GetComponent<Rigidbody>().velocity);
        Assert.Equal(2, stalfos.GetComponent<EnemyMovement>().stalfoDir);
        Assert.True(stalfos.transform.position.x < 7.5f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AStalfosTurnsAwayFromTheRoomWall()
    {
        GameObject stalfos = InRoom("Stalfos", new Vector3(-5, 0, 0));
        // Starting 5 units left of centre, for 250 frames it stays right of -6.1 and within 3.1 of
        // the centre on y.
        for (int i = 0; i < 250; i++)
        {
            Host.Frame();
            Assert.True(stalfos.transform.localPosition.x > -6.1f);
            Assert.True(Mathf.Abs(stalfos.transform.localPosition.y) < 3.1f);
        }
    }

    [Fact]
    public async Task AStalfosInAnUpperCornerWithBothWaysOutBlockedDoesNotHangTheGame()
    {
        foreach (int side in new[] { 1, -1 })
        {
            // The Stalfos sits at (14, 8.5) or (2, 8.5); the blocks fill the tile beside it
            // towards the centre and the tile below it.
            InRoom("Stalfos", new Vector3(6 * side, 3.5f, 0));
            Block(new Vector3(8 + 5 * side, 8.5f, 0));
            Block(new Vector3(8 + 6 * side, 7.5f, 0));
            // The frames run on another task with a five-second limit, so an endless loop fails as
            // a timeout instead of hanging the run.
            await Task.Run(() => Host.Frames(5)).WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Empty(Host.errors);
        }
    }

    [Fact]
    public void AKeeseSpeedsUpAndTurnsBackAtTheRoomEdge()
    {
        // At 5.6 units right of centre it starts out moving left; 50 frames later its speed has
        // gone up by exactly 1 and it is still left of x 13.6.
        GameObject keese = InRoom("Keese", new Vector3(5.6f, 0, 0));
        EnemyMovement movement = keese.GetComponent<EnemyMovement>();
        Host.Frames(2);
        float speed = movement.speed;
        Assert.True(movement.keeseVel.x < 0);
        Host.Frames(50);
        Assert.Equal(speed + 1f, movement.speed, 4);
        Assert.True(keese.transform.position.x < 13.6f);
    }

    [Fact]
    public void AGoriyaFreezesAndThrowsABoomerangThatComesBackToIt()
    {
        GameObject goriya = InRoom("Goriya", Vector3.zero);
        EnemyMovement movement = goriya.GetComponent<EnemyMovement>();
        // A nextChangeSpeed of 0.5 makes it throw within 26 frames.
        movement.nextChangeSpeed = 0.5f;
        Host.Frames(26);
        GameObject boomerang = World.One("Boomerang(Clone)");
        Assert.True(boomerang.GetComponent<AttackingWeapon>().shotByEnemy);
        Assert.False(movement.move);
        Assert.Equal(RigidbodyConstraints.FreezeAll, goriya.GetComponent<Rigidbody>().constraints);
        // The throw stops it, freezes its body and resets nextChangeSpeed to between 6.5 and 10.5.
        Assert.True(movement.nextChangeSpeed >= 6.5f && movement.nextChangeSpeed <= 10.5f);
        Host.Frames(50);
        Assert.True(movement.move);
        // Fifty frames later it moves again, and within 200 more the boomerang has come back and
        // been removed.
        Host.Frames(200);
        Assert.True(boomerang == null);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AGelHopsOneTileAtATime()
    {
        GameObject gel = InRoom("Gel", Vector3.zero);
        Host.Frames(20);
        Vector3 moved = gel.transform.position - new Vector3(8, 5, 0);
        // The distance moved on x plus the distance on y is 1, so it made one hop of one tile
        // along one axis.
        Assert.Equal(1f, Mathf.Abs(moved.x) + Mathf.Abs(moved.y), 4);
    }

    [Fact]
    public void ABladetrapDashesWhenThePlayerLinesUpThenReturns()
    {
        GameObject trap = InRoom("Bladetrap", new Vector3(-2, -3, 0));
        Host.Frames(20);
        // At (6, 2) the trap stays put while nobody is in line with it.
        Assert.Equal(new Vector3(6, 2, 0), trap.transform.position);
        // With the player at x 6.3, in line with it, the trap dashes up to y 4.3 within 17 frames;
        // moving the player away to x 4 brings it back to (6, 2).
        Inventory.linkItems.transform.position = new Vector3(6.3f, 7, 0);
        Host.Frames(17);
        Assert.Equal(new Vector3(6, 4.3f, 0), trap.transform.position);
        Inventory.linkItems.transform.position = new Vector3(4, 7, 0);
        Host.Frames(45);
        Assert.Equal(new Vector3(6, 2, 0), trap.transform.position);
    }
}
