using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs a non-player ArrowKeyMovement for 1500 frames. It checks that the mover keeps a constant
/// speed of 4, holds each heading for at least 150 frames, faces the way its animation says and
/// uses at least three directions.
/// </summary>
public class MoverTests
{
    [Fact]
    public void AutomaticMoverGoesTheWayItDrewAndKeepsItForThreeSeconds()
    {
        GameObject mover = null;
        World.Build(() =>
        {
            mover = Scenes.Make("Mover", "Untagged", null, Vector3.zero);
            Scenes.Body(mover);
            mover.AddComponent<Animator>();
            mover.AddComponent<Health>();
            mover.AddComponent<ArrowKeyMovement>().isPlayer = false;
        });
        Rigidbody rb = mover.GetComponent<Rigidbody>();
        var directions = new HashSet<Vector3>();
        int lastChange = 0;
        Vector3 velocity = Vector3.zero;
        for (int frame = 1; frame <= 1500; frame++)
        {
            Host.Frame();
            // Any change in velocity counts as a new heading. Frame 1 is exempt because the first
            // direction is picked then.
            if (rb.velocity != velocity)
            {
                Assert.True(frame == 1 || frame - lastChange >= 150, "a new direction within 3 s at frame " + frame);
                lastChange = frame;
                velocity = rb.velocity;
            }
            Assert.Equal(4f, velocity.magnitude, 4);
            directions.Add(velocity);
            // It faces the way it moves.
            Vector2 facing = new[] { Vector2.zero, new Vector2(0, 1), new Vector2(-1, 0), new Vector2(1, 0) }[mover.GetComponent<Animator>().GetInteger("faceDirection")];
            if (facing != Vector2.zero)
            {
                Assert.True((Vector2)velocity.normalized == facing);
            }
        }
        Assert.True(directions.Count >= 3);
        Assert.Empty(Host.errors);
    }
}
