using UnityEngine;
using Xunit;

/// <summary>
/// Drives the pause and weapon-select menu with simulated key frames. It checks GameManager's pause
/// flag, the time scale, the player's movement and invincibility, and which item ends up in the B
/// slot. PlayerWithTwoItems builds a player with a bomb and a boomerang to walk over, so the menu
/// has two entries to cycle through. The other tests start from a bare player.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Puts the bomb at x 5 and the boomerang at x 6 on the player's row. Only the boomerang is
    /// given a weapon prefab, so equipping it is what visibly changes prefabB.
    /// </summary>
    static GameObject PlayerWithTwoItems()
    {
        return World.Players(false, () =>
        {
            Scenes.Pickup("Bomb", "Bomb", false).transform.position = new Vector3(5, 5, 0);
            GameObject boomerang = Scenes.Pickup("Boomerang", "Boomerang", false);
            boomerang.transform.position = new Vector3(6, 5, 0);
            boomerang.GetComponent<itemPrefab>().prefab = Scenes.Weapon("Boomerang");
        });
    }

    [Fact]
    public void ShiftPausesAndResumes()
    {
        GameObject link = World.Players();
        Host.Frames(2);
        Host.Frame("left shift");
        Host.Frames(5, "right");
        Assert.True(GameManager.gm.gamePaused);
        Assert.Equal(0f, Time.timeScale);
        // x stays at its start of 4 because, with the time scale at zero, held movement keys do
        // not move the player, who is also invincible while paused.
        Assert.Equal(4f, link.transform.position.x, 4);
        Assert.True(link.GetComponent<Health>().invincibility);
        Host.Frame("left shift");
        Host.Frames(6, "right");
        Assert.False(GameManager.gm.gamePaused);
        Assert.False(link.GetComponent<Health>().invincibility);
        // Once resumed, six frames of movement carry the player past 4.3.
        Assert.True(link.transform.position.x > 4.3f);
    }

    [Fact]
    public void ASecondGameManagerGoesAndTheFirstStaysInCharge()
    {
        World.Players(false, () => Scenes.Manager(false));
        Host.Frames(2);
        Assert.Same(World.One("GameManager").GetComponent<GameManager>(), GameManager.gm);
        Host.Frame("left shift");
        Assert.True(GameManager.gm.gamePaused);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MenuMovesItsFrameWithWrapAroundAndZEquipsTheFramedItemIntoB()
    {
        GameObject link = PlayerWithTwoItems();
        // Thirty frames walking right collect both pickups, which leaves two weapons and index 0
        // current.
        Host.Frames(30, "right");
        Host.Frame();
        GameManager gm = GameManager.gm;
        Assert.Equal(2, gm.weaponSize);
        Assert.Equal(0, gm.currentWeaponIdx);
        Host.Frame("return");
        Assert.True(gm.gamePaused);
        Assert.True(gm.weaponSelectAnimator.GetBool("selecting"));
        Assert.True(gm.weaponImages[0].transform.Find("frame").gameObject.activeSelf);
        // Each key press is followed by an empty frame so that the next press is a fresh key-down.
        // From index 0 with two items, two rights wrap back to 0 and one left wraps to 1.
        Host.Frame("right");
        Host.Frame();
        Host.Frame("right");
        Host.Frame();
        Assert.Equal(0, gm.currentSelectedIdx);
        Host.Frame("left");
        Host.Frame();
        Assert.Equal(1, gm.currentSelectedIdx);
        Assert.True(gm.weaponImages[1].transform.Find("frame").gameObject.activeSelf);
        Assert.False(gm.weaponImages[0].transform.Find("frame").gameObject.activeSelf);
        Host.Frame("z");
        Host.Frame();
        Assert.Equal("Boomerang", link.GetComponent<Attack>().prefabB.name);
        // The HUD weapon sprite now matches the framed menu image, and return then resumes at time
        // scale 1.
        Assert.Equal(gm.weaponImages[1].sprite, gm.currentWeapon.sprite);
        Host.Frame("return");
        Assert.False(gm.gamePaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void MenuWithNothingInBOpensPausedAndClosesWithoutThrowing()
    {
        GameObject link = World.Players();
        Host.Frames(2);
        // With nothing picked up, Z in the menu must leave prefabB null without throwing.
        Host.Frame("return");
        Assert.True(GameManager.gm.gamePaused);
        Assert.Equal(0f, Time.timeScale);
        Host.Frame("z");
        Host.Frame();
        Assert.Null(link.GetComponent<Attack>().prefabB);
        Host.Frame("return");
        Assert.False(GameManager.gm.gamePaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.errors);
    }
}
