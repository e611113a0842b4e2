using UnityEngine;

/// <summary>
/// A tappable zone and the action VSGui.ButtonPressed runs for it. originX keeps the rect's first
/// x, so scrolling lists can move buttonRect.x and still return to where it started.
/// </summary>
public struct VSButton
{
    public Rect buttonRect;
    public int action;
    public float originX;

    public VSButton(Rect rect, int action)
    {
        buttonRect = rect;
        this.action = action;
        originX = rect.x;
    }
}
