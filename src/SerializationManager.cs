/*
 * Stores player preferences and a list of generated audio configurations as JSON in the persistent
 * data folder. SaveFile is the flat record that JsonUtility writes. SerializationManager fills it
 * from a PreferencesManager on the same object, the shared allConfigs list and any RandomCube in
 * the scene. Load writes those values back to the preferences and to any linked UI controls.
 * Saving happens on quit and after each new audio configuration is recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using UnityEngine.SceneManagement;
[Serializable]
public class SaveFile
{
    // would be nice to use a deep class here, but JsonUtility does not yet have that support
    public bool wasd;
    public List<AudioConfiguration> allConfigs; 
    public float volume;
    public float fov;
    public int menuShaderIndex;
}
public class SerializationManager : MonoBehaviour
{
    public string saveDataName = "gameSave.dat";
    private PreferencesManager preferencesManager;
    private SoundEngineAdapter soundEngineAdapter;
    public string[] randomAssWords;
    public string[] moreRandomAssWords;
    [HideInInspector]
    public List<AudioConfiguration> allConfigs;
    /// <summary>
    /// Builds a label from one word of each array followed by a number from 0 to 98, because the
    /// int Random.Range excludes its upper bound.
    /// </summary>
    public string Name()
    {
        int i = UnityEngine.Random.Range(0, randomAssWords.Length - 1);
        int j = UnityEngine.Random.Range(0, moreRandomAssWords.Length - 1);
        return randomAssWords[i] + moreRandomAssWords[j] + UnityEngine.Random.Range(0, 99).ToString();
    }
    public string PathToSave
    {
        get
        {
            // The path is rebuilt on each access from saveDataName, so changing that field changes
            // where later saves and loads go.
            return Application.persistentDataPath + "/" + saveDataName;
        }
    }
    private void Start()
    {
        preferencesManager = GetComponent<PreferencesManager>();
        // A capacity of 10 only preallocates, and the list can grow past it; Load replaces this
        // list with the one read from disk.
        allConfigs = new List<AudioConfiguration>(10);
        soundEngineAdapter = FindObjectOfType<SoundEngineAdapter>();
    }

    void Update()
    {

    }

    private void OnApplicationQuit()
    {
        // Nothing is saved on quit if no PreferencesManager was found on this object.
        if (preferencesManager != null)
        {
            Save(preferencesManager);
        }
    }
    public void UpdateAudioConfigList()
    {
        // Takes a snapshot of the adapter's current index for each instrument, adds random sprite
        // and colour indices, appends it and saves right away, so each new track is written to
        // disk before quit.
        var newConfig = new AudioConfiguration();
        newConfig.name = Name();
        newConfig.hatIndex = soundEngineAdapter.hats;
        newConfig.kickIndex = soundEngineAdapter.kick;
        newConfig.snareIndex = soundEngineAdapter.snare;
        newConfig.synthIndex = soundEngineAdapter.synth;
        newConfig.bassIndex = soundEngineAdapter.bass;
        newConfig.fxIndex = soundEngineAdapter.fx;
        newConfig.percIndex = soundEngineAdapter.perc;
        newConfig.spriteIndex = UnityEngine.Random.Range(0,preferencesManager.crystalSprites.Length-1);
        newConfig.spriteColour = UnityEngine.Random.Range(0, preferencesManager.crystalColours.Length - 1);
        allConfigs.Add(newConfig);
        Debug.Log("Added new track " + newConfig.name);
        Debug.Log(allConfigs.Count + "songs in list");
        Save(preferencesManager);
    }
    public void Save(PreferencesManager pref)
    {
        // An empty name would make PathToSave point at the data folder itself, so saving is
        // refused.
        if (saveDataName == "")
        {
            Debug.LogError("Name of preferences file not defined", gameObject);
            return;
        }
        Debug.Log("Saving preferences");

        SaveFile saveFile = new SaveFile();
        saveFile.wasd = pref.useWASD;
        // saveFile refers to the live allConfigs list itself rather than to a separate copy.
        saveFile.allConfigs = allConfigs;
        saveFile.volume = pref.volume;
        // When no RandomCube or profile exists, menuShaderIndex and fov stay at their default 0,
        // and that 0 is written.
        if (FindObjectOfType<RandomCube>())
        {
            saveFile.menuShaderIndex = FindObjectOfType<RandomCube>().cubeShaderIndex;
        }
        if (pref.currentProfile)
        {
            saveFile.fov = pref.currentProfile.fov;
        }


        // WriteAllText replaces any earlier save file.
        File.WriteAllText(PathToSave, JsonUtility.ToJson(saveFile));
        Debug.Log("Done");
    }
    public void Load(PreferencesManager pref)
    {
        if (saveDataName == "")
        {
            Debug.LogError("Name of preferences file not defined", gameObject);
            return;
        }
        Debug.Log("Loading preferences");
    
        if (File.Exists(PathToSave))
        {
            SaveFile saveFile = JsonUtility.FromJson<SaveFile>(File.ReadAllText(PathToSave));
            // Outside the scene named "!Intro" the saved WASD setting is applied; in that scene it
            // is skipped, but the other values still load.
            if (SceneManager.GetActiveScene().name != "!Intro")
            {
                pref.useWASD = saveFile.wasd;
               
            }
            // The in-memory list is replaced as a whole, so tracks added before loading are
            // dropped.
            allConfigs = saveFile.allConfigs;
            pref.volume = saveFile.volume;

            if(pref.currentProfile)
            {
                pref.currentProfile.fov = saveFile.fov;
            }

            // The UI controls are updated after the values are set, so they show what was loaded.
            if (pref.volumeSlider)
            {
                pref.volumeSlider.value = pref.volume;
            }
            if (pref.fovSlider)
            {
                if(pref.currentProfile)
                {
                    pref.fovSlider.value = pref.currentProfile.fov;
                }
            }
            if (pref.wasdToggle)
            {
                pref.wasdToggle.isOn = pref.useWASD;
            }
            if(FindObjectOfType<RandomCube>())
            {
                FindObjectOfType<RandomCube>().cubeShaderIndex = saveFile.menuShaderIndex;
            }
            Debug.Log("Done.");
        }
        else
        {
            Debug.Log("No preference file found");
        }
    }

}
