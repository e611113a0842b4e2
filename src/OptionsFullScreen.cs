using UnityEngine;

/// <summary>
/// The full-screen switch of the options screen: the screen turns it on in OnEnable and off in
/// OnDisable. A tap on it flips Screen.fullScreen, and its label tells the state.
/// </summary>
public class OptionsFullScreen : MonoBehaviour
{
    static OptionsFullScreen _instance;

    private VSButton _button = new VSButton(new Rect(10, 275, 150, 35), -7);

    public static void Option_FullScreen_Active()
    {
        if (_instance == null)
        {
            _instance = new GameObject("OptionsFullScreen").AddComponent<OptionsFullScreen>();
        }
        _instance.enabled = true;
    }

    public static void Option_FullScreen_Desactive()
    {
        // The switch may already be gone when the whole scene is torn down.
        if (_instance != null)
        {
            _instance.enabled = false;
        }
    }

    void Update()
    {
        if (VSGui.instance.Button(_button))
        {
            Screen.fullScreen = !Screen.fullScreen;
        }
    }

    void OnGUI()
    {
        if (Event.current.type.Equals(EventType.Repaint))
        {
            string state = VSLocalization.instance.TXTL("OPTIONS", Screen.fullScreen ? "ON" : "OFF");
            VSGui.instance.VSLabel(15, 282, 20, VSLocalization.instance.TXTL("OPTIONS", "FULLSCREEN") + " " + state, TextAnchor.MiddleLeft, new Color(1, 1, 0));
        }
    }
}
