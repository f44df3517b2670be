using System.Linq;
using System.Reflection;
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
        Transform player = Find<PlayerController>().transform;
        foreach (RandomMovement creature in creatures)
        {
            player.position = creature.transform.position + new Vector3(2, 0.5f, 0);
            Engine.Frames(2);
            Assert.True(creature.GetComponent<Rigidbody>().velocity.x < 0);
            player.position = new Vector3(0, 1, -20);
            Engine.Frames(2);
        }
        // Once they have fled, each leap or slide goes one way: dir1 (1, 3) at strength 2, not several directions stacked.
        Engine.Frames(200);
        Vector3[] start = creatures.Select(c => c.transform.position).ToArray();
        foreach (RandomMovement creature in creatures)
        {
            typeof(RandomMovement).GetField("randomDir", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(creature, 0);
            typeof(RandomMovement).GetField("randomLeapStrength", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(creature, 2f);
        }
        float[] fastest = new float[creatures.Length];
        for (int f = 0; f < 280; f++)
        {
            Engine.Frame();
            for (int i = 0; i < creatures.Length; i++) fastest[i] = System.Math.Max(fastest[i], creatures[i].GetComponent<Rigidbody>().velocity.x);
        }
        Assert.All(fastest, vx => Assert.InRange(vx, 0.5f, 2.5f));
        Engine.Frames(120);
        Assert.All(creatures.Select((c, i) => (c.transform.position - start[i]).magnitude), moved => Assert.True(moved > 0.5f));
    }

    [Fact]
    public void SceneryTurnsSeeksKeepsAndFeelsTheGround()
    {
        bool touched = false, left = false;
        Events.TouchingGround.AddListener(() => touched = true);
        Events.NotTouchingGround.AddListener(() => left = true);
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
        TouchingTheGround rock = Find<TouchingTheGround>();
        Rigidbody body = rock.GetComponent<Rigidbody>();
        body.velocity = new Vector3(1, 0, 0);
        Engine.Frames(5);
        Assert.True(touched && rock.Touching && !left);
        // Lifted and dropped onto a prop, it has left the ground and does not take the prop for it.
        body.velocity = Vector3.zero;
        GameObject prop = new GameObject("Prop");
        prop.transform.position = rock.transform.position + new Vector3(0, 1.5f, 0);
        prop.AddComponent<BoxCollider>();
        rock.transform.position += new Vector3(0, 3, 0);
        Engine.Frames(30);
        Assert.True(left && !rock.Touching);
        Open(1);
        Assert.Same(kept, Find<DontDestroyThis>());
    }
}
