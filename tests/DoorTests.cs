/*
 * Exercises the room features the player walks into: locked doors that use up a key, two-half
 * locked doors, open doorways that move the player and camera on, a doorway ending a knockback, a
 * pushable block, and the stairs to the bow room. Most tests build these pieces by hand with
 * Scenes.Make, Scenes.Box (size and trigger flag) and Scenes.Look, then walk the player with
 * Host.Frames and check positions, sprites, colliders and sounds; the first test loads scene s1
 * instead.
 */
using UnityEngine;
using Xunit;

public class DoorTests
{
    [Fact]
    public void TheLockedDoorOfS1HoldsAPlayerWithoutAKeyAndOpensForOneWithAKey()
    {
        World.Load("s1");
        // The key is moved off the path to (8, 9) first, so the player meets the lock
        // empty-handed.
        GameObject link = Inventory.linkItems.gameObject, key = World.One("Key");
        key.transform.position = new Vector3(8, 9, 0);
        Host.Frames(150, "right");
        // Without a key the player is held at x 11.55 and the door still reports locked.
        Assert.Equal(11.55f, link.transform.position.x, 2);
        Assert.True(World.One("Tile_LOCK").GetComponent<LockDoor>().doorStatus());
        // The key is put on the path at (10, 5); walking left and then right again picks it up,
        // the door opens and the player gets past x 14.
        key.transform.position = new Vector3(10, 5, 0);
        Host.Frames(40, "left");
        Host.Frames(100, "right");
        Assert.False(World.One("Tile_LOCK").GetComponent<LockDoor>().doorStatus());
        Assert.True(link.transform.position.x > 14);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ALockedTwoPartDoorTakesAKeyAndOpensBothHalves()
    {
        GameObject door = null, left = null, right = null;
        GameObject link = World.Players(false, () =>
        {
            DoorSprites art = Scenes.Make("DoorSprites", "Untagged", null, Vector3.zero).AddComponent<DoorSprites>();
            art.updoorleft = Scenes.Art("upLeftOpen");
            art.updoorright = Scenes.Art("upRightOpen");
            door = Scenes.Make("Door", "Untagged", null, new Vector3(6.5f, 5, 0));
            // Its solid box stands half a tile behind the halves, so a player reaches their triggers.
            Scenes.Box(door, 2, 1, false).center = new Vector3(0.5f, 0, 0);
            left = Scenes.Make("Tile_LOCK_LEFT", "Untagged", door, new Vector3(6, 5, 0));
            right = Scenes.Make("Tile_LOCK_RIGHT", "Untagged", door, new Vector3(7, 5, 0));
            Scenes.Look(left, "t_080_1");
            Scenes.Look(right, "t_081_1");
            Scenes.Box(left, 1, 1, true);
            Scenes.Box(right, 1, 1, true);
            left.AddComponent<LockDoor>();
            right.AddComponent<LockDoor>();
        });
        Host.Frames(30, "right");
        // Without a key, 30 frames against the door leave the left half on its locked sprite.
        Assert.Equal("t_080_1", left.GetComponent<SpriteRenderer>().sprite.name);
        Host.Frames(30, "left");
        link.GetComponent<Inventory>().AddKeys(1);
        // With one key the door takes it, swaps both halves to the open sprites held by
        // DoorSprites, turns off all three colliders and plays doorOpen.
        Host.Frames(30, "right");
        Assert.Equal(0, link.GetComponent<Inventory>().GetKeys());
        Assert.Equal("upLeftOpen", left.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("upRightOpen", right.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(door.GetComponent<BoxCollider>().enabled || left.GetComponent<BoxCollider>().enabled || right.GetComponent<BoxCollider>().enabled);
        Assert.Contains("doorOpen", Host.sounds);
        Assert.False(left.GetComponent<LockDoor>().doorStatus());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AnOpenDoorwayWalksThePlayerThroughAndSlidesTheCameraOneRoom()
    {
        GameObject link = World.Players(false, () =>
        {
            GameObject doorway = Scenes.Make("Doorway", "Untagged", null, new Vector3(6, 5, 0));
            Scenes.Box(doorway, 1, 1, true);
            doorway.AddComponent<UnlockedDoor>();
            GameObject checker = Scenes.Make("Checker", "Untagged", null, new Vector3(8, 5, 0));
            Scenes.Box(checker, 0.5f, 1, true);
            DoorChecker check = checker.AddComponent<DoorChecker>();
            check.leftChecker = false;
        });
        Host.Frames(20, "right");
        // Touching the doorway takes control away and moves the player on at 0.4 along x.
        Assert.False(link.GetComponent<ArrowKeyMovement>().inputEnable);
        Assert.Equal(0.4f, link.GetComponent<Rigidbody>().velocity.x, 4);
        Host.Frames(60);
        // Within 60 frames the camera has its target; 200 frames later it has arrived there, the
        // player has stopped and input is back.
        Assert.Equal(new Vector3(24, 6.5f, -10), Camera.main.GetComponent<CameraMovement>().endPosition);
        Host.Frames(200);
        Assert.True(link.GetComponent<ArrowKeyMovement>().inputEnable);
        Assert.Equal(Vector3.zero, link.GetComponent<Rigidbody>().velocity);
        Assert.Equal(new Vector3(24, 6.5f, -10), Camera.main.transform.position);
    }

    [Fact]
    public void ADoorwayStopsAKnockback()
    {
        GameObject link = World.Players(false, () =>
        {
            GameObject doorway = Scenes.Make("Doorway", "Untagged", null, new Vector3(5.5f, 5, 0));
            Scenes.Box(doorway, 1, 1, true);
            doorway.AddComponent<UnlockedDoor>();
        });
        Host.Frame();
        // The hit pushes the player along +x into the doorway at x 5.5.
        link.GetComponent<Health>().changeHealth(-1, new Vector3(1, 0, 0));
        Host.Frames(20);
        Assert.False(link.GetComponent<Damage>().KnockingBack);
        // Twenty frames later the knockback is over and the constraints are back to freezing z
        // position and rotation only.
        Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, link.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void APlayerWalkingIntoAPushableBlockMovesItOneTileAfterHalfASecondOnlyOnce()
    {
        GameObject block = null, door = null;
        GameObject link = World.Players(false, () =>
        {
            block = Scenes.Make("Block", "Block", null, new Vector3(5, 5, 0));
            Scenes.Box(block, 1, 1, false);
            PushableBlock push = block.AddComponent<PushableBlock>();
            push.endMoveClip = Scenes.Sound("secret");
            push._051 = Scenes.Art("t_051");
            push.door = door = Scenes.Make("Door", "Untagged", null, new Vector3(8, 9, 0));
            Scenes.Look(door, "closed");
            Scenes.Box(Scenes.Make("blocker", "Untagged", block, new Vector3(5, 5, 0)), 1, 1, false);
            GameObject side = Scenes.Make("PushChecker", "Untagged", block, new Vector3(4, 5, 0));
            Scenes.Box(side, 1, 1, true);
            side.AddComponent<pushBlockChecker>();
        });
        // While pushAable is unset the block does not move and the player stops against it at x
        // 4.05.
        Host.Frames(30, "right");
        Assert.Equal(new Vector3(5, 5, 0), block.transform.position);
        Assert.Equal(4.05f, link.transform.position.x, 3);
        block.GetComponent<PushableBlock>().pushAable = true;
        // Once pushing is allowed, 20 frames of pushing still leave the block in place; 40 more
        // frames move it exactly one tile, to x 6.
        Host.Frames(20, "right");
        Assert.Equal(new Vector3(5, 5, 0), block.transform.position);
        Host.Frames(40, "right");
        // Vector3's == compares with a small tolerance, unlike Assert.Equal on the float
        // components.
        Assert.True(new Vector3(6, 5, 0) == block.transform.position);
        // The finished push hides the blocker child and swaps the door to the t_051 sprite.
        Assert.False(block.transform.Find("blocker").gameObject.activeSelf);
        Assert.Equal("t_051", door.GetComponent<SpriteRenderer>().sprite.name);
        // Pushing for 100 more frames does not move the block again, and the secret clip has
        // played only once.
        Host.Frames(100, "right");
        Assert.True(new Vector3(6, 5, 0) == block.transform.position);
        Assert.Single(Host.sounds.FindAll(s => s == "secret"));
    }

    [Fact]
    public void TheStairsSendThePlayerToTheBowRoomAndBackWithTheCamera()
    {
        GameObject link = World.Players(false, () =>
        {
            GameObject stairs = Scenes.Make("Stairs", "Untagged", null, new Vector3(6, 5, 0));
            Scenes.Box(stairs, 1, 1, true);
            stairs.AddComponent<BowRoomTel>();
            GameObject back = Scenes.Make("Back", "Untagged", null, new Vector3(18.5f, 50, 0));
            Scenes.Box(back, 1, 1, true);
            back.AddComponent<BowRoomTel>().backTel = true;
        });
        // Touching the stairs puts the player at (18.5, 52) and the camera at (23.5, 49, -10).
        Host.Frames(15, "right");
        Assert.Equal(new Vector3(18.5f, 52, 0), link.transform.position);
        Assert.Equal(new Vector3(23.5f, 49, -10), Camera.main.transform.position);
        // Walking down onto the back trigger at (18.5, 50) returns the player to x 23 with y
        // between 57 and 58, and ten frames later the camera is at (23.5, 60, -10).
        Host.Frames(20, "down");
        Assert.Equal(23f, link.transform.position.x, 4);
        Assert.InRange(link.transform.position.y, 57f, 58f);
        Host.Frames(10);
        Assert.Equal(new Vector3(23.5f, 60, -10), Camera.main.transform.position);
    }
}
