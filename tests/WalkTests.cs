using UnityEngine;
using Xunit;

public class WalkTests
{
    [Fact]
    public void HoldingRightWalksRightFacingRightAndHorizontalWinsOverVertical()
    {
        GameObject link = World.Players();
        // Physics runs before Update, so the first frame only sets the velocity: 10 steps of 4 * 0.02.
        Host.Frames(11, "right");
        Assert.Equal(4.8f, link.transform.position.x, 4);
        Assert.Equal(3, link.GetComponent<Animator>().GetInteger("faceDirection"));
        Host.Frames(5, "up", "right");
        Assert.Equal(5.2f, link.transform.position.x, 4);
        Assert.Equal(5f, link.transform.position.y, 4);
        Assert.Empty(Host.errors);
    }
}
