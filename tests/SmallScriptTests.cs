using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks small standalone scripts: CameraAudio's one-shot and looping sounds, the UI panel that
/// lerps on space, the screen shake, the ball controller's input and collision callbacks, and the
/// animation event handlers. Each test builds only the objects it needs and steps frames through
/// Host.
/// </summary>
public class SmallScriptTests
{
    [Fact]
    public void CameraAudioLoopsTheBgmAndPlaysJinglesAndTheRupeeSound()
    {
        World.Players();
        Host.Frame();
        CameraAudio audio = CameraAudio.cameraAudio;
        AudioSource source = audio.GetComponent<AudioSource>();
        // playPickUp plays two sounds without setting the source clip. playBGM sets BGM as a
        // looping clip. playRupeeObtain records its sound and turns looping off.
        audio.playPickUp();
        Assert.Equal(new[] { "pickUp", "getTreasure" }, Host.sounds.ToArray());
        Assert.Null(source.clip);
        audio.playBGM();
        Assert.True(source.loop);
        Assert.Equal("BGM", source.clip.name);
        audio.playRupeeObtain();
        Assert.Equal(new[] { "pickUp", "getTreasure", "BGM", "rupeeObtain" }, Host.sounds.ToArray());
        Assert.False(source.loop);
    }

    [Fact]
    public void SpaceSlidesThePanelOutAndBack()
    {
        RectTransform panel = null;
        World.Build(() =>
        {
            GameObject go = new GameObject("Panel");
            panel = go.AddComponent<RectTransform>();
            go.AddComponent<LerpToDesiredUIPosition>();
        });
        Host.Frame("space");
        // Each frame covers a tenth of the remaining gap. Going out from 0 toward -272 gives -27.2
        // after one frame, and the return from about -272 gives -244.8.
        Assert.Equal(-27.2f, panel.anchoredPosition.x, 3);
        Host.Frames(100);
        Assert.InRange(panel.anchoredPosition.x, -272f, -271.9f);
        Host.Frame("space");
        Assert.Equal(-244.8f, panel.anchoredPosition.x, 1);
        Host.Frames(100);
        Assert.InRange(panel.anchoredPosition.x, -0.1f, 0f);
    }

    [Fact]
    public void ShakeJittersWithinTheRadiusThenReturnsToTheLocalOrigin()
    {
        GameObject camera = null;
        World.Build(() =>
        {
            GameObject rig = new GameObject("Rig");
            rig.transform.position = new Vector3(8, 6, -10);
            camera = new GameObject("Camera");
            camera.transform.parent = rig.transform;
            camera.transform.localPosition = Vector3.zero;
            camera.AddComponent<ScreenShakeEffect>();
        });
        Host.Frame();
        // Shake for 0.5 s lasts 25 frames, during which the camera's local offset always has
        // length 0.3. One frame later it is back at the rig's position.
        ScreenShakeEffect.Shake(0.5f, 0.3f);
        for (int i = 0; i < 25; i++)
        {
            Assert.Equal(0.3f, camera.transform.localPosition.magnitude, 3);
            Host.Frame();
        }
        Host.Frame();
        Assert.Equal(new Vector3(8, 6, -10), camera.transform.position);
    }

    [Fact]
    public void TheFunBallSpeedsUpWithTheArrowsAndRunsItsCallbacksInOrderOnACollision()
    {
        GameObject ball = null;
        World.Build(() =>
        {
            ball = new GameObject("Ball");
            Scenes.Body(ball);
            Scenes.Box(ball, 1, 1, false);
            ball.AddComponent<EECS494FunBallController>();
            Scenes.Box(Scenes.Make("Wall", "Untagged", null, new Vector3(3, 0, 0)), 1, 1, false);
        });
        var calls = new List<string>();
        EECS494FunBallController controller = ball.GetComponent<EECS494FunBallController>();
        // Callbacks run in the order they were added, and each receives the collision.
        controller.collision_callbacks.Add(c => calls.Add("first " + c.gameObject.name));
        controller.collision_callbacks.Add(c => calls.Add("second " + c.gameObject.name));
        Host.Frames(50, "right");
        // After 50 frames of right, the x velocity is 1 and only the z position is frozen.
        Assert.Equal(1f, ball.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.Equal(RigidbodyConstraints.FreezePositionZ, ball.GetComponent<Rigidbody>().constraints);
        // 150 more frames carry the ball into the wall at x 3.
        Host.Frames(150, "right");
        Assert.Equal(new[] { "first Wall", "second Wall" }, calls.ToArray());
    }

    [Fact]
    public void AnimationEventsRemovePlayAndStopFlashing()
    {
        GameObject dragon = null, thing = null;
        World.Players(false, () =>
        {
            dragon = Scenes.Dragon(null, new Vector3(12, 7, 0));
            thing = Scenes.Make("Thing", "Untagged", null, Vector3.zero);
            thing.AddComponent<AnimationEvent>().clip = Scenes.Sound("chime");
        });
        Host.Frame();
        // One point of damage sets flashing, which is cleared within 55 frames.
        dragon.GetComponent<Health>().changeHealth(-1, Vector3.zero);
        Assert.True(dragon.GetComponent<Animator>().GetBool("flashing"));
        Host.Frames(55);
        Assert.False(dragon.GetComponent<Animator>().GetBool("flashing"));
        // playClip plays the assigned clip, and selfDestroy and destroy remove their objects by
        // the next frame.
        thing.SendMessage("playClip");
        Assert.Contains("chime", Host.sounds);
        thing.SendMessage("selfDestroy");
        dragon.SendMessage("destroy");
        Host.Frame();
        Assert.True(thing == null && dragon == null);
    }
}
