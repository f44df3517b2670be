using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class MusicTests : GameTest
{
    [Fact]
    public void PowerupChangesItsInstrumentHidesAndComesBack()
    {
        Open(1);
        PowerupController powerup = Find<PowerupController>();
        SoundEngineAdapter music = Find<SoundEngineAdapter>();
        Assert.Same(Face(powerup), powerup.PowerupFaces[0].sprite);
        int instrument = (int)powerup.MyInstrument;
        int before = Playing(music)[instrument];
        Assert.Contains("FMOD PlayOneShot event:/Powerup", Log(() => Play.Run("hold W 60")));
        Assert.NotEqual(before, Playing(music)[instrument]);
        Assert.False(powerup.GetComponent<BoxCollider>().enabled || powerup.MyChildren[0].activeSelf);

        Play.Run("wait " + (int)((powerup.WaitTimeTillRespawn + 0.5f) / Time.deltaTime));
        Assert.True(powerup.GetComponent<BoxCollider>().enabled && powerup.MyChildren[0].activeSelf);
        Assert.Same(Face(powerup), powerup.PowerupFaces[0].sprite);
        float scale = powerup.transform.localScale.x;
        Play.Run("wait 20");
        Assert.True(powerup.transform.localScale.x > scale);
    }

    static Sprite Face(PowerupController p) { return new[] { p.HatS, p.KickS, p.SnareS, p.SynthS, p.BassS, p.FxS, p.PercS }[(int)p.MyInstrument]; }

    [Fact]
    public void EachChangeEventChangesItsOwnInstrumentAndSendsIt()
    {
        Open(1);
        SoundEngineAdapter music = Find<SoundEngineAdapter>();
        UnityEvent[] changes = { Events.ChangeHats, Events.ChangeKicks, Events.ChangeSnare, Events.ChangeSynth, Events.ChangeBass, Events.ChangeFx, Events.ChangePerc };
        string[] parameters = { SoundEngineAdapter.HatsParamID, SoundEngineAdapter.KickParamID, SoundEngineAdapter.SnareParamID,
            SoundEngineAdapter.SynthParamID, SoundEngineAdapter.BassParamID, SoundEngineAdapter.FxParamID, SoundEngineAdapter.PercParamID };
        for (int i = 0; i < 7; i++)
        {
            int[] before = Playing(music);
            changes[i].Invoke();
            Assert.Equal(Enumerable.Range(0, 7).Select(j => j == i), Changed(before, Playing(music)));
            Assert.Equal(Playing(music)[i], music.MusicEmitter.parameters[parameters[i]]);
        }
    }

    [Fact]
    public void DebugKeysChangeOneInstrumentEachAndSpaceChangesAllAndTheWorld()
    {
        Open(1);
        SoundEngineAdapter music = Find<SoundEngineAdapter>();
        GenerationManager world = Find<GenerationManager>();
        string[] keys = { "Z", "X", "C", "V", "B" };
        for (int i = 0; i < keys.Length; i++)
        {
            int[] before = Playing(music);
            world.WorldVolume.profile = null;
            Play.Run("press " + keys[i]);
            Assert.Equal(Enumerable.Range(0, 7).Select(j => j == i), Changed(before, Playing(music)));
            Assert.NotNull(world.WorldVolume.profile);
        }
        int[] all = Playing(music);
        Transform piece = world.transform.Cast<Transform>().First();
        Play.Run("press Space");
        Assert.All(Changed(all, Playing(music)), Assert.True);
        Assert.False(piece);
    }

    [Fact]
    public void GenerationPlacesPaletteMeshesAroundItselfAndDressesThem()
    {
        Open(1);
        GenerationManager world = Find<GenerationManager>();
        List<Transform> pieces = world.transform.Cast<Transform>().ToList();
        Assert.Equal(world.PieceCount, pieces.Count);
        foreach (Transform piece in pieces)
        {
            Assert.Contains(piece.GetComponent<MeshFilter>().sharedMesh, world.Palette.meshes.Select(m => m.sharedMesh));
            Assert.Contains(piece.GetComponent<MeshRenderer>().material, world.Palette.materials);
            Assert.InRange(piece.localPosition.x, -world.WorldRadius, world.WorldRadius);
            Assert.InRange(piece.localPosition.z, -world.WorldRadius, world.WorldRadius);
        }
        Assert.Contains(world.WorldVolume.profile, world.Palette.profiles);
        world.InitializeWorld();
        Assert.Equal(world.PieceCount, world.transform.childCount);
        Assert.All(pieces, p => Assert.False(p));
    }
}
