// The engine's part for the game's scripts, on the stand-ins of stubs/: loads scene 0 and plays one
// frame, then runs one command a line from standard input until it ends. The commands are in the
// README.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// One frame at 60 frames a second. The wait command turns seconds into a count of these
    /// frames. Frame multiplies each frame by Time.timeScale, so at timeScale 0 Updates still run
    /// but Time.time stands still.
    /// </summary>
    const float FrameTime = 1 / 60f;
    static readonly string[] HighScoreKeys = { "CasualHighScore", "CompetitiveHighScore", "InsaneHighScore" };

    public static void Main()
    {
        // Builders must be registered before Load, because Load looks them up by build index and
        // throws on an index it does not know.
        Scenes.Register();
        Engine.Load(0);
        // This first frame runs Start and one Update on every active behaviour before any command
        // is read.
        Engine.Frame(FrameTime);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                // Empty entries are dropped, so doubled spaces do not shift the arguments, and a
                // blank line gives an empty array.
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Can't read: " + line);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // The frame count is seconds × 60, rounded: wait 0.5 runs 30 frames, and wait
                // 0.004 rounds 0.24 down to no frames at all.
                for (int frame = 0; frame < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); frame++)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "click":
                // Pixels count from the bottom left of the 1080 × 1920 screen that Scenes sets,
                // and the press lasts one frame.
                Engine.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "call":
                Call(words[1], words.Skip(2).ToArray());
                break;
            case "pick":
                Pick(int.Parse(words[1]));
                break;
            case "type":
                // The words are joined back with single spaces, so spaces still reach the
                // validator, though a run of them shrinks to one.
                TypeDigits(string.Join(" ", words.Skip(1)));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>What a button, slider or toggle wired to Type.Method does.</summary>
    static void Call(string name, string[] args)
    {
        // The type name is the first dot-separated part and the method is the last, so only a type
        // outside any namespace can be found in the game's assembly.
        string[] parts = name.Split('.');
        Type type = typeof(GameManager).Assembly.GetType(parts[0]);
        MethodInfo method = type?.GetMethod(parts.Last(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        // An instance method runs on the first active component of that type, in scene order.
        // !target is true for an object that is null or destroyed.
        Object target = type == null ? null : Object.FindObjectOfType(type);
        if (method == null || (!method.IsStatic && !target))
        {
            Console.WriteLine($"No {name} in scene {SceneManager.GetActiveScene().buildIndex}");
            return;
        }
        // Each parameter takes the word at its index, converted with the invariant culture, so 1.5
        // reads as a float. Extra words are ignored, and too few throw IndexOutOfRangeException,
        // which Main catches.
        method.Invoke(method.IsStatic ? null : target,
            method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    /// <summary>The skybox dropdown's OnValueChanged.</summary>
    static void Pick(int entry)
    {
        var changer = (SkyboxChanger)Object.FindObjectOfType(typeof(SkyboxChanger));
        if (!changer)
        {
            Console.WriteLine("No skybox dropdown in this scene");
            return;
        }
        // The stub Dropdown's value is a plain field that fires no event, so ChangeSkybox is
        // called after it is set.
        changer.GetComponent<Dropdown>().value = entry;
        changer.ChangeSkybox();
    }

    /// <summary>A digits-only input field: each character goes through the validator, which edits the text.</summary>
    static void TypeDigits(string typed)
    {
        // A new validator and empty text are made each time, so the field does not carry over
        // between type commands. The character that Validate returns is not used.
        var validator = new TMP_DigitValidator();
        string text = "";
        int pos = 0;
        foreach (char ch in typed)
        {
            validator.Validate(ref text, ref pos, ch);
        }
        Console.WriteLine("Field: " + text);
    }

    static void Show()
    {
        Console.WriteLine($"Scene {SceneManager.GetActiveScene().buildIndex}, timeScale {Time.timeScale}");
        foreach (TextMeshProUGUI text in Object.FindObjectsOfType(typeof(TextMeshProUGUI)))
        {
            Console.WriteLine($"Text {text.gameObject.name}: {text.text}");
        }
        // Only objects active in the hierarchy are found, so an inactive panel or canvas and its
        // children are left out. Distinct drops repeated names from objects that carry more than
        // one of these components, such as the health bar's Image and RectTransform.
        var shown = Object.FindObjectsOfType(typeof(Component)).Where(c => c is RectTransform || c is Canvas || c is Button || c is Image);
        Console.WriteLine("Shown: " + string.Join(", ", shown.Select(c => ((Component)c).gameObject.name).Distinct()));

        var ui = (UIManager)Object.FindObjectOfType(typeof(UIManager));
        if (ui)
        {
            Image bar = ui.currentHealthbar;
            Console.WriteLine($"Health bar: scale {bar.rectTransform.localScale.x:0.00}, colour ({bar.color.r:0.00}, {bar.color.g:0.00}, {bar.color.b:0.00})");
        }
        // These are the tap targets. With the camera at (0, 0) and orthographicSize 5 on 1920
        // pixels, a target at world (1, 2) prints pixel 732 1344, which the click command can
        // reuse. A target with no Bubble prints - for its value.
        foreach (CircleCollider2D target in Object.FindObjectsOfType(typeof(CircleCollider2D)))
        {
            Vector3 pixel = Camera.main.WorldToScreenPoint(target.transform.position);
            Console.WriteLine($"{target.tag} value {target.GetComponent<Bubble>()?.value.ToString() ?? "-"} at pixel {pixel.x:0} {pixel.y:0}");
        }
        if (RenderSettings.skybox)
        {
            // GetFloat gives 0 for a property that was never set.
            Console.WriteLine($"Skybox {RenderSettings.skybox.name}, _Rotation {RenderSettings.skybox.GetFloat("_Rotation"):0.##}");
        }
        foreach (Animator animator in Object.FindObjectsOfType(typeof(Animator)))
        {
            // These are the bools that are set true and the triggers that were set and not reset
            // since.
            var set = animator.parameters.Where(p => p.Value).Select(p => p.Key).ToList();
            if (set.Count > 0)
            {
                Console.WriteLine($"Animator {animator.gameObject.name}: {string.Join(", ", set)}");
            }
        }
        // A key that was never set prints 0.
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", HighScoreKeys.Select(key => $"{key} {PlayerPrefs.GetInt(key)}")));
    }
}
