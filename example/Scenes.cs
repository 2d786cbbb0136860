// The game's four scenes, built in code in place of Unity's scene files: only the objects and field
// values the scripts read. Art and sounds are blank placeholders. Build indices: 0 main menu,
// 1 casual, 2 competitive, 3 insane (the scripts tell the modes apart by build index).
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    // AudioManager reads the songs at 9, 10 and 11.
    static readonly string[] Sounds = { "Pop", "Miss Bubble", "Heal", "x2sfx", "Bomb", "Level Up", "UI Button", "UI Back",
        "Select Mode", "Song 1", "Song 2", "Song 3", "Game Over", "NewHighScore", "GameOver PopUp" };

    /// <summary>
    /// Every object that Make creates waits here until Take hands the whole lot to the engine and
    /// empties the list, so a builder returns just the objects it made. Objects made with new
    /// GameObject directly, such as the targets and the pop effect, never enter the scene and serve
    /// as prefabs and references.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();

    /// <summary>Registers the scenes with the engine, on a 1080 x 1920 screen.</summary>
    public static void Register()
    {
        // With the camera's orthographicSize of 5, the 1920 pixels of height span 10 world units,
        // which is 192 pixels a unit. The 1080-pixel width spans about 5.6 units.
        Screen.width = 1080;
        Screen.height = 1920;
        Engine.RegisterScene(0, MainMenu);
        for (int mode = 1; mode <= 3; mode++)
        {
            // All three modes share one builder. It is called again on each load, so every load
            // gets fresh objects.
            Engine.RegisterScene(mode, Game);
        }
    }

    static GameObject[] MainMenu()
    {
        // EveryScene runs first, so its objects head the scene list. Awake and the Find methods
        // follow that order.
        LevelManager level = EveryScene();
        level.WeeklyRewards = Panel("WeeklyRewards");
        var menu = Make("MainMenuManager").AddComponent<MainMenuManager>();
        menu.Menu = Panel("Menu");
        // The menu and the level manager hold the same Options panel.
        menu.Options = level.OptionsMenu = Panel("Options");
        Make("PlayGamesController").AddComponent<PlayGamesController>();

        GameObject skybox = Make("Skybox");
        skybox.AddComponent<Dropdown>();
        var changer = skybox.AddComponent<SkyboxChanger>();
        changer.Skyboxes = new[] { "Day", "Dusk", "Night" }.Select(name => new Material { name = name }).ToArray();
        skybox.AddComponent<SkyboxRotator>();
        // RenderSettings is static, so this skybox stays set after a game scene loads.
        RenderSettings.skybox = changer.Skyboxes[0];
        return Take();
    }

    static GameObject[] Game()
    {
        EveryScene();
        GameObject manager = Make("GameManager", tag: "GameManager");
        var stats = manager.AddComponent<Stats>();
        stats.maxHealth = 25;
        stats.lives = 2;
        // The score needed for each level is 5 × level × (level + 1): 0, 10, 30 and 60 for levels
        // 0 to 3, up to 1900 at level 19.
        stats.scoreToLevelUp = Enumerable.Range(0, 20).Select(level => 5 * level * (level + 1)).ToArray();

        var game = manager.AddComponent<GameManager>();
        // The spawn gaps shrink with each level: level 0 waits 1.5 to 2.5 s and level 19 waits
        // 0.55 to 0.6 s. The minimum stays below the maximum across all 20 levels.
        game.MinTimePerSpawn = Enumerable.Range(0, 20).Select(level => 1.5f - 0.05f * level).ToArray();
        game.MaxTimePerSpawn = Enumerable.Range(0, 20).Select(level => 2.5f - 0.1f * level).ToArray();
        game.MinTimePerPowerSpawn = 8;
        game.MaxTimePerPowerSpawn = 16;
        game.TimeUntilNextPowerSpawn = 8;
        // One pop effect is shared by all the bubbles and Heal, and it is not in the scene.
        GameObject[] popEffect = { new GameObject("PopEffect") };
        // Values run from 1 to 7. Time on screen is 5 - 0.4 × value, from 4.6 s for value 1 down
        // to 2.2 s for value 7.
        game.Bubbles = Enumerable.Range(1, 7).Select(value => Target("Bubble " + value, "Bubble", value, 5 - 0.4f * value, popEffect)).ToArray();
        // Only Heal gets a Bubble, with value 5 and 4 s on screen. Multiplier and Bomb pass no pop
        // effect, so they get no Bubble and Show prints - for their value.
        game.PowerUps = new[] { Target("Heal", "Heal", 5, 4, popEffect), Target("Multiplier", "Multiplier"), Target("Bomb", "Bomb") };
        game.anim = manager.AddComponent<Animator>();

        var ui = manager.AddComponent<UIManager>();
        ui.scoreText = Text("Score", "Score: 0");
        ui.ScoreTextAnim = Animate(ui.scoreText);
        ui.livesText = Text("Lives");
        ui.healthBarText = Text("HealthBarText");
        ui.currentHealthbar = Make("HealthBar").AddComponent<Image>();
        // The stub Image finds its rectTransform with GetComponent, so the health bar needs this
        // component for its scale to be read.
        ui.currentHealthbar.gameObject.AddComponent<RectTransform>();
        ui.currentHealthbar.color = Color.green;
        ui.Menu = Panel("Menu");
        ui.Options = Panel("Options");
        ui.Revive = Panel("Revive");
        ui.streakText = Text("Streak");
        Animate(ui.streakText);
        ui.streakStar = Make("StreakStar", false).AddComponent<Image>();
        ui.starEffects = new GameObject("StarEffects");
        ui.x2text = Text("x2", "x2", false);

        // The canvas starts inactive, and everything parented to it stays inactive in the
        // hierarchy until the canvas is shown. FinalScore is active in its own right and appears
        // with the canvas; the others also need their own SetActive.
        ui.DeathCanvas = Make("DeathCanvas", false).AddComponent<Canvas>();
        Transform death = ui.DeathCanvas.transform;
        ui.finalScoreText = Text("FinalScore", "", true, death);
        ui.FinalScoreTextAnim = Animate(ui.finalScoreText);
        ui.NewHighScoreTextAnim = Animate(Text("NewHighScore", "New high score!", false, death));
        ui.PreviousHighScoreTextAnim = Animate(Text("PreviousBest", "Previous best", false, death));
        ui.previousHighScoreText = Text("PreviousHighScore", "", false, death);
        ui.PreviousHighScoreAnim = Animate(ui.previousHighScoreText);
        ui.Restart = Make("Restart", false, death).AddComponent<Button>();
        ui.MainMenu = Make("MainMenu", false, death).AddComponent<Button>();
        ui.Leaderboards = Make("Leaderboards", false, death).AddComponent<Button>();

        manager.AddComponent<PopBubble>();
        return Take();
    }

    /// <summary>The audio manager, camera and level manager that every scene holds.</summary>
    static LevelManager EveryScene()
    {
        var audio = Make("AudioManager", tag: "AudioManager").AddComponent<AudioManager>();
        audio.audioMixer = new AudioMixer { name = "Mixer" };
        // Each sound gets a clip named after it. Songs last 120 s and all other sounds 0.5 s.
        audio.sounds = Sounds.Select(name => new Sound
        {
            name = name,
            clip = new AudioClip { name = name, length = name.StartsWith("Song") ? 120 : 0.5f },
            volume = 1,
            pitch = 1
        }).ToArray();

        // Camera.main is found by this tag. With the camera at x, y 0, the screen centre maps to
        // world (0, 0).
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);

        var level = Make("LevelManager").AddComponent<LevelManager>();
        level.anim = Animate(level);
        // This object is created directly, so it is not part of the scene.
        level.environmentalStars = new GameObject("EnvironmentalStars");
        return level;
    }

    /// <summary>A prefab that a tap can hit; bubbles and Heal carry a Bubble.</summary>
    static GameObject Target(string name, string tag, int value = 0, float timeOnScreen = 0, GameObject[] popEffect = null)
    {
        var target = new GameObject(name) { tag = tag };
        // A tap hits when it lands within 0.4 units of the centre, which is 76.8 pixels at 192
        // pixels a unit.
        target.AddComponent<CircleCollider2D>().radius = 0.4f;
        // Without a pop effect no Bubble is added, and value and timeOnScreen go unused.
        if (popEffect != null)
        {
            var bubble = target.AddComponent<Bubble>();
            bubble.value = value;
            bubble.TimeOnScreen = timeOnScreen;
            bubble.PopEffect = popEffect;
        }
        return target;
    }

    static GameObject Make(string name, bool active = true, Transform parent = null, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.SetActive(active);
        // A null parent leaves the object at the root. activeInHierarchy follows the parent chain.
        obj.transform.parent = parent;
        built.Add(obj);
        return obj;
    }

    /// <summary>
    /// Panels start hidden.
    /// </summary>
    static RectTransform Panel(string name) => Make(name, false).AddComponent<RectTransform>();

    static TextMeshProUGUI Text(string name, string text = "", bool active = true, Transform parent = null)
    {
        var field = Make(name, active, parent).AddComponent<TextMeshProUGUI>();
        field.text = text;
        return field;
    }

    static Animator Animate(Component component) => component.gameObject.AddComponent<Animator>();

    static GameObject[] Take()
    {
        // The list is copied before Clear so the returned array keeps its objects.
        GameObject[] objects = built.ToArray();
        built.Clear();
        return objects;
    }
}
