using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HubTests : GameTest
{
    [Fact]
    public void PortalFadesOutOpensTheBiomeAndItFadesIn()
    {
        Open(0);
        Assert.Contains("FMOD PlayOneShot event:/Portal", Log(() => Play.Run("hold W 80")));
        Outro outro = Find<Outro>();
        Assert.True(outro.CountDown);
        float weight = 0;
        for (int i = 0; i < 200 && SceneManager.GetActiveScene().name == "!Menu"; i++)
        {
            Engine.Frame();
            weight = outro.PPV.weight;
        }
        Assert.Equal("Biome", SceneManager.GetActiveScene().name);
        Assert.True(weight >= 0.95f);
        Engine.Frames(10);
        Assert.InRange(Find<IntroPost>().PPV.weight, 0.01f, 0.99f);
    }

    [Fact]
    public void OutroAsksToLeaveOnce()
    {
        int leaves = 0;
        Events.Leave.AddListener(() => leaves++);
        Open(0);
        Events.WeLeavin.Invoke();
        Engine.Frames(200);
        Assert.Equal(1, leaves);
    }

    [Fact]
    public void HubAnimatesAndTheGolemPullsWhenThePlayerComes()
    {
        Engine.LoadScene(0);
        Animator hub = Find<HubWorldAnimation>().AN;
        hub.speed = 0;
        Engine.Frame();
        Assert.Equal(1, hub.speed);
        Assert.Empty(hub.triggers);
        Play.Run("hold W 40");
        Assert.Contains("Golem", hub.triggers);
    }
}
