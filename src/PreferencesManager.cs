/*
 * Holds player preferences and the track picker. Start picks a PlayerProfile and passes this
 * manager to SerializationManager.Load. Outside the menu scene it enables the WASD or mouse
 * player, then applies the profile's field of view. The scroll wheel steps through saved
 * AudioConfigurations, copying each one's instrument indices into SoundEngineAdapter and showing
 * the current, previous and next crystals. UI handlers change settings and save after every
 * change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreferencesManager : MonoBehaviour
{

    private SerializationManager serializationManager;
    private SoundEngineAdapter soundEngineAdapter;
    
    public GameObject MPlayer;
    public GameObject WASDPlayer;

    [HideInInspector]
    public bool useWASD = false;

    public float volume = 0.2f;
	
    public GameObject selectedMusic;
    public GameObject prevMusic;
    public GameObject nextMusic;
    public Sprite[] crystalSprites;
    public Color32[] crystalColours;
    
    /// <summary>
    /// Index into allConfigs of the shown track; starts at 0 and wraps both ways.
    /// </summary>
    private int currentTrackIndex;
    public Camera wasdCamera;
    public Camera mouseCamera;

    public Slider volumeSlider;
    public Slider fovSlider;
    public Toggle wasdToggle;
    public Text volTex;
    public Text fovTex;
    [HideInInspector]
    public PlayerProfile currentProfile;
    public PlayerProfile defaultProfile;

    public Camera fpsCamera()
    {
        if(useWASD)
            return wasdCamera;
        else
            return mouseCamera;
    }

    void Start()
    {

        // Unity's object-to-bool check is true for a found profile that is not destroyed;
        // otherwise defaultProfile is used.
        if(FindObjectOfType<PlayerProfile>() == true)
        {
            currentProfile = FindObjectOfType<PlayerProfile>();
        }
        else
        {
            currentProfile = defaultProfile;
        }
        serializationManager = FindObjectOfType<SerializationManager>();
        soundEngineAdapter = FindObjectOfType<SoundEngineAdapter>();
        // Load runs before useWASD is read below, so whatever it sets decides which player object
        // is active.
        serializationManager.Load(this);
        // In the scene named "!Menu" both player objects are left untouched.
        if(SceneManager.GetActiveScene().name != "!Menu")
        {
            if(useWASD)
            {
                if(WASDPlayer && !WASDPlayer.activeInHierarchy)
                    WASDPlayer.SetActive(true);

                if(MPlayer)
                    MPlayer.SetActive(false);
            } else {
                if(WASDPlayer)
                    WASDPlayer.SetActive(false);

                if(MPlayer && !MPlayer.activeInHierarchy)
                    MPlayer.SetActive(true);
            }
        }
        // fpsCamera follows useWASD, so the field of view lands on the active player's camera.
        if(fpsCamera())
        {
            fpsCamera().fieldOfView = currentProfile.fov;
        }
    }

    void Update()
    {
        if(Input.mouseScrollDelta.y > 0){
            ChangeSavedConfiguration("increment");
        }
        if(Input.mouseScrollDelta.y < 0){
            ChangeSavedConfiguration("decrement");
        }

        if(volTex && volumeSlider)
        {
            // A slider value of 0.2 shows as "20%".
            volTex.text = Mathf.Round(volumeSlider.value * 100) + "%";
        }

        if(fovTex && fovSlider)
        {
            fovTex.text = fovSlider.value.ToString();
        }
    }

    public void ToggleAnything(string thing)
    {
        // Only "wasd" flips a setting, but every call saves.
        if(thing == "wasd"){
            if(useWASD)
                useWASD = false;
            else
                useWASD = true;
        }
        // then save the changes we've made to the serialized profile
        serializationManager.Save(this);
    }

    public void ChangeSavedConfiguration(string direction)
    {
        if(serializationManager.allConfigs.Count > 0){
            
            if(direction == "increment"){
                // Wraps around: with 3 configs, incrementing from 2 gives 0 and decrementing from
                // 0 gives 2. Any other direction string keeps the index but still reapplies the
                // configuration.
                if(currentTrackIndex == serializationManager.allConfigs.Count-1)
                    currentTrackIndex = 0;
                else
                    currentTrackIndex ++;
            }else if(direction == "decrement"){
                if(currentTrackIndex == 0)
                    currentTrackIndex = serializationManager.allConfigs.Count-1;
                else
                    currentTrackIndex --;
            }

            // All seven indices are copied before UpdateAllParams is called once.
            soundEngineAdapter.hats = serializationManager.allConfigs[currentTrackIndex].hatIndex;
            soundEngineAdapter.kick = serializationManager.allConfigs[currentTrackIndex].kickIndex;
            soundEngineAdapter.snare = serializationManager.allConfigs[currentTrackIndex].snareIndex;
            soundEngineAdapter.synth = serializationManager.allConfigs[currentTrackIndex].synthIndex;
            soundEngineAdapter.bass = serializationManager.allConfigs[currentTrackIndex].bassIndex;
            soundEngineAdapter.fx = serializationManager.allConfigs[currentTrackIndex].fxIndex;
            soundEngineAdapter.perc = serializationManager.allConfigs[currentTrackIndex].percIndex;
            soundEngineAdapter.UpdateAllParams();
            Image selectedMusicImage = selectedMusic.GetComponent<Image>();
            // spriteIndex and spriteColour index the crystalSprites and crystalColours arrays.
            selectedMusicImage.sprite = crystalSprites[serializationManager.allConfigs[currentTrackIndex].spriteIndex];
            selectedMusicImage.color = crystalColours[serializationManager.allConfigs[currentTrackIndex].spriteColour];
            
            Image prevMusicImage = prevMusic.GetComponent<Image>();
            // Neighbours use the same wrap: at index 0 of 3 the previous crystal is config 2 and
            // the next is config 1. With one config, all three show the same one.
            prevMusicImage.sprite = crystalSprites[serializationManager.allConfigs[(currentTrackIndex == 0 ? (serializationManager.allConfigs.Count-1) : (currentTrackIndex-1))].spriteIndex];
            prevMusicImage.color = crystalColours[serializationManager.allConfigs[(currentTrackIndex == 0 ? (serializationManager.allConfigs.Count-1) : (currentTrackIndex-1))].spriteColour];
            
            Image nextMusicImage = nextMusic.GetComponent<Image>();
            nextMusicImage.sprite = crystalSprites[serializationManager.allConfigs[(currentTrackIndex == (serializationManager.allConfigs.Count-1) ? 0 : (currentTrackIndex+1))].spriteIndex];
            nextMusicImage.color = crystalColours[serializationManager.allConfigs[(currentTrackIndex == (serializationManager.allConfigs.Count-1) ? 0 : (currentTrackIndex+1))].spriteColour];

        }
    }

    public void AdjustThing(string which)
    {
        if(which == "volume" && volumeSlider)
        {
            volume = volumeSlider.value;
        }
        else if(which == "fov" && fovSlider)
        {
            // Only stores the value; Start is what applies currentProfile.fov to the camera.
            currentProfile.fov = fovSlider.value;
        }
        // Saves after every call, even when the name matched nothing or the slider is missing.
        serializationManager.Save(this);
    }

}
