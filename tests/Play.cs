// The host's part in the tests: builds a level's objects as its scene would, and plays it as a
// player would, with pointer presses, drags and releases at screen points and frames passing.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// These fields are static and shared by every test, which is why test parallelization is disabled
/// for the assembly.
/// </summary>
static class Play
{
    public static Camera camera;
    public static SoundManager sound;
    public static int asked;

    // A new, empty scene with its camera and SoundManager; the level asked for is kept in asked.
    public static void NewScene(int selection = 0)
    {
        Host.Clear();
        // Level loads are recorded rather than performed, and -1 means nothing was asked.
        Host.loader = (level, scene) => asked = level;
        asked = -1;
        GameManager.Instance.selectionCheck = selection;
        camera = new GameObject("Main Camera").AddComponent<Camera>();
        // World points map to screen points through this camera, so its size decides where presses
        // land.
        camera.orthographicSize = 3.2f;
        sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        // Gives one clip per array so that the SoundManager has something to pick.
        sound.arrayOfCheerUps = new[] { new AudioClip { name = "cheer" } };
        sound.arrayRandomSounds = new[] { new AudioClip { name = "pick" } };
        sound.sparkSound = new AudioClip { name = "spark" };
    }

    // An object with a SpriteRenderer; a child where parent is given.
    public static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.AddComponent<SpriteRenderer>();
        // The parent is set before localPosition, so (x, y) is relative to the parent.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    // Objects with a ParticleSystem and an AudioSource: hits, stars and the like.
    public static void Effects(params string[] names)
    {
        foreach (string name in names)
        {
            GameObject g = Obj(name);
            g.AddComponent<ParticleSystem>();
            g.AddComponent<AudioSource>();
        }
    }

    // A button with its collider and tk2dButton, off at first where enabled is false.
    public static GameObject Button(string name, float x, float y, GameObject target, string message, int number = 0, bool enabled = true)
    {
        GameObject g = Obj(name, x, y);
        g.AddComponent<BoxCollider>();
        tk2dButton tap = g.AddComponent<tk2dButton>();
        tap.targetObject = target;
        tap.messageName = message;
        tap.number = number;
        tap.enabled = enabled;
        return g;
    }

    public static void Run(float seconds) { Host.Run(seconds); }

    static Vector3 Screen(float x, float y) { return camera.WorldToScreenPoint(new Vector3(x, y)); }

    public static void Tap(GameObject g)
    {
        Host.Press(Screen(g.transform.position.x, g.transform.position.y));
        Host.Release();
        // Press and release come before a single frame, so the button sees a whole tap in that
        // frame.
        Host.Frame(1 / 60f);
    }

    // Presses on g and moves the pointer to (x, y) over frames, holding it there.
    public static void Drag(GameObject g, float x, float y)
    {
        Vector3 from = g.transform.position;
        Host.Press(Screen(from.x, from.y));
        // This frame lets the press register before the pointer starts moving.
        Host.Frame(1 / 60f);
        for (int i = 1; i <= 10; i++)
        {
            // Ten equal steps: from x 0 to 2, the pointer passes 0.2, 0.4 and so on up to 2.0.
            Host.Move(Screen(from.x + (x - from.x) * i / 10, from.y + (y - from.y) * i / 10));
            Host.Frame(1 / 60f);
        }
    }

    public static void Release()
    {
        Host.Release();
        Host.Frame(1 / 60f);
    }

    // Holds the pointer and rubs it back and forth by 0.2 around (x, y), a frame a step.
    public static void Rub(float x, float y, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // Alternates between x and x + 0.2 each frame. With an even frame count, such as 240,
            // it ends at x + 0.2.
            Host.Move(Screen(x + (i % 2) * 0.2f, y));
            Host.Frame(1 / 60f);
        }
    }

    public static float Alpha(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().color.a; }

    public static Vector3 At(string name) { return GameObject.Find(name).transform.localPosition; }

    // What the ads stand-in printed while action ran.
    public static string Printed(Action action)
    {
        TextWriter was = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Console output is restored even when action throws.
        try { action(); } finally { Console.SetOut(was); }
        return output.ToString();
    }

    /// <summary>
    /// Allows 0.01 either side of expected.
    /// </summary>
    public static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }
}
