// The start: plays Unity's part for level 0. It builds the objects that MainMenu finds, runs the
// opening, taps play, and prints where the menu's parts ended and which level was asked for.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Host.loader = (level, scene) => Console.WriteLine("level asked for: " + level);
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.orthographicSize = 3.2f;
        new GameObject("BgSound").AddComponent<AudioSource>();
        GameObject menu = new GameObject("MainMenu");
        menu.AddComponent<MainMenu>();
        GameObject title = new GameObject("title");
        title.transform.localPosition = new Vector3(-6, 0.9f, 1);
        GameObject play = Button("play", new Vector3(8, -1.43f, 1), menu);
        GameObject rate = Button("rate", new Vector3(8, -2.4f, 1), menu);

        Host.Run(2);
        Console.WriteLine("title ended at " + title.transform.position);
        Console.WriteLine("play ended at " + play.transform.position);
        Console.WriteLine("rate ended at " + rate.transform.position);

        Host.Press(camera.WorldToScreenPoint(play.transform.position));
        Host.Release();
        Host.Frame(1 / 60f);
    }

    static GameObject Button(string name, Vector3 at, GameObject target)
    {
        GameObject button = new GameObject(name);
        button.transform.localPosition = at;
        button.AddComponent<BoxCollider>();
        tk2dButton tap = button.AddComponent<tk2dButton>();
        tap.targetObject = target;
        tap.messageName = name;
        return button;
    }
}
