using UnityEngine;

/// <summary>
/// Shows one screen at a time. The scene registers each screen's object under its scene number;
/// a number with no screen (the menu, credits, trophies and upgrades are not in this code) shows
/// none.
/// </summary>
public class ScenesManager : MonoBehaviour
{
    static ScenesManager _instance;
    public static ScenesManager instance
    {
        get
        {
            return _instance;
        }
    }

    public GameObject[] scenes = new GameObject[14];
    public int startScene = 1;

    private int _currentScene;

    /// <summary>
    /// Setting it, even to the scene already shown, turns every screen off and the chosen one on,
    /// so that screen's OnEnable starts it again.
    /// </summary>
    public int currentScene
    {
        get
        {
            return _currentScene;
        }
        set
        {
            _currentScene = value;
            for (int i = 0; i < scenes.Length; i++)
            {
                if (scenes[i] != null)
                {
                    scenes[i].SetActive(false);
                }
            }
            if (value < scenes.Length && scenes[value] != null)
            {
                scenes[value].SetActive(true);
            }
        }
    }

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        _instance = this;
    }

    void Start()
    {
        currentScene = startScene;
    }
}
