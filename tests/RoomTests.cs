using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests room scripts on small hand-built scenes. The first test covers the Wallmaster detector,
/// which spawns a hand that carries the player to the entrance. The others cover RoomCheck's spawn
/// clouds and camera moves, its clear reward of a dropped item or a pushable block, and the old
/// man's typed message. Timings are counted in frames stepped through Host.
/// </summary>
public class RoomTests
{
    [Fact]
    public void AWallmasterHandGrabsThePlayerAndCarriesThemToTheEntrance()
    {
        GameObject link = World.Players(false, () =>
        {
            GameObject room = Scenes.Make("Room", "Untagged", null, new Vector3(8, 5, 0));
            // The detector is a 14 by 1 trigger along the room's row at y 1, and its Wallmaster
            // spawns copies of the hand template built below.
            GameObject detector = Scenes.Make("WallmasterDetectorHorizontal", "Untagged", room, new Vector3(8, 1, 0));
            Scenes.Box(detector, 14, 1, true);
            GameObject hand = Scenes.Make("Hand", "Wallmaster", null, Vector3.zero);
            Scenes.Box(hand, 0.9f, 0.9f, true);
            Scenes.Look(hand, "hand");
            hand.AddComponent<Enemy>();
            hand.AddComponent<WallmasterMovement>();
            detector.AddComponent<Wallmaster>().prefab = Scenes.Prefab(hand);
        });
        GameObject detector = World.One("WallmasterDetectorHorizontal");
        detector.GetComponent<Wallmaster>().target = link;
        // The player stands still at (11, 1), inside the detector, with movement speed 0. Within
        // 30 frames the hand then appears as the detector's only child.
        link.transform.position = new Vector3(11, 1, 0);
        link.GetComponent<ArrowKeyMovement>().movement_speed = 0;
        Host.Frames(30);
        Assert.Equal(1, detector.transform.childCount);
        GameObject hand = detector.transform.GetChild(0).gameObject;
        // The hand appears near (9, 0), rises to (9, 1), and then grabs; from then on it and the
        // player share a position.
        Assert.True(Vector3.Distance(new Vector3(9, 0, 0), hand.transform.position) < 0.05f);
        Host.Frames(500);
        Assert.True(Vector3.Distance(new Vector3(9, 1, 0), hand.transform.position) < 0.05f);
        Host.Frames(1000);
        Assert.True(hand.GetComponent<WallmasterMovement>().grabbed);
        Assert.Equal(hand.transform.position, link.transform.position);
        Host.Frames(1100);
        Assert.True(hand == null);
        // Once the hand is destroyed, the player is at (39.5, 1.5) with 5 health, the camera is at
        // (39.5, 6.5, -10) and the player's collider is enabled again.
        Assert.Equal(new Vector3(39.5f, 1.5f, 0), link.transform.position);
        Assert.Equal(5, link.GetComponent<Health>().currentHealth);
        Assert.Equal(new Vector3(39.5f, 6.5f, -10), Camera.main.transform.position);
        Assert.True(link.GetComponent<BoxCollider>().enabled);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ARoomShowsItsEnemiesAfterSpawnCloudsAndMovesTheCameraToItsCentre()
    {
        World.Build(() => { });
        Scenes.Register();
        // s1 is loaded directly after registering the test scenes, rather than through
        // World.Players.
        Host.LoadScene("s1");
        GameObject stalfos = World.One("Stalfos");
        // The Stalfos stays hidden with no cloud for 20 frames and has a cloud as its child by
        // frame 30. It shows by frame 80, and the clouds are gone by frame 110.
        Host.Frames(20);
        Assert.False(stalfos.activeSelf);
        Assert.Empty(World.All("SpawnCloud(Clone)"));
        Host.Frames(10);
        Assert.False(stalfos.activeSelf);
        Assert.Equal(stalfos.transform, World.One("SpawnCloud(Clone)").transform.parent);
        Host.Frames(50);
        Assert.True(stalfos.activeSelf);
        Host.Frames(30);
        Assert.Empty(World.All("SpawnCloud(Clone)"));
        // Moving the player into a second 16 by 11 room at (24, 5) shifts the camera to (24, 6.5,
        // -10) and hides the first room's enemy.
        GameObject other = Scenes.Make("Room2", "Untagged", null, new Vector3(24, 5, 0));
        Scenes.Box(other, 16, 11, true);
        other.AddComponent<RoomCheck>();
        Inventory.linkItems.transform.position = new Vector3(24, 5, 0);
        Host.Frames(150);
        Assert.Equal(new Vector3(24, 6.5f, -10), Camera.main.transform.position);
        Assert.False(stalfos.activeSelf);
    }

    [Fact]
    public void AClearedRoomDropsItsItemOnceOrMakesItsBlockPushable()
    {
        GameObject foe = null, room = null, block = null;
        World.Players(false, () =>
        {
            room = Scenes.Make("Room", "Untagged", null, new Vector3(8, 5, 0));
            foe = Scenes.Foe("Keese", "Keese", room, new Vector3(10, 7, 0));
            RoomCheck check = room.AddComponent<RoomCheck>();
            check.dropAtClear = true;
            check.dropItem = Scenes.Pickup("Key", "key", true);
            check.dropItemPosition = new Vector3(9, 6, 0);
            check.dropItemClip = Scenes.Sound("appear");
            check.pushBlock = block = Scenes.Make("Block", "Block", null, new Vector3(5, 8, 0));
            block.AddComponent<PushableBlock>();
        });
        Host.Frames(10);
        // The block is not pushable while the Keese lives.
        Assert.False(block.GetComponent<PushableBlock>().pushAable);
        // Destroying the only enemy clears the room. This drops the key once at dropItemPosition
        // with one "appear" sound and makes the block pushable.
        Object.Destroy(foe);
        Host.Frames(10);
        Assert.Equal(new Vector3(9, 6, 0), World.One("Key(Clone)").transform.position);
        Assert.Single(Host.sounds.FindAll(s => s == "appear"));
        Assert.True(block.GetComponent<PushableBlock>().pushAable);
    }

    [Fact]
    public void TheOldMansRoomTypesItsMessageAndGivesPlayerOneControl()
    {
        GameObject text = null;
        GameObject link = World.Players(false, () =>
        {
            GameObject room = Scenes.Make("Room", "Untagged", null, new Vector3(8, 5, 0));
            Scenes.Box(room, 16, 11, true);
            RoomCheck check = room.AddComponent<RoomCheck>();
            check.triggerOldMan = true;
            check.noShowUpCloud = true;
            text = Scenes.Make("OldManText", "Untagged", null, Vector3.zero);
            text.AddComponent<Text>();
            text.AddComponent<OldManWord>();
            check.text = text;
        });
        // Input starts off so the test can check that the message turns it back on.
        link.GetComponent<ArrowKeyMovement>().inputEnable = false;
        // The first letter appears after 76 frames and the next one 10 frames later.
        Host.Frames(76);
        Assert.Equal("E", text.GetComponent<Text>().text);
        Host.Frames(10);
        Assert.Equal("EA", text.GetComponent<Text>().text);
        // After 400 more frames the whole message is shown, including its newline, and player one
        // can move again.
        Host.Frames(400);
        Assert.Equal("EASTMOST PENNINSULA \n IS THE SECRET.", text.GetComponent<Text>().text);
        Assert.True(link.GetComponent<ArrowKeyMovement>().inputEnable);
    }
}
