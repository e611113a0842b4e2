using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a fresh scene through the example's own code, from a new game, and drives it with the
/// example's typed commands.
/// </summary>
public class Play
{
    public GameObject managers;

    public Play(int scene, SystemLanguage language = SystemLanguage.English)
    {
        Engine.Reset();
        Application.systemLanguage = language;
        xGameVar.Son = 100;
        xGameVar.Music = 100;
        managers = Scene.Build(scene);
        GameManager.ResetGame();
        Engine.RunFrame();
    }

    /// <summary>
    /// Runs the commands, one a line, and returns the example's report of the last frame.
    /// </summary>
    public List<string> Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Scene.Command(command);
        }
        return Scene.Report(managers);
    }

    /// <summary>
    /// Where the last frame drew the first label with this text.
    /// </summary>
    public static Rect Label(string text)
    {
        foreach (DrawnLabel label in GUI.labels)
        {
            if (label.text == text)
            {
                return label.rect;
            }
        }
        return new Rect(float.NaN, float.NaN, 0, 0);
    }
}
