// The example host: plays the Unity player's part for the game's scripts on the UnityEngine stand-in.
// It builds each scene's few objects, runs frames and takes a player's commands, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The build's scenes: 0 the start screen, 1 the game, 2 the runner.
/// </summary>
public static class Scenes
{
    public static void Register() => SceneManager.scenes = new Action[] { StartScreen, Game, Runner };

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Transform Canvas()
    {
        Transform canvas = Make("Canvas", null, 0, 0).transform;
        canvas.localScale = new Vector3(0.01f, 0.01f, 1);
        return canvas;
    }

    static Button UiButton(string name, Transform parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static GameObject Box(GameObject go, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return go;
    }

    static void StartScreen()
    {
        Transform panel = Make("StartPanel", Canvas(), 0, 0).transform;
        UiButton("startBtn", panel, 0, 100);
        UiButton("exitBtn", panel, 0, -100);
        panel.gameObject.AddComponent<StartPanel>();
    }

    /// <summary>
    /// GameManager, SoundManager and GameLauch come after Canvas, so that GameManager.Awake finds it.
    /// </summary>
    static void Game()
    {
        Transform canvas = Canvas();
        Make("uiPanel", canvas, 0, 0);
        Button sound = UiButton("soundBtn", canvas, 850, 450);
        SoundController controller = sound.gameObject.AddComponent<SoundController>();
        controller.onState = Resources.Load<Sprite>("Icon/soundOn");
        controller.offState = Resources.Load<Sprite>("Icon/soundOff");
        sound.GetComponent<Image>().sprite = controller.onState;
        sound.onClick.AddListener(controller.onClick);
        Make("GameManager", null, 0, 0).AddComponent<GameManager>();
        Make("SoundManager", null, 0, 0).AddComponent<SoundManager>();
        Make("GameLauch", null, 0, 0).AddComponent<GameLauch>();
    }

    /// <summary>
    /// Blocks start inside the generator's "Block" trigger and run along the floor to the player, and
    /// past it to the "Finish" object that removes them.
    /// </summary>
    static void Runner()
    {
        Box(Make("floor", null, 0, -3), 20, 0.5f, false).tag = "ground";
        GameObject player = Box(Make("player", null, -5, -2.5f), 0.5f, 0.5f, false);
        player.AddComponent<Rigidbody2D>().mass = 0.1f;
        player.AddComponent<Player>();
        Box(Make("finish", null, -6, -2.5f), 0.5f, 0.5f, true).tag = "Finish";
        GameObject generator = Box(Make("generator", null, 6, -2.5f), 1, 1, true);
        generator.tag = "Block";
        // Inactive until its fields are set, since its Awake spawns the first block.
        generator.SetActive(false);
        BlockGenerator blocks = generator.AddComponent<BlockGenerator>();
        blocks.blockPerfab = Resources.Load<GameObject>("Model/Block");
        blocks.speedMultiplier = 0.01f;
        generator.SetActive(true);
        Button daLang = UiButton("daLang", null, -7, -2.5f);
        Box(daLang.gameObject, 0.5f, 0.5f, false).AddComponent<Rigidbody2D>();
        daLang.onClick.AddListener(daLang.gameObject.AddComponent<DaLang>().StratDownA);
        GameObject cat = Make("effectCat", null, 0, 0);
        cat.AddComponent<TrailRenderer>();
        cat.AddComponent<EffectCat>().target = daLang.transform;
    }
}

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        Load(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length == 0 ? "" : words[0];
            string argument = words.Length == 2 ? words[1] : null;
            if (command == "click" && argument != null)
            {
                if (!EventSystem.Click(argument)) Console.WriteLine("no active button called " + argument);
            }
            else if (command == "mouse" && argument == null)
            {
                Engine.PressMouse();
            }
            else if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Engine.Run(seconds);
            }
            else if (command == "scene" && int.TryParse(argument, out int index) && index >= 0 && index < SceneManager.scenes.Length)
            {
                Load(index);
            }
            else if (command == "show" && argument == null)
            {
                Console.WriteLine("time scale " + Time.timeScale);
                Engine.roots.ForEach(root => Show(root, ""));
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
    }

    /// <summary>
    /// Loads the scene at the end of one frame and runs the next, which starts its behaviours.
    /// </summary>
    static void Load(int index)
    {
        SceneManager.LoadScene(index);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Prints an active object and its children with tag, world position, and text, sprite or trail points.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        if (!go.activeSelf) return;
        string line = indent + go.name + " [" + go.tag + "] " + go.transform.position;
        if (go.GetComponent<Text>() is Text text) line += " text=" + text.text;
        if (go.GetComponent<Image>()?.sprite is Sprite sprite) line += " sprite=" + sprite.name;
        if (go.GetComponent<TrailRenderer>() is TrailRenderer trail) line += " trail points=" + trail.positionCount;
        Console.WriteLine(line);
        foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
    }
}
