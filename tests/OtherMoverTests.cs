using UnityEngine;
using Xunit;

/// <summary>
/// Checks three enemy movement scripts on a shared body built by Mover: a bat that wanders inside
/// its room, a chaser that waits before lining up with the player, and a stepper that moves whole
/// tiles and turns on contact. Mover can also add four empty side children named Collider_Left,
/// Collider_Right, Collider_Up and Collider_Down, which only the chaser test asks for.
/// </summary>
public class OtherMoverTests
{
    static GameObject Mover(GameObject parent, Vector3 position, bool sides)
    {
        GameObject mover = Scenes.Make("Mover", "Untagged", parent, position);
        Scenes.Body(mover);
        Scenes.Box(mover, 0.9f, 0.9f, true);
        mover.AddComponent<Animator>();
        mover.AddComponent<Health>();
        foreach (string side in sides ? new[] { "Collider_Left", "Collider_Right", "Collider_Up", "Collider_Down" } : new string[0])
        {
            Scenes.Make(side, "Untagged", mover, position);
        }
        return mover;
    }

    [Fact]
    public void ABatChangesSpeedAndHeadingAndStaysInTheRoom()
    {
        GameObject bat = null;
        // Bat and room share the point (8, 5), so localPosition is the offset from the room
        // centre. That offset must stay within 6.5 by 4.
        World.Players(false, () => bat = Mover(Scenes.Make("Room", "Untagged", null, new Vector3(8, 5, 0)), new Vector3(8, 5, 0), false));
        BatMove move = bat.AddComponent<BatMove>();
        float speed = 0;
        for (int i = 0; i < 1000; i++)
        {
            Host.Frame();
            Assert.True(Mathf.Abs(bat.transform.localPosition.x) < 6.5f && Mathf.Abs(bat.transform.localPosition.y) < 4f);
            // Keeps the speed with the largest magnitude seen, so the final check shows the bat
            // reaches at least 3.
            speed = Mathf.Abs(move.speed) > Mathf.Abs(speed) ? move.speed : speed;
        }
        Assert.True(speed >= 3f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AChaserWaitsForTheCameraThenLinesUpWithItsTarget()
    {
        GameObject chaser = null;
        GameObject link = World.Players(false, () => chaser = Mover(null, new Vector3(30, 9, 0), true));
        chaser.AddComponent<StalfoMovement>().target = link;
        Host.Frames(50);
        // At (30, 9) the chaser does not move in 50 frames. After being moved to (12, 7), it still
        // holds still for 5 frames.
        Assert.Equal(new Vector3(30, 9, 0), chaser.transform.position);
        chaser.transform.position = new Vector3(12, 7, 0);
        Host.Frames(5);
        Assert.Equal(new Vector3(12, 7, 0), chaser.transform.position);
        Host.Frames(295);
        // After 300 more frames it is lined up on x 4 or y 5 and within 8.9 units of the player.
        Assert.True(Mathf.Abs(chaser.transform.position.x - 4) < 0.01f || Mathf.Abs(chaser.transform.position.y - 5) < 0.01f);
        Assert.True(Vector3.Distance(chaser.transform.position, link.transform.position) < 8.9f);
    }

    [Fact]
    public void AStepperMovesWholeTilesAndTurnsOnAnyContact()
    {
        GameObject stepper = null;
        World.Players(false, () => stepper = Mover(Scenes.Make("Room", "Untagged", null, new Vector3(8, 5, 0)), new Vector3(10, 8, 0), false));
        StalfosMove move = stepper.AddComponent<StalfosMove>();
        Vector3 end = stepper.transform.localPosition;
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
            // Each new endPosition is exactly one tile from the last.
            if (move.endPosition != end)
            {
                Assert.Equal(1f, Vector3.Distance(move.endPosition, end), 3);
                end = move.endPosition;
            }
        }
        Vector3 heading = (move.endPosition - stepper.transform.localPosition).normalized;
        // A rock collider placed on the stepper resets moveCount to 0 and sends it a different way
        // on the next frame.
        Scenes.Box(Scenes.Make("Rock", "Untagged", null, stepper.transform.position), 0.5f, 0.5f, false);
        Host.Frame();
        Assert.Equal(0, move.moveCount);
        Assert.True((move.endPosition - stepper.transform.localPosition).normalized != heading);
    }
}
