using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for one short game: it builds each scene's objects in code, as the scene
/// would hold them, presses the menu's buttons and runs frames on the stand-in's player loop.
/// </summary>
public static class Program
{
    /// <summary>
    /// Layer indexes; masks are built as 1 &lt;&lt; layer, e.g. ground 1 &lt;&lt; 8 = 256, and
    /// CheckSphere keeps a box only if its layer's bit is in the mask.
    /// </summary>
    const int GroundLayer = 8;
    const int LivingRoomLayer = 10;
    const int KitchenLayer = 11;

    /// <summary>
    /// Filled in by BuildNight and read in Main's loop; null until scene 1 loads.
    /// </summary>
    static Text clock;
    static Animator hunterJumpscare;

    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("scene " + scene.buildIndex + " loaded");
            if (scene.buildIndex == 1)
            {
                BuildNight();
            }
        };

        // Scene 0, the main menu.
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        DifficultyMenu difficulty = new GameObject("DifficultyMenu").AddComponent<DifficultyMenu>();
        difficulty.HardObject = new GameObject("HardObject");
        Settings settings = new GameObject("Settings").AddComponent<Settings>();
        settings.audioMixer = new AudioMixer();
        new GameObject("Fullscreen").AddComponent<Fullscreen>();
        new GameObject("CursorUnlock").AddComponent<CursorUnlock>();
        PlayerLoop.Frame(0.02f);

        settings.SetVolume(-10f);
        settings.audioMixer.GetFloat("volume", out float volume);
        Console.WriteLine("volume " + volume + ", fullscreen " + Screen.fullScreen);
        difficulty.Hard();
        PlayerLoop.Frame(0.02f);
        Console.WriteLine("Hard pressed, HardObject shown: " + difficulty.HardObject.activeSelf);
        menu.PlayGame();
        // A load asked for during PlayGame takes effect at the end of this frame, and BuildNight
        // runs then.
        PlayerLoop.Frame(0.02f);

        string shown = null;
        bool walked = false;
        bool caught = false;
        while (true)
        {
            // Time.time counts from Main's first frame, not from the night, and grows about 1 s
            // per turn, so the walk comes on the first turn past 10 s; walked keeps it to one.
            if (!walked && Time.time >= 10f)
            {
                // The player walks from the living room into the kitchen.
                walked = true;
                // Axes keep their value until set again, hence the reset to 0; starting at z 15,
                // the player must pass z 20, the living room's far edge, to reach the kitchen box.
                PlayerLoop.SetAxis("Vertical", 1f);
                PlayerLoop.Run(1.2f);
                PlayerLoop.SetAxis("Vertical", 0f);
                Console.WriteLine("the player walks into the kitchen");
            }
            PlayerLoop.Run(1f);
            // Checked before clock is read, so a night that never loaded ends the run instead of
            // reading a null clock; this is the loop's only exit.
            if (SceneManager.GetActiveScene().buildIndex != 1)
            {
                Console.WriteLine("back at the main menu");
                return;
            }
            if (clock.text != shown)
            {
                shown = clock.text;
                Console.WriteLine(shown);
            }
            if (!caught && hunterJumpscare.GetBool("HJumpscare"))
            {
                caught = true;
                Console.WriteLine("the hunter caught the player at " + Time.time.ToString("F0") + " s");
            }
        }
    }

    /// <summary>
    /// Scene 1, the night: a floor, a living room and a kitchen, the player, the clock and the
    /// hunter.
    /// </summary>
    static void BuildNight()
    {
        // The floor's top is y 0 (centre -50, size 100), where a player at y 1 with controller
        // height 2 stands; the rooms span z 0 to 20 and 20 to 40 and, as triggers, stop neither
        // the controller nor rays.
        Box("Floor", new Vector3(0f, -50f, 20f), 100f, GroundLayer, false);
        Box("LivingRoom", new Vector3(0f, 5f, 10f), 20f, LivingRoomLayer, true);
        Box("Kitchen", new Vector3(0f, 5f, 30f), 20f, KitchenLayer, true);

        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0f, 1f, 15f);
        PlayerMovementScript movement = player.AddComponent<PlayerMovementScript>();
        movement.controller = player.AddComponent<CharacterController>();
        movement.groundCheck = Child("GroundCheck", player, -1f);
        movement.groundMask = 1 << GroundLayer;
        movement.roofCheck = Child("RoofCheck", player, 1f);
        movement.character = Child("Character", player, 0f);
        movement.character.gameObject.AddComponent<Animator>();
        Transform camera = Child("Camera", player, 0.8f);
        camera.gameObject.AddComponent<MouseLook>().playerBody = player.transform;
        Transform roomCheck = Child("RoomCheck", player, 0f);

        GameObject hardObject = new GameObject("HardObject");
        hardObject.SetActive(false);
        new GameObject("DifficultyMenu").AddComponent<DifficultyMenu>().HardObject = hardObject;

        inGameTime time = new GameObject("inGameTime").AddComponent<inGameTime>();
        clock = new GameObject("Clock").AddComponent<Text>();
        time.clock = clock;
        time.HardObject = hardObject;
        time.Patrol = Hidden("Patrol");
        time.Hunter = Hidden("Hunter");
        time.Ventor = Hidden("Ventor");
        time.Ambush = Hidden("Ambush");
        time.Window = Hidden("Window");
        time.Contain = Hidden("Contain");
        time.Shadow = Hidden("Shadow");
        time.Lights = Hidden("Lights");
        time.SurviveText = Hidden("SurviveText");

        HunterLocation hunter = new GameObject("HunterLocation").AddComponent<HunterLocation>();
        hunter.lRMask = 1 << LivingRoomLayer;
        hunter.kitchenMask = 1 << KitchenLayer;
        hunter.RoomCheck = roomCheck;
        hunter.HunterE = time.Hunter;
        hunter.HardObject = hardObject;
        hunter.JCamera = Hidden("JCamera");
        hunterJumpscare = new GameObject("HunterJumpscare").AddComponent<Animator>();
        hunter.Jumpscareparent = hunterJumpscare.transform;
    }

    static void Box(string name, Vector3 position, float size, int layer, bool trigger)
    {
        GameObject box = new GameObject(name);
        box.layer = layer;
        box.transform.position = position;
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = new Vector3(size, size, size);
        collider.isTrigger = trigger;
    }

    static Transform Child(string name, GameObject parent, float height)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent.transform);
        // Set after SetParent, which keeps the new child's world position (the origin), so height
        // ends up relative to the player: GroundCheck at -1 sits at y 0, the floor's top.
        child.localPosition = new Vector3(0f, height, 0f);
        return child;
    }

    static GameObject Hidden(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
