// The host's part, which the Unity engine's scene files would play: builds the title scene (build
// index 0) and "MainScene" (build index 1) with the tags, layers and fields that the scripts read.
// Prefabs are built inactive.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Keeps Hook from joining the handlers a second time, which would build every loaded scene
    /// twice.
    /// </summary>
    static bool hooked;
    /// <summary>
    /// Program's loop reads this before each input line and each frame and stops once it is true.
    /// </summary>
    public static bool quit;

    // The host's handlers, joined once: a scene load builds that scene; quitting ends the run.
    public static void Hook()
    {
        if (hooked) return;
        hooked = true;
        // Engine.Frame removes every object not marked kept and then raises sceneLoaded, so the
        // new scene is built among the kept objects alone.
        SceneManager.sceneLoaded += (scene, mode) => Open(scene);
        Application.quitting += () => quit = true;
    }

    public static void Open(Scene scene)
    {
        // A scene counts as the main scene by its name or by build index 1. Only build index 0
        // builds the title scene. Any other scene builds nothing.
        if (scene.name == "MainScene" || scene.buildIndex == 1) BuildMain();
        else if (scene.buildIndex == 0) BuildTitle();
    }

    static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.position = position;
        return go;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Make(name, Vector3.zero, components);
        // Find, FindWithTag, Physics.Raycast and every stage of Engine.Frame skip inactive
        // objects. So a prefab is neither run, found nor hit, while its clones from Instantiate
        // come out active.
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A clip carries only a name, and that name is what AudioSource.PlayClipAtPoint logs.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Button MakeButton(string name, Action onClick)
    {
        Button button = Make(name, Vector3.zero, typeof(Image), typeof(Button)).GetComponent<Button>();
        button.image = button.GetComponent<Image>();
        // The host's "click Name" item invokes this onClick, so clicking "Play" runs
        // menu.playGame.
        button.onClick.AddListener(onClick);
        return button;
    }

    static void BuildTitle()
    {
        var menu = Make("Menu", Vector3.zero, typeof(TitleScreenBehavior)).GetComponent<TitleScreenBehavior>();
        menu.Audio = Make("Title Music", Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
        menu.Audio.clip = Clip("title");
        // Program's State reports "play button shown" or "hidden" from this button's enabled
        // field.
        menu.playButton = MakeButton("Play", menu.playGame);
        menu.playButtonText = Make("Play Text", Vector3.zero, typeof(Text)).GetComponent<Text>();
        MakeButton("Tutorial", menu.openTutorial);
        MakeButton("Options", menu.openOptions);
        MakeButton("Exit", menu.exitGame);
        MakeButton("Music", menu.PlayMusic);

        var volume = Make("Volume", Vector3.zero, typeof(Slider), typeof(SetVolume)).GetComponent<SetVolume>();
        volume.mixer = new AudioMixer { name = "Master" };
        volume.slider = volume.GetComponent<Slider>();
        // This listener joins the slider to setLevel. State reads MasterVol back from this mixer.
        volume.slider.onValueChanged.AddListener(volume.setLevel);

        var music = Make("Music Player", Vector3.zero, typeof(AudioSource), typeof(MusicManager)).GetComponent<AudioSource>();
        music.clip = Clip("music");
        // Engine.Frame advances the time of every playing source, so this one runs from the first
        // frame.
        music.Play();
    }

    static void BuildMain()
    {
        Transform camera = Make("Main Camera", Vector3.zero, typeof(Camera)).transform;
        Text score = Make("Score", Vector3.zero, typeof(Text)).GetComponent<Text>();
        score.text = "Score: 0";

        GameObject plunger = Prefab("Plunger", typeof(Rigidbody), typeof(BoxCollider), typeof(AlignPlungerWithVelocity));
        plunger.tag = "plunger";
        GameObject rope = Prefab("Rope", typeof(MeshRenderer), typeof(Rope));
        // Rope's material property gives this shared material, so scripts reading it get an object
        // rather than null.
        rope.GetComponent<MeshRenderer>().sharedMaterial = new Material();

        // Player starts one unit up. The "Player" tag is how State and the host's `grounded` item
        // find it.
        GameObject player = Make("Player", new Vector3(0, 1, 0), typeof(CharacterController), typeof(Animator), typeof(AudioSource), typeof(PlayerMovement), typeof(TimeSlow));
        player.tag = "Player";
        var movement = player.GetComponent<PlayerMovement>();
        movement.plunger = plunger;
        movement.rope = rope;
        movement.jumpForce = 10;
        movement.cameraTransform = camera;
        movement.scoreText = score;
        // The head bone moves with the player; with no skeleton here, the player's transform stands for it.
        movement.headTrans = player.transform;
        movement.anim = player.GetComponent<Animator>();
        movement.cl = new[] { Clip("step1"), Clip("step2") };
        var slow = player.GetComponent<TimeSlow>();
        slow.slowDown = Clip("slowDown");
        slow.speedUp = Clip("speedUp");
        slow.TimeBar = Make("Time Bar", Vector3.zero, typeof(Slider)).GetComponent<Slider>();

        GameObject generator = Make("Scene Generator", Vector3.zero, typeof(SceneGeneration));
        generator.tag = "scene generator";
        var buildings = generator.GetComponent<SceneGeneration>();
        buildings.buildingDownDelta = -5;
        buildings.buildingPrefabs = new[] { Building("Building A"), Building("Building B") };

        // Nothing detects triggers in this engine. The pad and the obstacle are reached only
        // through the host's `A>B` items, e.g. `Player>Obstacle`.
        Make("Jump Pad", new Vector3(0, 0, 15), typeof(BoxCollider), typeof(MakePlayerJump));
        Make("Obstacle", new Vector3(0, 1, 60), typeof(BoxCollider), typeof(AudioSource), typeof(ObstacleRestartGame))
            .GetComponent<ObstacleRestartGame>().plop = Clip("plop");

        GameObject deathUI = Make("deathUI", Vector3.zero, typeof(RectTransform), typeof(deathUIBehav));
        deathUI.tag = "deathUI";
        foreach (Type graphic in new[] { typeof(Text), typeof(Image) })
        {
            // The children are named after their graphic types, "Text" and "Image", and each
            // carries its own deathUIBehav.
            GameObject child = Make(graphic.Name, Vector3.zero, typeof(RectTransform), graphic, typeof(deathUIBehav));
            // Parenting makes removal of deathUI also remove both children.
            child.transform.parent = deathUI.transform;
            // Inactive children are skipped by Find and by the frame stages until something
            // activates them.
            child.SetActive(false);
        }

        // Three coins at x = -1, 0 and 1, all at z = 10.
        for (int i = 1; i <= 3; i++) Make("Money " + i, new Vector3(i - 2, 1, 10), typeof(BoxCollider), typeof(BobUpAndDown), typeof(DeleteSomeMoney)).tag = "money";
        Make("Diamond", new Vector3(0, 1, 5), typeof(BoxCollider), typeof(BobUpAndDown)).tag = "diamond";
        Make("Bags of Cash", new Vector3(1, 1, 8), typeof(BoxCollider), typeof(BobUpAndDown)).tag = "bags of cash";

        var window = Make("Window", new Vector3(0, 1, 40), typeof(BoxCollider), typeof(MeshRenderer), typeof(ParticleSystem), typeof(AudioSource), typeof(WindowBreak))
            .GetComponent<WindowBreak>();
        window.ps = window.GetComponent<ParticleSystem>();
        window.sfx = window.GetComponent<AudioSource>();
        window.cl = new[] { Clip("glass1"), Clip("glass2") };

        Make("Car", new Vector3(-30, -4, 45), typeof(CarMovement));
        var rain = Make("Rain", new Vector3(0, 1, 0), typeof(ParticleSystem), typeof(AudioSource), typeof(RainMaker)).GetComponent<RainMaker>();
        rain.ambiance = rain.GetComponent<AudioSource>();
        rain.ambiance.clip = Clip("ambiance");
    }

    // A building's collider spans 40 units down from its roof at its position.
    static GameObject Building(string name)
    {
        GameObject building = Prefab(name, typeof(BoxCollider));
        // NameToLayer gives a name its number on first use (the first new name gets 8), so a mask
        // built from the same name matches this layer.
        building.layer = LayerMask.NameToLayer("buildingCollider");
        var box = building.GetComponent<BoxCollider>();
        box.center = new Vector3(0, -20, 0);
        // With the centre 20 below the position and height 40, a building at y = 0 spans y from
        // -40 to 0, x from -10 to 10 and z from -20 to 20.
        box.size = new Vector3(20, 40, 40);
        return building;
    }
}
