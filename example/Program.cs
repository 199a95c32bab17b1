// The host's part that the Unity editor and player would do: it builds the game's three scenes in build
// order and plays the player's input lines, one frame each (see README.md).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Boot runs once before any Command. After that, each command prints, sends one message, or moves
/// the game on by calling Host.Step.
/// </summary>
public static class Program
{
    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        Boot();
        // Reading stops at the end of input, or once a script calls Application.Quit and clears
        // isPlaying.
        for (string line; Application.isPlaying && (line = input.ReadLine()) != null;)
        {
            // When input comes from a file, each line is echoed so the output reads as a
            // transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Command(line);
        }
    }

    // Registers the scenes, loads the menu and plays its first frame.
    public static void Boot()
    {
        Host.Reset();
        Host.AddScene("Menu", Menu);
        Host.AddScene("Spawn", Spawn);
        Host.AddScene("Level1", Level1);
        // LoadScene only queues the menu. The first Step builds its objects at that frame's end,
        // and the second gives them Awake, Start and their first updates.
        SceneManager.LoadScene(0);
        Host.Step();
        Host.Step();
    }

    // One input line: show, select NAME, press NAME, or held keys W A S D, E, click X Y and a frame count.
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest keeps inner spaces, so "select Main Camera" finds Main Camera. On a blank line verb
        // is null and the length guard skips Substring, so the line plays one idle frame.
        string verb = words.FirstOrDefault(), rest = words.Length > 1 ? line.Trim().Substring(verb.Length).Trim() : "";
        if (verb == "show")
        {
            Show();
            return;
        }
        if (verb == "select" || verb == "press")
        {
            // Only active objects are found.
            var target = GameObject.Find(rest);
            if (target == null) Console.WriteLine("No active object " + rest);
            else if (verb == "select") target.SendMessage("OnDrawGizmosSelected");
            else
            {
                // An object with no Button does nothing here. The Step still runs, so a load or
                // destroy queued by the click happens before the next command.
                target.GetComponent<Button>()?.onClick.Invoke();
                Host.Step();
            }
            return;
        }
        // A numeric last word is the frame count: "W 10" holds W for 10 frames, "click 3 4" takes
        // its 4 as the count and plays 4 frames, and a count of 0 or less plays none.
        int frames = words.Length > 0 && int.TryParse(words[^1], out var count) ? count : 1;
        for (int frame = 0; frame < frames && Application.isPlaying; frame++)
        {
            // Held keys are rebuilt each frame from the same words, so GetAxisRaw sees them on
            // every frame.
            Input.held.Clear();
            for (int i = 0; i < words.Length; i++)
            {
                if (Enum.TryParse<KeyCode>(words[i], out var key))
                {
                    Input.held.Add(key);
                    // Step clears presses at its end, so GetKeyDown fires once per command however
                    // many frames it spans.
                    if (frame == 0) Input.pressed.Add(key);
                }
                else if (words[i] == "click" && frame == 0 && i + 2 < words.Length)
                {
                    Input.click = true;
                    Input.mousePosition = new Vector3(float.Parse(words[i + 1]), float.Parse(words[i + 2]), 0);
                }
            }
            Host.Step();
        }
        Input.held.Clear();
    }

    // The active scene and each active object: position, then its components' state.
    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
        foreach (var g in Host.Active())
        {
            var t = g.transform;
            string line = $"  {g.name} [{g.tag}] at {t.position}";
            if (t.localScale != Vector3.one) line += $" scale {t.localScale}";
            if (t.rotation != Quaternion.identity) line += $" rotation {t.rotation}";
            // Skip(1) drops the Transform, which the GameObject constructor adds first. Engine
            // components print their own summary; game scripts are listed field by field.
            foreach (var c in g.GetComponents<Component>().Skip(1))
                line += "; " + (c.GetType().Assembly == typeof(Host).Assembly ? c.ToString() : Fields(c));
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Lists each public instance field of a game script except delegate-typed ones.
    /// </summary>
    static string Fields(Component script) => script.GetType().Name + " {" + string.Join(", ",
        script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
            .Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType))
            .Select(f => f.Name + "=" + Value(f.GetValue(script)))) + "}";

    /// <summary>
    /// Engine objects print by name, and a null or destroyed one prints none through the engine's
    /// ==. Arrays print only their length, e.g. [3] for the tile variants.
    /// </summary>
    static string Value(object value) => value switch
    {
        UnityEngine.Object o => o == null ? "none" : o.name,
        Array a => $"[{a.Length}]",
        null => "none",
        _ => value.ToString(),
    };

    /// <summary>
    /// Objects join the active scene, since scene builders run after the load sets it. Positions
    /// are world positions, so a parent does not move its child.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        g.transform.parent = parent?.transform;
        return g;
    }

    static T Widget<T>(string name, GameObject parent = null, string tag = "Untagged") where T : Component, new() =>
        Make(name, 0, 0, tag, parent).AddComponent<T>();

    static void Menu()
    {
        var menu = Make("Canvas").AddComponent<MenuSceneManager>();
        menu.startButton = Widget<Button>("Start");
        menu.resetButton = Widget<Button>("Reset");
        menu.quitButton = Widget<Button>("Quit");
        Widget<TextMeshProUGUI>("ResetText");
    }

    static void Camera()
    {
        var camera = Make("Main Camera", 0, 0, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();
    }

    static void Ground()
    {
        var ground = Make("Ground");
        var generator = ground.AddComponent<RandomTileGenerator>();
        generator.tilemap = ground.AddComponent<Tilemap>();
        generator.tileVariants = new[] { new Tile { name = "Grass" }, new Tile { name = "Dirt" }, new Tile { name = "Stone" } };
    }

    static Portal MakePortal(GameObject g, string scene, bool dynamic)
    {
        var portal = g.AddComponent<Portal>();
        portal.sceneToLoad = scene;
        portal.isDynamicPortal = dynamic;
        Trigger(g);
        return portal;
    }

    /// <summary>
    /// Radius 1 meets the player's default 0.5 when their centres are within 1.5 units.
    /// </summary>
    static void Trigger(GameObject portal)
    {
        var collider = portal.AddComponent<CircleCollider2D>();
        collider.isTrigger = true;
        collider.radius = 1;
    }

    static void Spawn()
    {
        Camera();
        var player = Make("Player", 0, 0, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<PlayerMove>();
        player.AddComponent<Health>();
        player.AddComponent<EnergyStorage>();
        var attack = player.AddComponent<PlayerAttack>();
        var visual = player.AddComponent<AttackVisual>();
        player.AddComponent<PlayerPersistent>();
        player.AddComponent<PlayerDeath>();
        // The effect starts hidden. When its clip ends, its Animator sends EndAttack to the
        // effect's scripts.
        var effect = Make("AttackEffect", parent: player);
        visual.attackAnimator = effect.AddComponent<Animator>();
        visual.attackAnimator.clipEvent = "EndAttack";
        visual.playerAttack = attack;
        effect.AddComponent<AttackAnimationEvents>();
        effect.SetActive(false);

        var hud = Make("HUD", 0, 0, "PersistentUI");
        hud.AddComponent<DontDestroyOnLoad>();
        hud.AddComponent<HealthUI>().healthSlider = Widget<Slider>("HealthBar", hud);
        var energy = hud.AddComponent<EnergyUI>();
        energy.energySlider = Widget<Slider>("EnergyBar", hud);
        energy.energyText = Widget<TextMeshProUGUI>("EnergyText", hud);
        Widget<TextMeshProUGUI>("Prompt", Make("PromptCanvas"), "UI_Prompt");

        // The idol's first growth stage opens this portal.
        var portal2 = MakePortal(Make("Portal2", -6, -2), "Level1", false);
        MakePortal(Make("Portal1", 6, -2), "Level1", true);
        var idol = Make("Idol", 0, 2);
        var growth = idol.AddComponent<IdolGrowth>();
        growth.stages = new[] { new IdolGrowth.GrowthStage { portalToOpen = portal2 }, new IdolGrowth.GrowthStage(), new IdolGrowth.GrowthStage() };
        idol.AddComponent<SacrificePrompt>().idolGrowth = growth;
        Make("MainSceneStart").AddComponent<MainSceneStart>().defaultSpawnPoint = Make("SpawnPoint", 0, -2).transform;
        Ground();
    }

    static void Level1()
    {
        Camera();
        Ground();
        // A prefab is in no scene and not in the host's list, so its scripts get no messages until
        // Instantiate copies it.
        var enemy = Host.Prefab("Enemy");
        enemy.tag = "Enemy";
        enemy.AddComponent<CircleCollider2D>();
        enemy.AddComponent<EnemyAI>();
        enemy.AddComponent<Health>();
        enemy.AddComponent<EnemyEnergyReward>();
        var spawner = Make("EnemySpawner").AddComponent<EnemySpawner>();
        spawner.enemyPrefab = enemy;
        spawner.portalPrefab = Host.Prefab("ExitPortal");
        MakePortal(spawner.portalPrefab, null, true);
        var back = Make("ReturnPortal", 0, -8);
        var returnPortal = back.AddComponent<ReturnPortal>();
        returnPortal.returnScene = "Spawn";
        returnPortal.exactReturnPosition = new Vector2(3, -4);
        Trigger(back);
    }
}
