using UnityEngine;

/// <summary>
/// A question over the current screen, filled and turned on by VSGui.AlertView. While it is on,
/// VSGui's buttons ignore the taps and it takes them itself: a tap on button k (0 = btn1, 1 =
/// btn2) turns it off and calls callback(k). The taps are taken in OnGUI, after every screen's
/// Update, so no screen sees the tap that closes it.
/// </summary>
public class AlertView : MonoBehaviour
{
    public int nButton;
    public string title;
    public string message;
    public AlertViewCallback callback;
    public string btn1;
    public string btn2;

    private Rect _leftButton = new Rect(130, 200, 100, 40);
    private Rect _rightButton = new Rect(250, 200, 100, 40);
    private Rect _centreButton = new Rect(190, 200, 100, 40);

    void Awake()
    {
        enabled = false;
    }

    void OnGUI()
    {
        if (Event.current.type.Equals(EventType.Repaint))
        {
            Rect[] buttons = nButton == 1 ? new Rect[] { _centreButton } : new Rect[] { _leftButton, _rightButton };
            for (int btn = 0; btn < buttons.Length; btn++)
            {
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && buttons[btn].Contains(VSGui.instance.mouseWithRatio))
                {
                    enabled = false;
                    VSGui.instance.inAlertView = false;
                    callback(btn);
                    return;
                }
            }
            VSGui.instance.DrawQuad(new Rect(100, 60, 280, 200), new Color(0, 0, 0, 0.8f));
            VSGui.instance.VSLabel(240, 80, 25, title, new Color(1, 1, 0));
            VSGui.instance.VSLabel(240, 130, 18, message);
            for (int btn = 0; btn < buttons.Length; btn++)
            {
                VSGui.instance.VSLabel(buttons[btn].x + buttons[btn].width / 2, buttons[btn].y + 10, 22, btn == 0 ? btn1 : btn2);
            }
        }
    }
}
