/*
 * Builds the main menu object and the game scene in code. The game scene hangs under one inactive
 * root, with an inactive Prefabs branch for templates. All fields are wired first and the root is
 * switched on last, so each script's Awake sees a finished scene. Small helpers make named
 * children, sphere colliders, street chunks and blank audio clips.
 */
using System.Collections.Generic;
using System.Reflection;
using ElbeBex;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes, built in code as the editor's scene files would hold them; art and sound are blank placeholders.
public static class Scenes
{
    public static GameObject buildMenu()
    {
        return new GameObject("MainMenu").AddComponent<MainMenu>().gameObject;
    }

    // scene 2; its objects wake in the order of the scene, and prefabs stay under an inactive parent
    public static LevelGenerator buildGame()
    {
        GameObject scene = new GameObject("Game");
        // While the root is off, no component below it wakes; switching it on at the end wakes
        // them in the order their objects were made.
        scene.SetActive(false);
        Transform prefabs = make("Prefabs", scene.transform).transform;
        // Templates under this branch never wake or get frames, but each keeps its own active flag
        // on, so a copy from Instantiate, having no parent, is active and wakes.
        prefabs.gameObject.SetActive(false);

        SoundManager sound = make("SoundManager", scene.transform).AddComponent<SoundManager>();
        sound.radioFiles = new[] { clip("Song A", 20), clip("Song B", 30), clip("Song C", 45) };
        sound.jingle = clip("Jingle", 8);
        sound.whiteNoise = clip("White noise", 10);
        sound.sirenSound = clip("Siren", 3);
        sound.wiperSound = clip("Wiper", 1);

        AssignSymbol ui = make("PlayerUI", scene.transform).AddComponent<AssignSymbol>();
        // Every public GameObject field gets a child with an Image and an Animator, and every
        // public Sprite field gets a blank sprite named after the field.
        foreach (FieldInfo field in typeof(AssignSymbol).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                GameObject image = make(field.Name, ui.transform);
                image.AddComponent<Image>();
                image.AddComponent<Animator>();
                field.SetValue(ui, image);
            }
            else if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(ui, new Sprite { name = field.Name });
            }
        }
        ui.nPlayers = 4;

        GameManager game = make("GameManager", scene.transform).AddComponent<GameManager>();
        game.playerUI = ui.gameObject;
        game.maxTime = 300;
        game.targetTiles = 15;

        GameObject camera = make("Main Camera", scene.transform);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        // A solid sphere of radius 1: the stub's trigger test needs one side to be a trigger, so
        // the car meets the radius 3 checkpoint once the centres are 4 or less apart.
        GameObject car = sphere("Car", scene.transform, 1, false);
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        PlayerCarController controller = car.AddComponent<PlayerCarController>();
        controller.steeringAxisTransform = make("SteeringAxis", car.transform).transform;
        controller.steeringAxisTransform.localPosition = new Vector3(0, 0, 1.5f);
        controller.steeringAxis = "Horizontal";
        controller.steeringDeadzone = 0.1f;
        controller.steeringAngle = 30;
        controller.accelAxis = "Vertical";
        controller.accelDeadzone = 0.1f;
        controller.forwardForceFactor = 2;
        controller.maxSpeed = 40;

        NPCSpawner spawner = make("NPCSpawner", scene.transform).AddComponent<NPCSpawner>();
        spawner.npcPrefab = sphere("NPC car", prefabs, 1, false);
        spawner.npcPrefab.tag = "NPC";
        spawner.npcPrefab.AddComponent<NPC>();
        spawner.npcPrefab.AddComponent<NPCarNavigation>();

        LevelGenerator level = make("LevelGenerator", scene.transform).AddComponent<LevelGenerator>();
        level.car = car;
        level.npcSpawner = spawner;
        level.StreetChunks = new List<Chunk> { chunk("Street", prefabs, false) };
        level.CrossRoadChunks = new List<Chunk> { chunk("Crossroad", prefabs, true) };
        level.Checkpoint = sphere("Checkpoint", prefabs, 3, true);
        level.Checkpoint.AddComponent<CheckpointCounter>();
        level.nmplanePrefab = make("NavPlane", prefabs);

        FlyGenerator flies = make("FlyGenerator", scene.transform).AddComponent<FlyGenerator>();
        // The fly templates carry the Fly tag that the report counts, yet are not counted
        // themselves, as tag search skips inactive branches.
        flies.flies = new[] { make("Fly", prefabs), make("Big fly", prefabs) };
        foreach (GameObject fly in flies.flies)
        {
            fly.tag = "Fly";
        }

        scene.SetActive(true);
        return level;
    }

    /// <summary>
    /// The parent is set through Transform.parent, which keeps world position, so a new object
    /// stays at the world origin whatever its parent.
    /// </summary>
    private static GameObject make(string name, Transform parent)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        return o;
    }

    private static GameObject sphere(string name, Transform parent, float radius, bool trigger)
    {
        GameObject o = make(name, parent);
        SphereCollider collider = o.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return o;
    }

    private static Chunk chunk(string name, Transform parent, bool crossroad)
    {
        Chunk chunk = make(name, parent).AddComponent<Chunk>();
        chunk.isCrossroad = crossroad;
        chunk.northstreet = chunk.southstreet = true;
        chunk.eaststreet = chunk.weststreet = crossroad;
        return chunk;
    }

    /// <summary>
    /// Length is in samples per channel at 44100 Hz, stereo, not streamed: 20 seconds is 882000
    /// samples.
    /// </summary>
    private static AudioClip clip(string name, int seconds)
    {
        return AudioClip.Create(name, seconds * 44100, 2, 44100, false);
    }
}
