// The start: does the engine's part and no more. It builds the scenes that the scripts expect, in
// code and with blank placeholder art, registers them (0: "!Menu", the hub with the menu; 1: a biome),
// starts at "!Menu" and plays frames on commands typed one a line.
using System;
using System.Globalization;
using System.Linq;
using FMODUnity;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Play
{
    /// <summary>
    /// Register makes this once, and every rig in every scene shares it. The scene builders read
    /// this field and the ones below, so Register must run before any scene loads, as it does in
    /// Main.
    /// </summary>
    static PlayerProfile profile;
    static EffectsCurves volumeCurve;
    static AssetPalette palette;
    /// <summary>
    /// Register sizes these as 3 profiles, 9 materials, 3 textures and 7 sprites. Materials 0-2 go
    /// to the palette and the menu cube, 3-4 to melting, 5-6 to raining and 4-8 to the wacky shift,
    /// so 4, 5 and 6 each serve twice. Sprites 0-6 are the powerup faces, and 0-2 are also the
    /// crystals.
    /// </summary>
    static PostProcessProfile[] profiles;
    static Material[] materials;
    static Texture[] textures;
    static Sprite[] sprites;

    public static void Main()
    {
        Register();
        // One frame is played before the first status line, so that line reports a scene that has
        // already run.
        Engine.LoadScene(0);
        Engine.Frame();
        Console.WriteLine(Status());
        string line;
        // Stops at the end of input or at "quit"; a blank line plays no frame.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            if (line.Trim().Length > 0) Console.WriteLine(Run(line));
        Engine.Quit();
        // The exit code is 1 when Engine.exceptions is not zero, and 0 otherwise.
        Environment.Exit(Engine.exceptions == 0 ? 0 : 1);
    }

    // One typed command: plays its frames and answers with the status line.
    public static string Run(string line)
    {
        // Split on single spaces, so two spaces in a row give an empty word. A missing word or a
        // bad key or number throws, and neither Run nor Main catches it.
        string[] w = line.Trim().Split(' ');
        switch (w[0])
        {
            case "hold":
            case "press":
                // Keys are KeyCode names joined by '+', in any case: "press leftshift+w" holds
                // LeftShift and W together for one frame.
                KeyCode[] keys = w[1].Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray();
                foreach (KeyCode k in keys) Engine.SetKey(k, true);
                // Keys go down before the frames and up after them, so the next command starts
                // with them released; "hold w 30" plays 30 frames.
                Engine.Frames(w[0] == "hold" ? int.Parse(w[2]) : 1);
                foreach (KeyCode k in keys) Engine.SetKey(k, false);
                break;
            case "mouse": Engine.MoveMouse(Number(w[1]), Number(w[2])); Engine.Frame(); break;
            case "scroll": Engine.Scroll(Number(w[1])); Engine.Frame(); break;
            case "wait": Engine.Frames(int.Parse(w[1])); break;
            // Each menu command sets a control and then calls the PreferencesManager handler for
            // that setting directly.
            case "volume": Click(pref => { pref.volumeSlider.value = Number(w[1]); pref.AdjustThing("volume"); }); break;
            case "fov": Click(pref => { pref.fovSlider.value = Number(w[1]); pref.AdjustThing("fov"); }); break;
            case "wasd": Click(pref => { pref.wasdToggle.isOn = !pref.wasdToggle.isOn; pref.ToggleAnything("wasd"); }); break;
            case "save": Click(pref => pref.GetComponent<SerializationManager>().UpdateAudioConfigList()); break;
            default: return "unknown command: " + line;
        }
        return Status();
    }

    // A control of the menu, used within a frame of the scene as it stands.
    static void Click(Action<PreferencesManager> use)
    {
        // One frame runs before the control is used and one after, so Status reports a scene that
        // has run with the change.
        Engine.Frame();
        use(UnityEngine.Object.FindObjectOfType<PreferencesManager>());
        Engine.Frame();
    }

    /// <summary>
    /// Uses the invariant culture, so "0.5" means a half on any locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static string Status()
    {
        // A WASD controller wins over a mouse one. With neither, the line shows rig=none pos=-.
        MonoBehaviour rig = (MonoBehaviour)UnityEngine.Object.FindObjectOfType<WASDPlayerController>() ?? UnityEngine.Object.FindObjectOfType<PlayerController>();
        // The music object Register builds outlives scene loads, so this finds it in either scene.
        SoundEngineAdapter m = UnityEngine.Object.FindObjectOfType<SoundEngineAdapter>();
        // Gives a line such as "[Biome] rig=wasd pos=(0.00, 1.00, 0.00) music=0 0 0 0 0 0 0": the
        // scene, the rig, its position, then the variations of hats, kick, snare, synth, bass, fx
        // and perc.
        return string.Format("[{0}] rig={1} pos={2} music={3} {4} {5} {6} {7} {8} {9}", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name,
            rig is WASDPlayerController ? "wasd" : rig ? "mouse" : "none", rig ? rig.transform.position.ToString() : "-", m.hats, m.kick, m.snare, m.synth, m.bass, m.fx, m.perc);
    }

    public static void Register()
    {
        profile = ScriptableObject.CreateInstance<PlayerProfile>();
        // ~0 sets every bit, so every layer counts as ground.
        profile.walkSpeed = 4; profile.maxSlopeDot = -0.5f; profile.groundLayers = ~0;
        profile.normalPhyMat = new PhysicMaterial(); profile.jumpPhyMat = new PhysicMaterial();
        profile.xSensitivity = profile.ySensitivity = profile.smoothTime = 1;
        profile.lookClampInDegrees = new Vector2(360, 180);
        profile.fov = 70;
        profile.allowRun = profile.allowCrouch = profile.allowSlide = profile.onlySlideWhenRunning = profile.allowJump = profile.useHeadBob = true;
        profile.runKey = KeyCode.LeftShift; profile.runModifier = 2;
        profile.crouchKey = profile.slideKey = KeyCode.LeftControl; profile.crouchModifier = 0.5f; profile.slideModifier = 1.5f;
        profile.jumpKey = KeyCode.Space; profile.jumpForce = 5; profile.groundCheckDistance = 0.1f; profile.jumpGraceFrames = 2;
        profile.headbobCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        profile.minVelToDoHeadBob = 0.5f; profile.headbobForce = 4; profile.headBobSpeed = 2;

        volumeCurve = ScriptableObject.CreateInstance<EffectsCurves>();
        // Maps each input in [0, 1] to itself; this one instance goes to the effects adapter of
        // every scene.
        volumeCurve.EffectCurve = AnimationCurve.Linear(0, 0, 1, 1);
        profiles = Enumerable.Range(0, 3).Select(i => ScriptableObject.CreateInstance<PostProcessProfile>()).ToArray();
        materials = Enumerable.Range(0, 9).Select(i => new Material { name = "Material " + i }).ToArray();
        textures = Enumerable.Range(0, 3).Select(i => new Texture { name = "Texture " + i }).ToArray();
        sprites = Enumerable.Range(0, 7).Select(i => new Sprite { name = "Sprite " + i }).ToArray();
        palette = ScriptableObject.CreateInstance<AssetPalette>();
        // A mesh needs a MeshFilter and so a GameObject. These holders are made before any scene,
        // kept across loads and switched off, and GenerationManager copies their sharedMesh into
        // its pieces.
        palette.meshes = Enumerable.Range(0, 3).Select(i => Make("Palette mesh " + i, Vector3.zero).AddComponent<MeshFilter>()).ToArray();
        foreach (MeshFilter mesh in palette.meshes) { mesh.sharedMesh = new Mesh(); UnityEngine.Object.DontDestroyOnLoad(mesh.gameObject); mesh.gameObject.SetActive(false); }
        palette.materials = materials.Take(3).ToArray();
        palette.profiles = profiles;

        // The music plays on from scene to scene, so that the tracks made in a biome can be saved in the menu.
        GameObject music = Make("Music", Vector3.zero);
        // This object is made once per run, so the adapter's Start subscribes to the static Events
        // only once.
        music.AddComponent<SoundEngineAdapter>().MusicEmitter = music.AddComponent<StudioEventEmitter>();
        UnityEngine.Object.DontDestroyOnLoad(music);

        // Index 1 is the scene that SendToBiome.BiomeRef names in the hub.
        Engine.RegisterScene(0, "!Menu", BuildHub);
        Engine.RegisterScene(1, "Biome", BuildBiome);
    }

    static void BuildHub()
    {
        // The hub has only a mouse rig, so Managers gets null for the WASD one.
        GameObject player = Rig("Player", false, new Vector3(0, 1, 0));
        Managers(player, null);
        // The top face is at y = 0 (centre -0.5, height 1), so a rig at y = 1 with the default
        // capsule height of 2 starts with its base resting on it.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), false).tag = "Ground";

        // A single Animator, shared by HubWorldAnimation and the golem plate.
        Animator hub = Make("Hub", new Vector3(0, 0, 10)).AddComponent<Animator>();
        hub.gameObject.AddComponent<HubWorldAnimation>().AN = hub;
        // From the spawn at z = 0, the player reaches the plate (z 2.5 to 3.5) before the portal
        // (z 5.5 to 6.5).
        Box("Golem plate", new Vector3(0, 1, 3), new Vector3(4, 3, 1), true).AddComponent<PullMyPortalTrigger>().Anim = hub;
        SendToBiome portal = Box("Portal", new Vector3(0, 1, 6), new Vector3(3, 3, 1), true).AddComponent<SendToBiome>();
        portal.PowerupEventName = "event:/Portal";
        portal.BiomeRef = 1;
        Outro outro = Make("Outro", Vector3.zero).AddComponent<Outro>();
        outro.PPV = Volume("Outro volume");
        outro.AC = AnimationCurve.Linear(0, 0, 1, 1);

        GameObject wheel = Make("Ferris wheel", new Vector3(-8, 5, 10));
        wheel.AddComponent<FerrisWheel>();
        wheel.AddComponent<PowerupRotater>();
        ParticleSystem sparks = Make("Sparks", new Vector3(5, 2, 5)).AddComponent<ParticleSystem>();
        sparks.SetParticles(new ParticleSystem.Particle[8], 8);
        sparks.gameObject.AddComponent<ParticleSeek>().target = player.transform;
        // The rock starts with its base at y = 0.5 and falls under its Rigidbody onto the ground.
        GameObject rock = Box("Rock", new Vector3(8, 1, 0), Vector3.one, false);
        rock.AddComponent<Rigidbody>();
        rock.AddComponent<TouchingTheGround>();
        Make("Sky", new Vector3(0, 50, 0)).AddComponent<DontDestroyThis>();
    }

    static void BuildBiome()
    {
        // Both rigs start at the same point, and both go to the PreferencesManager.
        GameObject mouseRig = Rig("Player", false, new Vector3(0, 1, 0));
        GameObject wasdRig = Rig("WASD Player", true, new Vector3(0, 1, 0));
        Managers(mouseRig, wasdRig);
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), false).tag = "Ground";

        // GenerationManager parents its pieces to this object, so they scatter around its origin.
        GameObject world = Make("World", Vector3.zero);
        world.AddComponent<SimplePowerupManager>();
        GenerationManager generation = world.AddComponent<GenerationManager>();
        generation.Palette = palette;
        // Volume makes a new object on each call, so no two components share a volume.
        generation.WorldVolume = Volume("World volume");
        IntroPost intro = world.AddComponent<IntroPost>();
        intro.PPV = Volume("Intro volume");
        intro.AC = AnimationCurve.Linear(0, 0, 1, 1);
        ScrollThroughShaders scroll = world.AddComponent<ScrollThroughShaders>();
        scroll.PPV = Volume("Scroll volume");
        scroll.profiles = profiles.ToList();

        PostProcessCrossfade crossfade = world.AddComponent<PostProcessCrossfade>();
        crossfade.postProcessProfiles = profiles.ToList();
        crossfade.WeightLimit = 1;
        crossfade.MainPPV = Volume("Main volume");
        crossfade.CrossfadePPV = Volume("Crossfade volume");
        MeltingShaderShift melting = world.AddComponent<MeltingShaderShift>();
        melting.MeltingShaderList = materials.Skip(3).Take(2).ToList();
        melting.TextureList = textures.ToList();
        RainingShaderShift raining = world.AddComponent<RainingShaderShift>();
        raining.RainingShaderList = materials.Skip(5).Take(2).ToList();
        raining.TextureList = textures.ToList();
        ShaderShiftWacky wacky = world.AddComponent<ShaderShiftWacky>();
        wacky.LandShader = materials[4];
        wacky.ForestShader = materials[5];
        wacky.ForestShader1 = materials[6];
        wacky.ForestShader2 = materials[7];
        wacky.ForestShader3 = materials[8];
        wacky.GlobalPPV = Volume("Global volume");
        wacky.TimeScale = 0.5f;
        wacky.PPVLimit = 0.8f;

        for (int i = 0; i < 3; i++)
        {
            // Three triggers at x = 0, 4 and 8, all at z = 3.
            GameObject powerup = Box("Powerup " + i, new Vector3(4 * i, 1, 3), Vector3.one, true);
            PowerupController p = powerup.AddComponent<PowerupController>();
            // One sprite per track, in the same order as the seven Change events.
            p.HatS = sprites[0]; p.KickS = sprites[1]; p.SnareS = sprites[2]; p.SynthS = sprites[3];
            p.BassS = sprites[4]; p.FxS = sprites[5]; p.PercS = sprites[6];
            p.PowerupEventName = "event:/Powerup";
            p.ScaleCurve = AnimationCurve.Linear(0, 0, 1, 1);
            // Make sets a world position after parenting, so each child sits on its powerup.
            GameObject faces = Make("Faces", powerup.transform.position, powerup.transform);
            faces.AddComponent<PowerupRotater>();
            p.PowerupFaces.Add(faces.AddComponent<SpriteRenderer>());
            p.RespawnParticle = Make("Respawn particle", powerup.transform.position, powerup.transform);
            p.RespawnParticle.AddComponent<ParticleSystem>();
        }

        Creature("Hopper", new Vector3(-6, 0.5f, 8), RandomMovement.CanYouHop.BigHop);
        Creature("Slider", new Vector3(6, 0.5f, 8), RandomMovement.CanYouHop.OnlySlide);
    }

    // The managers and the menu, in every scene: the save file, the preferences and their controls,
    // the saved-track crystals, the music's effects, the menu cube.
    static void Managers(GameObject mouseRig, GameObject wasdRig)
    {
        // Both managers sit on one object, so Run's save command reaches the SerializationManager
        // by GetComponent on the PreferencesManager.
        GameObject managers = Make("Managers", Vector3.zero);
        SerializationManager save = managers.AddComponent<SerializationManager>();
        save.randomAssWords = new[] { "Velvet", "Neon", "Crystal", "Hollow" };
        save.moreRandomAssWords = new[] { "Echo", "Drift", "Pulse", "Bloom" };
        PreferencesManager pref = managers.AddComponent<PreferencesManager>();
        pref.MPlayer = mouseRig;
        pref.WASDPlayer = wasdRig;
        // mouseRig must carry a PlayerController, as a Rig built with wasd false does; wasdRig may
        // be null, as it is in the hub.
        pref.mouseCamera = mouseRig.GetComponent<PlayerController>().playerCamera;
        pref.wasdCamera = wasdRig ? wasdRig.GetComponent<WASDPlayerController>().playerCamera : null;
        pref.defaultProfile = profile;
        pref.crystalSprites = sprites.Take(3).ToArray();
        pref.crystalColours = new[] { new Color32(255, 0, 0, 255), new Color32(0, 255, 0, 255), new Color32(0, 0, 255, 255) };
        // Run's volume, fov and wasd commands write to these controls.
        pref.volumeSlider = Make("Volume slider", Vector3.zero, managers.transform).AddComponent<Slider>();
        pref.fovSlider = Make("FOV slider", Vector3.zero, managers.transform).AddComponent<Slider>();
        pref.wasdToggle = Make("WASD toggle", Vector3.zero, managers.transform).AddComponent<Toggle>();
        pref.volTex = Make("Volume label", Vector3.zero, managers.transform).AddComponent<Text>();
        pref.fovTex = Make("FOV label", Vector3.zero, managers.transform).AddComponent<Text>();
        pref.selectedMusic = Make("Selected crystal", Vector3.zero, managers.transform);
        pref.prevMusic = Make("Previous crystal", Vector3.zero, managers.transform);
        pref.nextMusic = Make("Next crystal", Vector3.zero, managers.transform);
        foreach (GameObject crystal in new[] { pref.selectedMusic, pref.prevMusic, pref.nextMusic }) crystal.AddComponent<Image>();

        // Unlike the music object, the effects object is rebuilt in each scene.
        GameObject fx = Make("Effects", Vector3.zero);
        EffectsEngineAdapter effects = fx.AddComponent<EffectsEngineAdapter>();
        effects.EffectsEngineEmitter = fx.AddComponent<StudioEventEmitter>();
        effects.VolumeCurve = effects.SynthBassCurve = volumeCurve;
        effects.CurveList.Add(volumeCurve);
        effects.WaitTime = 2;
        effects.Volume = 1;

        RandomCube cube = Box("Menu cube", new Vector3(3, 1, 3), Vector3.one, false).AddComponent<RandomCube>();
        cube.gameObject.AddComponent<MeshRenderer>();
        cube.shaders = materials.Take(3).ToArray();
    }

    static GameObject Rig(string name, bool wasd, Vector3 position)
    {
        // The hierarchy is Player, then Head 0.6 above it, then Crouch pivot and Camera at the
        // head's position, each a child of the one before.
        GameObject player = Make(name, position);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        GameObject head = Make("Head", position + new Vector3(0, 0.6f, 0), player.transform);
        GameObject pivot = Make("Crouch pivot", head.transform.position, head.transform);
        Camera camera = Make("Camera", pivot.transform.position, pivot.transform).AddComponent<Camera>();
        // Both kinds of rig get the WASD motor and the mouse look; only the head bob and the
        // controller differ.
        WASDMovementMotor motor = player.AddComponent<WASDMovementMotor>();
        motor.head = head;
        motor.skinWidth = 0.05f;
        camera.gameObject.AddComponent<WASDMouseLook>().characterBody = player;
        // dynamic lets both controller classes be filled through the same member names without a
        // shared type. The names bind at run time, so a member missing from one class throws only
        // when that rig is built.
        dynamic controller;
        if (wasd)
        {
            head.AddComponent<WASDHeadBob>().cameraOffset = 0.6f;
            controller = player.AddComponent<WASDPlayerController>();
        }
        else
        {
            head.AddComponent<HeadBob>().cameraOffset = 0.6f;
            controller = player.AddComponent<PlayerController>();
        }
        controller.profile = profile;
        controller.playerCamera = camera;
        controller.head = head;
        controller._head = pivot;
        controller.slideCameraOffset = controller.crouchCameraOffset = new Vector3(0, -0.5f, 0);
        controller.slideHeight = controller.crouchHeight = 1f;
        controller.tweenType = LeanTweenType.easeOutQuad;
        controller.maxTweenTime = 0.2f;
        controller.maxTweenDistance = 0.5f;
        return player;
    }

    static void Creature(string name, Vector3 position, RandomMovement.CanYouHop hop)
    {
        // The creature starts with its base on the ground at y = 0; a drag of 2 slows its
        // Rigidbody on each step.
        GameObject creature = Box(name, position, Vector3.one, false);
        creature.AddComponent<Rigidbody>().drag = 2;
        RandomMovement movement = creature.AddComponent<RandomMovement>();
        movement.HopMuch = hop;
        movement.PlayerDetectionRadius = 3;
    }

    static PostProcessVolume Volume(string name) { return Make(name, Vector3.zero).AddComponent<PostProcessVolume>(); }

    static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        GameObject go = Make(name, position);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // Parenting comes first, so position is a world position either way; a null parent leaves
        // a root object.
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }
}
