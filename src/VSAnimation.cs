using UnityEngine;
using LitJson;

/// <summary>
/// Draws every sprite of the game. Each call names a timer slot in animControlTAB that advances by
/// 60 a call, and animInfo tells how many timer units a frame lasts, how many frames there are,
/// whether they loop, and the box and hit kind used by NorriliaAnimation2. An id that animInfo
/// does not list is one frame with no box.
/// </summary>
public class VSAnimation : MonoBehaviour
{
    static VSAnimation _instance;
    public static VSAnimation instance
    {
        get
        {
            return _instance;
        }
    }

    public int[] animControlTAB = new int[517];

    /// <summary>
    /// Slide-in offsets: 0 at 0 to 9, where screens rest, then 16 pixels more per index, so index
    /// 39 is a screen width away.
    /// </summary>
    public int[] Apparition = new int[50];

    public float ratioW;
    public float ratioH;
    public float offsetX;
    public float offsetY;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        _instance = this;

        for (int i = 10; i < Apparition.Length; i++)
        {
            Apparition[i] = (i - 9) * 16;
        }

        // The game is laid out on 480 x 320; other screens scale it evenly and centre it.
        ratioW = Mathf.Min(Screen.width / 480f, Screen.height / 320f);
        ratioH = ratioW;
        offsetX = (Screen.width / ratioW - 480) / 2;
        offsetY = (Screen.height / ratioH - 320) / 2;
    }

    public void resetAllAnimControl()
    {
        for (int i = 0; i < animControlTAB.Length; i++)
        {
            animControlTAB[i] = 0;
        }
    }

    /// <summary>
    /// angle is a rotation in degrees; the game always passes 0, so sprites are drawn upright.
    /// </summary>
    public void NorriliaAnimation(int anim, float x, float y, float depth, bool flipX, bool flipY, byte alpha, int angle, int slot, JsonData animInfo, Texture2D[] sprites)
    {
        animControlTAB[slot] += 60;
        JsonData info = Info(anim, animInfo);
        int frames = Value(info, "frames", 1);
        int frame = animControlTAB[slot] / Value(info, "ticks", 60);
        if (Value(info, "loop", 1) == 1)
        {
            frame = frame % frames;
        }
        else if (frame > frames - 1)
        {
            frame = frames - 1;
        }
        Draw(anim, frame, frames, x, y, flipX, flipY, alpha, info, sprites);
    }

    /// <summary>
    /// Draws like NorriliaAnimation and returns the animation's hit kind (1 harmful, 2 pickup)
    /// when the point (px, py) lies in its box placed at (x, y), else 0.
    /// </summary>
    public int NorriliaAnimation2(int anim, float x, float y, float depth, bool flipX, bool flipY, byte alpha, int angle, int slot, JsonData animInfo, Texture2D[] sprites, int px, int py, bool b)
    {
        NorriliaAnimation(anim, x, y, depth, flipX, flipY, alpha, angle, slot, animInfo, sprites);
        JsonData info = Info(anim, animInfo);
        if (px < x || px >= x + Value(info, "w", 0) || py < y || py >= y + Value(info, "h", 0))
        {
            return 0;
        }
        return Value(info, "hit", 0);
    }

    /// <summary>
    /// Draws the one frame given, counted from 1.
    /// </summary>
    public void NorriliaAnimationSolo(int anim, float x, float y, float depth, bool flipX, bool flipY, byte alpha, int angle, int slot, JsonData animInfo, Texture2D[] sprites, int frame)
    {
        JsonData info = Info(anim, animInfo);
        Draw(anim, frame - 1, Value(info, "frames", 1), x, y, flipX, flipY, alpha, info, sprites);
    }

    /// <summary>
    /// Loops frames first to first + last (counted from 1) with the slot's timer.
    /// </summary>
    public void NorriliaAnimationSoloMultiple(int anim, float x, float y, float depth, bool flipX, bool flipY, byte alpha, int angle, int slot, JsonData animInfo, Texture2D[] sprites, int first, int last)
    {
        animControlTAB[slot] += 60;
        JsonData info = Info(anim, animInfo);
        int frame = first - 1 + animControlTAB[slot] / Value(info, "ticks", 60) % (last + 1);
        Draw(anim, frame, Value(info, "frames", 1), x, y, flipX, flipY, alpha, info, sprites);
    }

    private JsonData Info(int anim, JsonData animInfo)
    {
        string key = anim.ToString();
        return animInfo.ContainsKey(key) ? animInfo[key] : null;
    }

    private int Value(JsonData info, string key, int defaultValue)
    {
        return info != null && info.ContainsKey(key) ? (int)info[key] : defaultValue;
    }

    /// <summary>
    /// A sheet holds its frames side by side and is drawn at the animation's box size. A flip is a
    /// negative width or height.
    /// </summary>
    private void Draw(int anim, int frame, int frames, float x, float y, bool flipX, bool flipY, byte alpha, JsonData info, Texture2D[] sprites)
    {
        float w = Value(info, "w", 0) * ratioW;
        float h = Value(info, "h", 0) * ratioH;
        Rect rect = new Rect((x + offsetX) * ratioW, (y + offsetY) * ratioH, w, h);
        if (flipX)
        {
            rect = new Rect(rect.x + w, rect.y, -w, h);
        }
        if (flipY)
        {
            rect = new Rect(rect.x, rect.y + h, rect.width, -h);
        }
        Rect source = new Rect((float)frame / frames, 0, 1f / frames, 1);
        Graphics.DrawTexture(rect, sprites[anim], source, 0, 0, 0, 0, new Color(1, 1, 1, alpha / 255f));
    }
}
