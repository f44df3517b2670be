using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void CreaturesGetAwayFromThePlayerAndMoveAtRandom()
    {
        Open(1);
        RandomMovement[] creatures = Object.FindObjectsOfType<RandomMovement>();
        Vector3[] start = creatures.Select(c => c.transform.position).ToArray();
        Transform player = Find<PlayerController>().transform;
        foreach (RandomMovement creature in creatures)
        {
            player.position = creature.transform.position + new Vector3(2, 0.5f, 0);
            Engine.Frames(2);
            Assert.True(creature.GetComponent<Rigidbody>().velocity.x < 0);
            player.position = new Vector3(0, 1, -20);
            Engine.Frames(2);
        }
        Engine.Frames(12 * 50);
        Assert.All(creatures.Select((c, i) => (c.transform.position - start[i]).magnitude), moved => Assert.True(moved > 0.5f));
    }

    [Fact]
    public void SceneryTurnsSeeksKeepsAndFeelsTheGround()
    {
        bool touched = false;
        Events.TouchingGround.AddListener(() => touched = true);
        Open(0);
        FerrisWheel wheel = Find<FerrisWheel>();
        Quaternion before = wheel.transform.rotation;
        ParticleSeek seek = Find<ParticleSeek>();
        DontDestroyThis kept = Find<DontDestroyThis>();
        Engine.Frames(30);
        Assert.NotEqual(before.y, wheel.transform.rotation.y);
        wheel.GetComponent<PowerupRotater>().enabled = false;
        Engine.Frame();
        Assert.Equal(wheel.transform.rotation.y, wheel.PreRotation.y);
        ParticleSystem.Particle[] parts = new ParticleSystem.Particle[8];
        seek.GetComponent<ParticleSystem>().GetParticles(parts);
        Assert.All(parts, p => Assert.True(Vector3.Dot(p.velocity, seek.target.position - seek.transform.TransformPoint(p.position)) > 0));
        Assert.True(touched && Find<TouchingTheGround>().Touching);
        Open(1);
        Assert.Same(kept, Find<DontDestroyThis>());
    }
}
