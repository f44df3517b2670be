using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

public class EffectsTests : GameTest
{
    [Fact]
    public void EffectsEngineStaysOneOutsideTheMenuAndPlaysEffects()
    {
        Open(0);
        Assert.False(Find<EffectsEngineAdapter>());
        Open(1);
        EffectsEngineAdapter effects = Find<EffectsEngineAdapter>();
        GameObject second = new GameObject("Second effects");
        second.AddComponent<EffectsEngineAdapter>();
        Assert.False(second);
        Assert.Same(effects, EffectsEngineAdapter.Instance);

        Dictionary<string, float> sent = effects.EffectsEngineEmitter.parameters;
        Assert.Equal(0.2f, sent["PickupVolume"]);
        effects.TriggerEffect();
        Engine.Frame();
        Assert.True(sent.ContainsKey(EffectsEngineAdapter.PitchParamID));
        Engine.Frames(600);
        sent.Clear();
        Engine.Frames(35 * 50 - 600);
        string[] effectIds = { EffectsEngineAdapter.ReverbParamID, EffectsEngineAdapter.DelayParamID, EffectsEngineAdapter.PitchParamID,
            EffectsEngineAdapter.TremoloParamID, EffectsEngineAdapter.FlangerParamID };
        Assert.Contains(sent.Keys, effectIds.Contains);
    }

    [Fact]
    public void EffectsFadeEachInstrumentInUpToTheVolumePreference()
    {
        Open(1);
        EffectsEngineAdapter e = Find<EffectsEngineAdapter>();
        Engine.Frames(20 * 50);
        float[] levels = { e.HatV, e.FxV, e.KickV, e.SnareV, e.PercV, e.BassV, e.SynthV };
        Assert.All(levels, v => Assert.InRange(v, 0.2f, 0.2f + Time.deltaTime / 6 + 1e-4f));
        Assert.Equal(e.VolumeCurve.EffectCurve.Evaluate(e.HatV), e.EffectsEngineEmitter.parameters[EffectsEngineAdapter.HatVolumeParamID]);
        Engine.Frames(50);
        Assert.Equal(levels[0], e.HatV);
    }

    [Fact]
    public void AnyChangeSetsOffTheVisualReactions()
    {
        Open(1);
        PostProcessCrossfade crossfade = Find<PostProcessCrossfade>();
        MeltingShaderShift melting = Find<MeltingShaderShift>();
        RainingShaderShift raining = Find<RainingShaderShift>();
        ShaderShiftWacky wacky = Find<ShaderShiftWacky>();
        Engine.Frames(10);
        Events.ChangeFx.Invoke();
        PostProcessProfile next = crossfade.CrossfadePPV.profile;
        Texture melted = melting.MeltingShaderList[0].GetTexture(melting.TransitionTextureRef);
        Texture rained = raining.RainingShaderList[0].GetTexture(raining.TransitionTextureRef);
        Engine.Frames(150);
        Assert.Same(next, crossfade.MainPPV.profile);
        Assert.Same(melted, melting.MeltingShaderList[0].GetTexture(melting.BaseTextureRef));
        Assert.Same(rained, raining.RainingShaderList[0].GetTexture(raining.BaseTextureRef));
        Assert.True(wacky.LandShader.GetFloat("Vector1_626088B9") >= 1);
        Assert.InRange(wacky.GlobalPPV.weight, 0.01f, wacky.PPVLimit);

        // Any texture of the list can come next, the last one too.
        HashSet<Texture> melts = new HashSet<Texture>(), rains = new HashSet<Texture>();
        for (int i = 0; i < 50; i++)
        {
            Events.ChangeFx.Invoke();
            melts.Add(melting.MeltingShaderList[0].GetTexture(melting.TransitionTextureRef));
            rains.Add(raining.RainingShaderList[0].GetTexture(raining.TransitionTextureRef));
        }
        Assert.Contains(melting.TextureList.Last(), melts);
        Assert.Contains(raining.TextureList.Last(), rains);
    }

    [Fact]
    public void ProfileScrollWrapsBothWays()
    {
        Open(1);
        ScrollThroughShaders scroll = Find<ScrollThroughShaders>();
        Assert.Same(scroll.profiles[0], scroll.PPV.profile);
        Play.Run("scroll 1");
        Assert.Same(scroll.profiles[2], scroll.PPV.profile);
        Play.Run("press Z");
        Assert.Same(scroll.profiles[0], scroll.PPV.profile);
        Play.Run("scroll -1");
        Assert.Same(scroll.profiles[1], scroll.PPV.profile);
        Play.Run("press X");
        Assert.Same(scroll.profiles[0], scroll.PPV.profile);
    }
}
