using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Covers the two-player race scene. The 4 and 3 keys switch between s1 and customLevelCopy, and
/// hits scatter rupees. Going over fifty or dropping to zero ends the race and reloads, and the
/// custom room spawns enemy waves and a boss. State is read through the static Inventory.linkItems,
/// Inventory.link2Items and GameManager.gm.
/// </summary>
public class RaceTests
{
    [Fact]
    public void FourStartsTheRaceWithTwentyRupeesEachAndThreeGoesBack()
    {
        World.Load("s1");
        Host.Frame("4");
        Host.Frame();
        Assert.Equal("customLevelCopy", SceneManager.GetActiveScene().name);
        Assert.True(GameManager.gm.multiPlayer);
        Assert.Equal(20, Inventory.linkItems.GetRupees());
        Assert.Equal(20, Inventory.link2Items.GetRupees());
        // Player two is tinted with a red channel of 0.
        Assert.Equal(0f, Inventory.link2Items.GetComponent<SpriteRenderer>().color.r);
        Host.Frame("3");
        Host.Frame();
        Assert.Equal("s1", SceneManager.GetActiveScene().name);
        Assert.False(GameManager.gm.multiPlayer);
        Assert.Equal(0, Inventory.linkItems.GetRupees());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AHitScattersRupeesAndTheRaceEndsOverFiftyOrAtZeroThenReloads()
    {
        World.Load("customLevelCopy");
        Transform second = Inventory.link2Items.transform;
        // Losing 5 health takes player two from 20 rupees to 15 and spawns 5 rupee clones, and the
        // HUD then reads X 15/50.
        second.GetComponent<Health>().changeHealth(-5, Vector3.zero);
        Assert.Equal(15, Inventory.link2Items.GetRupees());
        Assert.Equal("X 15/50", RupeeDisplayer.rupeeUI_2.GetComponent<Text>().text);
        // In the room's middle the rupees land up to two tiles around the player, on both sides.
        GameObject[] scattered = World.All("Rupee(Clone)");
        Assert.Equal(5, scattered.Length);
        Assert.Contains(scattered, r => r.transform.position.y > second.position.y);
        Assert.Contains(scattered, r => r.transform.position.y < second.position.y);
        GameObject room = GameManager.gm.roomCustom;
        // Player one goes from 20 to 51, over the goal of 50, which ends the race within two
        // frames.
        Inventory.linkItems.AddRupees(31);
        Host.Frames(2);
        Assert.True(GameManager.gm.gameEnd);
        Assert.Equal("win", Inventory.linkItems.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(GameManager.gm.LinkWon_text.activeSelf);
        Assert.False(GameManager.gm.ShadowLinkWon_text.activeSelf);
        Assert.Single(Host.sounds.FindAll(s => s == "linkWin"));
        // The end clears the room's children, disables EnemyInstantiation and turns off player
        // two's input.
        Assert.Equal(0, room.transform.childCount);
        Assert.False(room.GetComponent<EnemyInstantiation>().enabled);
        Assert.False(Inventory.link2Items.GetComponent<ArrowKeyMovement>().inputEnable);
        // After 250 more frames the scene has reloaded: the old room object is destroyed and
        // player one is back at 20 rupees.
        Host.Frames(250);
        Assert.True(room == null);
        Assert.Equal(20, Inventory.linkItems.GetRupees());
        // Dropping player one to 0 rupees makes player two the winner.
        Inventory.linkItems.AddRupees(-20);
        Host.Frame();
        Assert.True(GameManager.gm.ShadowLinkWon_text.activeSelf);
        Assert.Equal("win", Inventory.link2Items.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TheCustomRoomSpawnsWavesEveryTenToTwentyFourSecondsUpToItsCapAndMarksABoss()
    {
        World.Load("customLevelCopy");
        Transform room = GameManager.gm.roomCustom.transform;
        Inventory.linkItems.GetComponent<Health>().invincibility = true;
        Inventory.link2Items.GetComponent<Health>().invincibility = true;
        Assert.InRange(room.childCount, 1, 4);
        int last = room.childCount, lastWave = 1;
        // Frames count from 2 to follow the load. Each rise in the child count must come 500 to
        // 1250 frames after the last one, and only while the room holds at most 7.
        for (int frame = 2; frame < 4000; frame++)
        {
            Host.Frame();
            if (room.childCount > last)
            {
                Assert.InRange(frame - lastWave, 500, 1250);
                Assert.True(last <= 7);
                lastWave = frame;
            }
            last = room.childCount;
        }
        Assert.True(last > 4);
        // bossInst adds the boss as the room's last child. Its three scripts are marked isCustom,
        // and it is placed 5.5 right of the room centre.
        room.GetComponent<EnemyInstantiation>().bossInst();
        GameObject boss = room.GetChild(room.childCount - 1).gameObject;
        Assert.True(boss.GetComponent<shotDargonBall>().isCustom && boss.GetComponent<Enemy>().isCustom && boss.GetComponent<EnemyDropping>().isCustom);
        Assert.Equal(room.position + new Vector3(5.5f, 0, 0), boss.transform.position);
    }
}
