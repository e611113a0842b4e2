/*
 * Runs a horizontally scrolling shop for special effects, indexed directly by card position with
 * no translation table. OnEnable builds one hit box per GLABFXARRAY entry. Update scrolls through
 * HorizontalScrollZone and, when it reports false, selects a hovered owned effect, offers a
 * hovered affordable one for purchase, or shows a not-enough-coins alert. OnPostRender draws the
 * card frames and each effect's own animation, and OnGUI draws names and prices;
 * xGameVar.cSpecialFx records ownership and GameLabsCurrentFx records the selection.
 */
using UnityEngine;

public class ValvavansLabsClothingFx : MonoBehaviour 
{
    /// <summary>
    /// The single fixed button sits in the lower-right corner, where OnGUI draws the BACK caption.
    /// </summary>
    private VSButton[] buttons = new VSButton[]
    {
        new VSButton(new Rect(355, 270, 185, 60),1)
    };

    private VSButton[] scrollbuttons;
    private int _apparition;

    /// <summary>
    /// The horizontal scroll offset, written by HorizontalScrollZone through ref and added to every
    /// card and hit-box x.
    /// </summary>
    private float _menuScrolling = 0;

    private float _lastMousePosX;
    private float _xDistance;

    Rect mouseScrollZone = new Rect(-45, 70, 600, 200);

    void OnEnable()
    {
        VSAnimation.instance.resetAllAnimControl();
        _apparition = 39;
        _menuScrolling = 0;
        _xDistance = 0;
        // cSpecialFx, GLABFXPRICE and GLABFXANIM are read at the same positions, so each needs at
        // least as many entries as GLABFXARRAY.
        scrollbuttons = new VSButton[VSLocalization.instance.ATXTLCNT("GLABFXARRAY")];
        for (int i = 0; i < scrollbuttons.Length; i++)
        {
            scrollbuttons[i] = new VSButton(new Rect(10+(135*i),80,125,190), 1);
        }
    }


    void OnPostRender()
    {
        VSAnimation.instance.NorriliaAnimation (304, -31f, -3f, 0, false, false, 255, 0, 1, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (462, 0, 0, 1, false, false, 255, 0, 2, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (30, 429, 8, 2, false, false, 255, 0, 3, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (302, 401, 277, 3, false, false, 255, 0, 5, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);


        // j starts at -1 and is raised first, so it equals i on each pass.
        int j = -1;
        for (int i = 0; i < VSLocalization.instance.ATXTLCNT("GLABFXARRAY"); i++)
        {
            j++;
            // Unowned effects get frame 307 plus a price tag and owned ones get frame 390. The
            // selected effect then gets overlay 391 and, after its animation, marker 311.
            if (xGameVar.cSpecialFx[i] == 0)
            {
                VSAnimation.instance.NorriliaAnimation (307, 10+(135*j)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 6, false, false, 255, 0, 50+i, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
                VSAnimation.instance.NorriliaAnimation (62, 14+(135*j)+_menuScrolling+80+VSAnimation.instance.Apparition[_apparition], 236, 6, false, false, 255, 0, 150+i, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            else
            {
                VSAnimation.instance.NorriliaAnimation (390, 10+(135*j)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 6, false, false, 255, 0, 50+i, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }

            if (xGameVar.GameLabsCurrentFx == i)
            {
                VSAnimation.instance.NorriliaAnimation (391, 10+(135*j)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 6, false, false, 255, 0, 50+i, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }

            // The effect's animation number is read from GLABFXANIM at this position and parsed
            // with Convert.ToInt32, so every entry must be numeric text.
            VSAnimation.instance.NorriliaAnimation (System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABFXANIM",i)), 10+(135*i)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 0, false, false, 255, 0, 100+i, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);

            if (xGameVar.GameLabsCurrentFx == i)
            {
                VSAnimation.instance.NorriliaAnimation (311, 10+(135*j)+_menuScrolling+86+VSAnimation.instance.Apparition[_apparition], 63, 0, false, false, 255, 0, 250+i, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
        }
    }


    void Update()
    {
        if (_apparition < 9)
        {
            _apparition = 9;
        }

        foreach (VSButton vb in buttons)
        {
            VSGui.instance.ButtonWithAction(vb);
        }

        int currentFX = 0;

        // With 10 entries the scroll range is 6 × 135 + 10 = 820. A true result from the scroll
        // zone skips selection for the frame.
        if (!VSGui.instance.HorizontalScrollZone (mouseScrollZone, ref _menuScrolling, (VSLocalization.instance.ATXTLCNT ("GLABFXARRAY")-4)*135 + 10))
        {
            for (int i = 0; i < scrollbuttons.Length; i++)
            {
                if (VSGui.instance.HoverButton(scrollbuttons[i]))
                {
                    currentFX = i;
                    if (xGameVar.cSpecialFx[i] == 1)
                    {
                        xGameVar.GameLabsCurrentFx = i;
                    }
                    else if(xGameVar.TotalCoins >= System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABFXPRICE", i)))
                    {
                        // The delegate captures currentFX rather than i, so it reads that variable
                        // when the alert calls back. On button 0 it marks the effect owned,
                        // deducts its price and selects it.
                        VSGui.instance.AlertView(2, VSLocalization.instance.ATXTL ("GLABFXARRAY", currentFX), VSLocalization.instance.TXTL ("ALERTMESSAGE", "BUYQUESTION"),
                                                 delegate(int btn) 
                                                 {
                            if (btn == 0)
                            {
                                xGameVar.cSpecialFx[currentFX] = 1;
                                xGameVar.TotalCoins -= System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABFXPRICE",currentFX));
                                xGameVar.GameLabsCurrentFx = currentFX;
                            }
                            
                        }, VSLocalization.instance.TXTL ("ALERTMESSAGE", "OK"), VSLocalization.instance.TXTL ("ALERTMESSAGE", "CANCEL"));
                    }
                    else
                    {
                        // An item that is neither owned nor affordable shows a one-button alert
                        // whose callback does nothing.
                        VSGui.instance.AlertView(1, VSLocalization.instance.TXTL ("ALERTMESSAGE", "NOTENOUGHCOINS"), "",
                                                 delegate(int btn) {}, VSLocalization.instance.TXTL ("ALERTMESSAGE", "OK"), "");
                    }
                }
            }
        }

        // Hit boxes follow the scroll after the hover test, which lines them up with this frame's
        // drawn cards.
        for (int i = 0; i < scrollbuttons.Length; i++)
        {
            scrollbuttons[i].buttonRect.x = scrollbuttons[i].originX + _menuScrolling;
        }

        _apparition--;
    }


    void OnGUI()
    {
        // Drawing only on Repaint keeps the layout and input passes of OnGUI from drawing the
        // labels again.
        if (Event.current.type.Equals(EventType.Repaint))
        {
            VSGui.instance.VSLabel (445+VSAnimation.instance.Apparition[_apparition], 285, 25, VSLocalization.instance.TXTL ("VALVAVANLABS", "BACK"));
            VSGui.instance.VSLabel (227, 25-VSAnimation.instance.Apparition[_apparition], 20, VSLocalization.instance.TXTL ("VALVAVANLABSTITLE", "SPECIALFX"));
            VSGui.instance.VSLabel (420, 10-VSAnimation.instance.Apparition[_apparition], 25, ""+xGameVar.TotalCoins, TextAnchor.MiddleRight);

            for (int i = 0; i < scrollbuttons.Length; i++)
            {
                VSGui.instance.VSLabel (65+_menuScrolling+(135*i)+VSAnimation.instance.Apparition[_apparition], 205, 14, VSLocalization.instance.ATXTL ("GLABFXARRAY", i));
                // Prices show only for effects not yet owned, right-aligned in yellow under the
                // card.
                if(xGameVar.cSpecialFx[i] == 0)
                    VSGui.instance.VSLabel (84+_menuScrolling+(135*i)+VSAnimation.instance.Apparition[_apparition], 240, 20, VSLocalization.instance.ATXTL ("GLABFXPRICE", i), TextAnchor.MiddleRight, Color.yellow);
            }
        }
    }
}
