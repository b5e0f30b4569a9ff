// Does the Unity engine's part for src/ and no more: builds the two scenes, starts their behaviours,
// reads the player's actions, one a line, and runs a frame and prints the screen after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set by Build whenever the Crashing scene loads and left unchanged by the menu scene; the
    /// "fall" action passes it as the collision's other object.
    /// </summary>
    static GameObject ground;

    /// <summary>
    /// Runs before any member of Program is used, so the tests' calls to Start get it too: index 0
    /// is Menu and index 1 is Crashing, and every scene load clears the objects in play and then
    /// calls Build.
    /// </summary>
    static Program()
    {
        SceneManager.scenes = new[] { "Menu", "Crashing" };
        SceneManager.sceneLoaded += Build;
    }

    public static void Main()
    {
        // Only the console run exits the process on quit; the tests call Start and Act directly
        // and never install this handler.
        Application.quitting += () => Environment.Exit(0);
        Console.WriteLine(Start() + "\n");
        for (string line; (line = Console.ReadLine()) != null; )
            Console.WriteLine(Act(line) + "\n");
    }

    public static string Start()
    {
        SceneManager.LoadScene("Menu");
        return Screen();
    }

    public static string Act(string action)
    {
        // Looked up before the action, so they belong to the scene that was last shown; the menu
        // has no Enemy, so "shoot" and "fall" do nothing there.
        var loader = All<LevelLoader>().FirstOrDefault();
        var enemy = All<Enemy>().FirstOrDefault()?.gameObject;
        try
        {
            switch (action.Split(' ')[0])
            {
                case "level":
                    // "level 2" picks the second button in creation order; a missing number, or
                    // one outside 1 to 3, throws and is reported below, and a locked button is
                    // skipped.
                    var button = All<LevelBtn>()[int.Parse(action.Split(' ')[1]) - 1];
                    if (button.GetComponent<Button>().interactable)
                        button.LoadScn();
                    break;
                case "shoot": enemy?.SendMessage("OnMouseDown"); break;
                case "fall": enemy?.SendMessage("OnCollisionEnter", new Collision { gameObject = ground }); break;
                case "play": loader.LoadNextScene(); break;
                case "next": loader.LoadNextScene("Crashing"); break;
                case "retry": loader.ReloadScene(); break;
                case "menu": loader.LoadNextScene("Menu"); break;
                case "quit": loader.Quit(); break;
            }
        }
        catch (Exception e)
        {
            // SendMessage calls through reflection, so the base exception carries the script's own
            // message; the frame still runs afterwards.
            Console.Error.WriteLine(e.GetBaseException().Message);
        }
        // Objects() is taken once, so anything created during these Updates first gets Update on
        // the next action.
        foreach (var inPlay in Objects())
            inPlay.SendMessage("Update");
        // The screen is read before the effects are destroyed, so each effect appears in exactly
        // one printed frame.
        var screen = Screen();
        foreach (var effect in All<Vanish>())
            effect.Destroy();
        return screen;
    }

    static T[] All<T>() => UnityEngine.Object.FindObjectsOfType<T>();

    /// <summary>
    /// Distinct keeps an object with several behaviours from getting Update more than once.
    /// </summary>
    static GameObject[] Objects() => All<MonoBehaviour>().Select(b => b.gameObject).Distinct().ToArray();

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static void Build(Scene scene)
    {
        // Objects kept with DontDestroyOnLoad survive the load and are in this snapshot, so only
        // the objects this scene builds get Start below.
        var before = Objects();
        Add<LevelLoader>("loader");
        Add<AudioSource>("music").gameObject.AddComponent<Bg_music>();
        if (scene.name == "Menu")
        {
            var manager = Add<LevelManager>("levels");
            manager.btn_levels = new LevelBtn[3];
            manager.levelNames = new[] { "Level 1", "Level 2", "Level 3" };
            manager.targetLevels = new[] { "Crashing", "Crashing", "Crashing" };
            manager.levelImages = Sprites("image");
            for (int i = 0; i < manager.btn_levels.Length; i++)
            {
                var button = manager.btn_levels[i] = Add<LevelBtn>("button");
                button.gameObject.AddComponent<Button>();
                button.lvlText = button.gameObject.AddComponent<Text>();
                button.lvlImage = button.gameObject.AddComponent<Image>();
            }
        }
        else
        {
            var level = Add<SceneLoader>("background");
            level.bg = level.gameObject.AddComponent<SpriteRenderer>();
            level.victim = Add<SpriteRenderer>("victim");
            level.bg_images = Sprites("background");
            level.victim_colors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
            var ui = Add<UIManager>("ui");
            ui.healthBar = Add<Slider>("health");
            ui.scoreText = Add<Text>("score");
            ui.scoreText.text = "SCORE : 0";
            ui.winUI = new GameObject("YOU WIN");
            ui.gameOverUI = new GameObject("GAME OVER");
            ui.winUI.SetActive(false);
            ui.gameOverUI.SetActive(false);
            var enemy = Add<Enemy>("enemy");
            enemy.gameObject.AddComponent<Rigidbody>();
            enemy.explode = Effect("explosion");
            enemy.fire = Effect("fire");
            ground = new GameObject("ground") { tag = "ground" };
        }
        // Start is sent only after every field above is wired, so each script sees its references
        // already set.
        foreach (var built in Objects().Except(before))
            built.SendMessage("Start");
    }

    static Sprite[] Sprites(string name) => new[] { new Sprite(name + " 1"), new Sprite(name + " 2"), new Sprite(name + " 3") };

    static GameObject Effect(string name)
    {
        var prefab = Add<Vanish>(name);
        // The template leaves play at once, so it is neither updated nor shown; root points at its
        // own object, and the stub's Instantiate redirects such self-references to each copy.
        UnityEngine.Object.Destroy(prefab.root = prefab.gameObject);
        return prefab.root;
    }

    static string Screen()
    {
        var music = "\nmusic " + All<AudioSource>().Any(a => a.isPlaying);
        var buttons = All<LevelBtn>();
        // Buttons exist only in the menu scene, so their presence decides which screen is printed.
        if (buttons.Length > 0)
            return string.Join("\n", buttons.Select(b => $"{b.lvlText.text} {b.lvlImage.sprite.name} " + (b.GetComponent<Button>().interactable ? "open" : "locked"))) + music;
        var level = All<SceneLoader>()[0];
        var ui = All<UIManager>()[0];
        var victim = level.victim.color;
        // A background with no sprite yet prints an empty name instead of throwing.
        return $"{level.bg.sprite?.name}, victim {victim.r} {victim.g} {victim.b}\n{ui.scoreText.text}, health {ui.healthBar.value}"
            + (ui.winUI.activeSelf ? "\nYOU WIN" : "") + (ui.gameOverUI.activeSelf ? "\nGAME OVER" : "")
            + $"\nenemies {All<Enemy>().Length}, effects:"
            + string.Concat(All<Vanish>().Select(v => " " + v.gameObject.name)) + music;
    }
}
