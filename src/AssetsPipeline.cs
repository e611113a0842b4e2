/*
 * Loads, once at Awake, the animation table from the animInfo text asset and one sheet per
 * animation id into sprites, which screens then pass to VSAnimation to draw.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Loads what VSAnimation draws with: animInfo.json and one sprite sheet per animation id.
/// </summary>
public class AssetsPipeline : MonoBehaviour
{
    static AssetsPipeline _instance;
    public static AssetsPipeline instance
    {
        get
        {
            return _instance;
        }
    }

    public JsonData animInfo;
    public Texture2D[] sprites = new Texture2D[520];

    void Awake()
    {
        // A later copy removes only its own component, before loading anything.
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        _instance = this;

        TextAsset textAsset = (TextAsset)Resources.Load("animInfo", typeof(TextAsset));
        animInfo = JsonMapper.ToObject(textAsset.ToString());
        Resources.UnloadAsset(textAsset);

        for (int i = 0; i < sprites.Length; i++)
        {
            // Slot i holds the sheet for animation id i.
            sprites[i] = (Texture2D)Resources.Load("Sprites/" + i, typeof(Texture2D));
        }
    }
}
