using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SettingsOpenTheNextSceneWithTheChosenRigAndFov()
    {
        Open(0);
        Play.Run("volume 0.5");
        Play.Run("fov 90");
        Play.Run("wasd");
        PreferencesManager pref = Find<PreferencesManager>();
        Assert.Equal("50%", pref.volTex.text);
        Assert.Equal("90", pref.fovTex.text);

        Open(1);
        pref = Find<PreferencesManager>();
        Assert.True(pref.WASDPlayer.activeSelf);
        Assert.False(pref.MPlayer.activeSelf);
        Assert.Equal(90, pref.wasdCamera.fieldOfView);
        Assert.Equal(0.5f, pref.volume);
    }

    [Fact]
    public void SavedTracksStepWithTheWheelAndWrapBothWays()
    {
        Open(0);
        SoundEngineAdapter music = Find<SoundEngineAdapter>();
        foreach (int hats in new[] { 1, 2, 3 })
        {
            music.hats = hats;
            music.perc = hats + 1;
            Play.Run("save");
        }
        Play.Run("scroll -1");
        Assert.Equal(new[] { 3, 0, 0, 0, 0, 0, 4 }, Playing(music));
        Assert.Equal(4f, music.MusicEmitter.parameters[SoundEngineAdapter.PercParamID]);
        AssertCrystals(2, 1, 0);
        Play.Run("scroll 1");
        Assert.Equal(1, music.hats);
        Play.Run("scroll 1");
        Assert.Equal(2, music.hats);
        AssertCrystals(1, 0, 2);
    }

    static void AssertCrystals(int selected, int previous, int next)
    {
        PreferencesManager pref = Find<PreferencesManager>();
        SerializationManager save = Find<SerializationManager>();
        Assert.Same(pref.crystalSprites[save.allConfigs[selected].spriteIndex], pref.selectedMusic.GetComponent<Image>().sprite);
        Assert.Equal((Color)pref.crystalColours[save.allConfigs[selected].spriteColour], pref.selectedMusic.GetComponent<Image>().color);
        Assert.Same(pref.crystalSprites[save.allConfigs[previous].spriteIndex], pref.prevMusic.GetComponent<Image>().sprite);
        Assert.Same(pref.crystalSprites[save.allConfigs[next].spriteIndex], pref.nextMusic.GetComponent<Image>().sprite);
    }

    [Fact]
    public void SaveFileKeepsSettingsAndTracksAndQuittingSaves()
    {
        Assert.Contains("No preference file found", Log(() => Open(0)));
        Assert.Equal(0.2f, Find<PreferencesManager>().volume);
        Play.Run("fov 85");
        Play.Run("wasd");
        Find<SoundEngineAdapter>().kick = 2;
        Play.Run("save");
        Find<PreferencesManager>().volume = 0.7f;
        Engine.Quit();
        Assert.Contains("\"volume\":0.7", File.ReadAllText(SaveFile));

        Restart();
        Open(0);
        PreferencesManager pref = Find<PreferencesManager>();
        Assert.True(pref.useWASD && pref.wasdToggle.isOn);
        Assert.Equal(0.7f, pref.volumeSlider.value);
        Assert.Equal(85, pref.fovSlider.value);
        Assert.Equal(2, Find<SerializationManager>().allConfigs.Single().kickIndex);
    }

    [Fact]
    public void MenuCubePicksAndSavesAShaderAndShowsItElsewhere()
    {
        do Open(0);
        while (Find<RandomCube>().cubeShaderIndex == 0);
        RandomCube cube = Find<RandomCube>();
        int picked = cube.cubeShaderIndex;
        Assert.Same(cube.shaders[picked], cube.GetComponent<MeshRenderer>().material);

        Open(1);
        cube = Find<RandomCube>();
        Assert.Equal(picked, cube.cubeShaderIndex);
        Assert.Same(cube.shaders[picked], cube.GetComponent<MeshRenderer>().material);
    }
}
