using System;
using StandIn;
using UnityEngine;
using Xunit;

public class RigTests : GameTest
{
    [Fact]
    public void MouseRigWalksRunsCrouchesSlidesJumpsLooksAndBobs()
    {
        Open(0);
        PlayerController rig = Find<PlayerController>();
        Drive(rig, "W", "F2");
        Assert.False(rig);
        Assert.True(Find<PlayerController>());
    }

    [Fact]
    public void WASDRigDoesTheSameOnTheKeyboardAxes()
    {
        Open(0);
        Play.Run("wasd");
        Open(1);
        WASDPlayerController rig = Find<WASDPlayerController>();
        Play.Run("hold D 25");
        Assert.InRange(rig.transform.position.x, 1.5f, 2.5f);
        Drive(rig, "W", "F1");
        Assert.Equal("!Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    // Walk with head bob, run, slide, crouch and stand, jump, look, free the cursor, back to scene 0.
    static void Drive(dynamic rig, string forward, string backToMenu)
    {
        Transform player = rig.transform, head = rig.head.transform;
        CapsuleCollider body = rig.GetComponent<CapsuleCollider>();
        float start = player.position.z, bob = 0;
        for (int i = 0; i < 25; i++)
        {
            Play.Run("hold " + forward + " 1");
            bob = Math.Max(bob, head.position.y - player.position.y - 0.6f);
        }
        Assert.InRange(player.position.z - start, 1.5f, 2.5f);
        Assert.True(bob > 0.01f);
        Play.Run("wait 40");
        Assert.InRange(head.position.y - player.position.y - 0.6f, -0.005f, 0.005f);

        Play.Run("press Space");
        Assert.True(rig.GetComponent<Rigidbody>().velocity.y > 4);
        Play.Run("wait 50");
        start = player.position.z;
        Play.Run("hold " + forward + "+LeftShift 25");
        Assert.InRange(player.position.z - start, 3f, 4.5f);
        Play.Run("hold " + forward + "+LeftShift+LeftControl 5");
        Assert.Equal(rig.slideHeight, body.height);
        Play.Run("hold LeftControl 5");
        Assert.Equal(rig.crouchHeight, body.height);
        Play.Run("wait 10");
        Assert.Equal(2, body.height);

        Play.Run("mouse 30 0");
        Assert.InRange(player.forward.x, 0.45f, 0.55f);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play.Run("press Escape");
        Assert.True(Cursor.lockState == CursorLockMode.None && Cursor.visible);
        Play.Run("press " + backToMenu);
    }

    [Fact]
    public void BothRigsSlideAtAWalkWhenTheProfileAllowsIt()
    {
        Open(0);
        Transform mouse = Find<PlayerController>().transform;
        Find<PlayerController>().profile.onlySlideWhenRunning = false;
        Play.Run("hold W+LeftControl 25");
        Assert.InRange(mouse.position.z, 2.5f, 3.5f);
        Play.Run("wasd");
        Open(1);
        Transform wasd = Find<WASDPlayerController>().transform;
        Play.Run("hold W+LeftControl 25");
        Assert.InRange(wasd.position.z, 2.5f, 3.5f);
    }

    [Fact]
    public void StandingUpWaitsForRoomUnderACeiling()
    {
        Open(0);
        PlayerController rig = Find<PlayerController>();
        CapsuleCollider body = rig.GetComponent<CapsuleCollider>();
        Play.Run("hold LeftControl 5");
        GameObject ceiling = new GameObject("Ceiling");
        ceiling.transform.position = rig.transform.position + new Vector3(0, 1.5f, 0);
        ceiling.AddComponent<BoxCollider>().size = new Vector3(4, 0.2f, 4);
        Play.Run("wait 5");
        Assert.Equal(rig.crouchHeight, body.height);
        UnityEngine.Object.Destroy(ceiling);
        Play.Run("wait 5");
        Assert.Equal(2, body.height);
    }

    [Fact]
    public void NoJumpInTheAir()
    {
        Open(0);
        PlayerController rig = Find<PlayerController>();
        rig.transform.position = new Vector3(0, 6, 0);
        Play.Run("wait 3");
        Play.Run("press Space");
        Assert.True(rig.GetComponent<Rigidbody>().velocity.y < 0);
    }
}
