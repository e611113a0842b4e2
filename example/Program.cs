// The start: a console host that plays the engine's part. It builds the scene the engine would
// load, feeds it a finger from typed commands and prints what the frame drew.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// The managers first, then one object per screen registered by scene number, all active so
    /// that their Awake runs; ScenesManager's Start then shows `scene` and turns the rest off.
    /// </summary>
    public static GameObject Build(int scene)
    {
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<AssetsPipeline>();
        managers.AddComponent<VSAnimation>();
        managers.AddComponent<VSAudio>();
        managers.AddComponent<VSLocalization>();
        managers.AddComponent<VSServerTime>();
        managers.AddComponent<GameManager>();
        VSGui gui = managers.AddComponent<VSGui>();
        gui.guiStyle = new GUIStyle();
        gui.guiStyleBack = new GUIStyle();
        gui.av = new GameObject("AlertView").AddComponent<AlertView>();
        ScenesManager scenes = managers.AddComponent<ScenesManager>();
        scenes.startScene = scene;
        Add<ValvavansLabs>(scenes, 1);
        Add<ValvavansLabsOptions>(scenes, 2);
        Add<ValvavansLabsClothingHead>(scenes, 5);
        Add<ValvavansLabsClothingBody>(scenes, 6);
        Add<ValvavansLabsClothingFx>(scenes, 7);
        Add<ValvavansLabsClothingTheme>(scenes, 8);
        Add<GamePlay>(scenes, 13);
        return managers;
    }

    static void Add<T>(ScenesManager scenes, int number) where T : MonoBehaviour
    {
        GameObject screen = new GameObject(typeof(T).Name);
        screen.AddComponent<T>();
        scenes.scenes[number] = screen;
    }

    /// <summary>
    /// Runs one typed command (game coordinates, y down) and returns false on quit.
    /// </summary>
    public static bool Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return true;
        }
        switch (w[0])
        {
            case "tap":
                Touch(float.Parse(w[1]), float.Parse(w[2]), TouchPhase.Began);
                Touch(float.Parse(w[1]), float.Parse(w[2]), TouchPhase.Ended);
                break;
            case "drag":
                float x1 = float.Parse(w[1]), y = float.Parse(w[2]), x2 = float.Parse(w[3]);
                Touch(x1, y, TouchPhase.Began);
                for (int i = 1; i <= 5; i++)
                {
                    Touch(x1 + (x2 - x1) * i / 5, y, TouchPhase.Moved);
                }
                Touch(x2, y, TouchPhase.Ended);
                break;
            case "hold":
                Touch(float.Parse(w[1]), float.Parse(w[2]), TouchPhase.Began);
                for (int i = 1; i < int.Parse(w[3]); i++)
                {
                    Touch(float.Parse(w[1]), float.Parse(w[2]), TouchPhase.Stationary);
                }
                Touch(float.Parse(w[1]), float.Parse(w[2]), TouchPhase.Ended);
                break;
            case "wait":
                for (int i = 0; i < int.Parse(w[1]); i++)
                {
                    Engine.RunFrame();
                }
                break;
            case "key":
                Input.SetKey(KeyCode.Escape, true);
                Engine.RunFrame();
                Input.SetKey(KeyCode.Escape, false);
                break;
            case "quit":
                return false;
        }
        return true;
    }

    static void Touch(float x, float y, TouchPhase phase)
    {
        Input.SetTouch(phase, new Vector2(x, Screen.height - y));
        Engine.RunFrame();
        Input.ClearTouch();
    }

    /// <summary>
    /// The scene shown, the music playing and the labels of the last frame, one a line (a label's
    /// shadow copies are printed once).
    /// </summary>
    public static List<string> Report(GameObject managers)
    {
        AudioSource music = managers.GetComponent<AudioSource>();
        List<string> lines = new List<string>();
        lines.Add("scene " + ScenesManager.instance.currentScene);
        lines.Add("music " + (music.isPlaying ? music.clip.name : "-"));
        DrawnLabel last = new DrawnLabel();
        foreach (DrawnLabel label in GUI.labels)
        {
            // VSLabel draws a shadow as copies a pixel or two around the text.
            if (label.text != last.text || Mathf.Abs(label.rect.x - last.rect.x) > 4 || Mathf.Abs(label.rect.y - last.rect.y) > 6)
            {
                lines.Add(label.text);
            }
            last = label;
        }
        return lines;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        GameObject managers = Scene.Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        string line;
        while ((line = Console.ReadLine()) != null && Scene.Command(line))
        {
            Console.WriteLine(string.Join("\n", Scene.Report(managers)));
            Console.WriteLine();
        }
    }
}
