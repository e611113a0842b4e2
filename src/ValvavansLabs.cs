/*
 * Runs the labs hub screen. OnEnable resets the animation controls, the slide-in index and several
 * xGameVar fields. OnPostRender draws the background, the character and the menu sprites, Update
 * feeds each button to ButtonWithAction, and OnGUI draws the localized captions and the coin and
 * lasagne counts. Sprites and labels shift by VSAnimation.instance.Apparition[_apparition], so
 * they slide in together as _apparition falls from 39.
 */
using UnityEngine;

public class ValvavansLabs : MonoBehaviour 
{
    /// <summary>
    /// Each VSButton pairs a screen rectangle with an integer that is handed on through
    /// ButtonWithAction. The last rectangle encloses the MENU caption drawn in OnGUI.
    /// </summary>
    private VSButton[] buttons = new VSButton[]
    {
        new VSButton(new Rect(20,35, 130,55),5),
        new VSButton(new Rect(20,90, 130,55),6),
        new VSButton(new Rect(20,145,130,54),7),
        new VSButton(new Rect(20,200,130,55),8),
        new VSButton(new Rect(160,205,135,55), 9),
        new VSButton(new Rect(160,265, 135, 55),10),
        new VSButton(new Rect(355, 255, 185, 60),0) //Back
    };
    private int _apparition;



    void OnEnable()
    {
        VSAnimation.instance.resetAllAnimControl();
        // Starting at 39 replays the slide-in each time the screen is enabled.
        _apparition = 39;
        xGameVar.ValvavanPosX = 198;
        xGameVar.ValvavanPosY = 125;
        xGameVar.ValvavanMouvement = 0;
        // firstshow is cleared here so that the first render after enabling counts as frame 1 and
        // starts the labs music.
        xGameVar.firstshow = 0;
    }

    void OnPostRender()
    {
        // firstshow grows by one per rendered frame, so the music is loaded, set to the stored
        // volume and played once per enable rather than every frame.
        xGameVar.firstshow++;
        if(xGameVar.firstshow == 1)
        {
            VSAudio.instance.NorriliaLoadMusic("labs");
            VSAudio.instance.NorriliaVolumeMusic(xGameVar.Music);
            VSAudio.instance.NorriliaPlayMusic(true);
        }

        VSAnimation.instance.NorriliaAnimation (300, -31f, -3f, 0, false, false, 255, 0, 1, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (303, -36, 42, 1, false, false, 255, 0, 2, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (468, 0, 0, 0, false, false, 255, 0, 3, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (302, 401, 265, 3, false, false, 255, 0, 4, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);

        // These two sprites slide horizontally with the offset, while the sprite drawn at 165
        // slides vertically.
        VSAnimation.instance.NorriliaAnimation (30, 429+VSAnimation.instance.Apparition[_apparition], 8, 4, false, false, 255, 0, 5, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (33, 431+VSAnimation.instance.Apparition[_apparition], 50, 5, false, false, 255, 0, 6, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);

        VSAnimation.instance.NorriliaAnimation (50, 198, 125, 6, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (33, 165, 217+VSAnimation.instance.Apparition[_apparition], 10, false, false, 255, 0, 111, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        
        GamePlay.instance.ShowClothing ();
    }
    

    void Update()
    {
        // The clamp runs before the decrement. Once the index bottoms out, each Update leaves it
        // at 8, so drawing reads entries 38 down to 8 of Apparition.
        if (_apparition < 9)
        {
            _apparition = 9;
        }

        foreach (VSButton vb in buttons)
        {
            VSGui.instance.ButtonWithAction(vb);
        }

        _apparition--;
    }

    void OnGUI()
    {
        // Labels are drawn only on the Repaint event. OnGUI also runs for layout and input events,
        // and drawing on those would repeat the work.
        if (Event.current.type.Equals(EventType.Repaint))
        {
            VSGui.instance.VSLabel (210, 20-VSAnimation.instance.Apparition[_apparition], 25, VSLocalization.instance.TXTL ("VALVAVANLABS", "VALVAVANLABS"));

            VSGui.instance.VSLabel (75-VSAnimation.instance.Apparition[_apparition], 51, 20, VSLocalization.instance.TXTL ("VALVAVANLABS", "CLOTHINGHEAD"));
            VSGui.instance.VSLabel (75-VSAnimation.instance.Apparition[_apparition], 105, 20, VSLocalization.instance.TXTL ("VALVAVANLABS", "CLOTHINGBODY"));
            VSGui.instance.VSLabel (75-VSAnimation.instance.Apparition[_apparition], 160, 20, VSLocalization.instance.TXTL ("VALVAVANLABS", "SPECIALFX"));
            VSGui.instance.VSLabel (80-VSAnimation.instance.Apparition[_apparition], 212, 25, VSLocalization.instance.TXTL ("VALVAVANLABS", "THEME"));

            VSGui.instance.VSLabel (235, 220+VSAnimation.instance.Apparition[_apparition], 23, VSLocalization.instance.TXTL ("VALVAVANLABS", "TROPHEE"));
            VSGui.instance.VSLabel (220, 280+VSAnimation.instance.Apparition[_apparition], 20, VSLocalization.instance.TXTL ("VALVAVANLABS", "UPGRADEBONUS"));
            VSGui.instance.VSLabel (450, 275+VSAnimation.instance.Apparition[_apparition], 23, VSLocalization.instance.TXTL ("VALVAVANLABS", "MENU"));

            // The coin and lasagne totals use MiddleRight alignment and slide up together with the
            // title.
            VSGui.instance.VSLabel (410,15-VSAnimation.instance.Apparition[_apparition], 23, ""+xGameVar.TotalCoins, TextAnchor.MiddleRight);
            VSGui.instance.VSLabel (410,50-VSAnimation.instance.Apparition[_apparition], 23, ""+xGameVar.LasagneCount, TextAnchor.MiddleRight);
        }
    }
}
