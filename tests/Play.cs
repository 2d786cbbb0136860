using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes through the engine's hooks, as the example does, and plays them as a
/// player would: frames, taps and the handlers the buttons call. What is printed is kept.
/// </summary>
public abstract class Play
{
    const float FrameTime = 1 / 60f;
    readonly StringWriter output = new StringWriter();

    static Play() => Scenes.Register();

    protected Play()
    {
        Console.SetOut(output);
        Time.timeScale = 1;
        Open(0);
    }

    protected string Output => output.ToString();
    protected static Stats Stats => Find<Stats>();
    protected static GameManager Game => Find<GameManager>();
    protected static UIManager UI => Find<UIManager>();

    protected static void Open(int scene)
    {
        Engine.Load(scene);
        Frame();
    }

    protected static void Frame() => Engine.Frame(FrameTime);

    /// <summary>Sets the score, drops health to 0 and plays a frame.</summary>
    protected static void ZeroHealth(int score = 0)
    {
        Stats.score = score;
        Stats.currentHealth = 0;
        Frame();
    }

    protected static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
        {
            Frame();
        }
    }

    protected static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>Plays until the game has spawned something so tagged, then one frame for its Start.</summary>
    protected static GameObject Await(string tag)
    {
        for (int frame = 0; frame < 6000 && Tagged(tag).Length == 0; frame++)
        {
            Frame();
        }
        Assert.NotEmpty(Tagged(tag));
        Frame();
        return Tagged(tag)[0];
    }

    /// <summary>Makes the game spawn this power-up next, and no more bubbles.</summary>
    protected static GameObject AwaitPowerUp(int index, string tag)
    {
        Game.TimeUntilNextSpawn = 1000;
        Game.PowerUps = new[] { Game.PowerUps[index] };
        Game.TimeUntilNextPowerSpawn = 0;
        return Await(tag);
    }

    /// <summary>Taps the pixel over the object.</summary>
    protected static void Tap(GameObject target)
    {
        Vector3 pixel = Camera.main.WorldToScreenPoint(target.transform.position);
        Engine.Click(pixel.x, pixel.y);
    }

    /// <summary>The active objects of the scene with that name.</summary>
    protected static GameObject[] Named(string name) =>
        Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).Where(g => g.name == name).ToArray();
}
