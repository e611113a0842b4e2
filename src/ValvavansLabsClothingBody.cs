/*
 * Runs a horizontally scrolling shop for body clothing. Each card position i stands for body id
 * _translate[i]. Ownership, selection, name and icon use that id, while the GLABBODYPRICE list is
 * read by position. Update lets HorizontalScrollZone move _menuScrolling; when it reports false, a
 * hovered owned item is selected, an affordable one opens a buy prompt, and anything else shows a
 * not-enough-coins alert. OnPostRender and OnGUI draw cards at 10 + 135 × position plus the scroll
 * and slide-in offsets.
 */
using UnityEngine;

public class ValvavansLabsClothingBody : MonoBehaviour 
{
    private VSButton[] buttons = new VSButton[]
    {
        new VSButton(new Rect(355, 270, 185, 60),1)
    };

    /// <summary>
    /// Maps card position to body id; for example, position 3 shows id 6 and position 12 shows id
    /// 11. GLABBODYARRAY must not have more than these 18 entries, because the draw loop indexes
    /// this array by position.
    /// </summary>
    int[] _translate = new int[] {0,1,2,6,7,8,10,12,13,15,16,17,11,3,4,5,9,14};

    private VSButton[] scrollbuttons;
    private int _apparition;

    private float _menuScrolling = 0;

    private float _lastMousePosX;
    private float _xDistance;

    private int _scrollState = 0;

    /// <summary>
    /// Per-position state: 1 is a normal card, and 2 is drawn at alpha 127 (255 / 2), captioned as
    /// coming soon and not selectable. Values must be 1 or 2, since the draw code divides 255 by
    /// them and any other value gets no card frame. Every entry here is 1.
    /// </summary>
    private int[] _grisage = new int[] {1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1};

    /// <summary>
    /// The area handed to HorizontalScrollZone; it starts 45 px left of the screen edge.
    /// </summary>
    Rect mouseScrollZone = new Rect(-45, 70, 600, 200);

    void OnEnable()
    {
        VSAnimation.instance.resetAllAnimControl();
        _apparition = 39;
        _menuScrolling = 0;
        _xDistance = 0;
        // Creates one hit box per localized body name, 125 px wide on a 135 px pitch, which leaves
        // a 10 px gap between neighbours.
        scrollbuttons = new VSButton[VSLocalization.instance.ATXTLCNT("GLABBODYARRAY")];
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

        int body;
        // j starts at -1 and is raised at the top of each pass, so it equals i throughout.
        int j = -1;
        for (int i = 0; i < VSLocalization.instance.ATXTLCNT("GLABBODYARRAY"); i++)
        {
            body = _translate[i];
            j++;
            if (_grisage[i] == 1)
            {
                // An unowned item gets frame 307 and a price tag; an owned one gets frame 390.
                if (xGameVar.cBody[body] == 0)
                {
                    VSAnimation.instance.NorriliaAnimation (307, 10+(135*j)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 6, false, false, System.Convert.ToByte(255/_grisage[i]), 0, 50+body, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
                    VSAnimation.instance.NorriliaAnimation (62, 14+(135*j)+_menuScrolling+80+VSAnimation.instance.Apparition[_apparition], 236, 6, false, false, System.Convert.ToByte(255/_grisage[i]), 0, 150+body, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
                }
                else
                {
                    VSAnimation.instance.NorriliaAnimation (390, 10+(135*j)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 6, false, false, System.Convert.ToByte(255/_grisage[i]), 0, 50+body, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
                }
            }
            else if (_grisage[i] == 2)
            {
                VSAnimation.instance.NorriliaAnimation (390, 10+(135*j)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 6, false, false, System.Convert.ToByte(255/_grisage[i]), 0, 50+body, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }


            // The selected item gets overlay 391 on its card and, after its icon, marker 311
            // placed 86 px to the right at y 63.
            if (xGameVar.GameLabsCurrentBody == body)
            {
                VSAnimation.instance.NorriliaAnimation (391, 10+(135*j)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 6, false, false, System.Convert.ToByte(255/_grisage[i]), 0, 50+body, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }

            int iconAnim = 312;

            // Items 0–14 take their icon from animation 312 with index 1–15, and items 15–17 from
            // 313 with index 1–3. For example, id 16 gives iconFrame 17, which becomes index 2 of
            // 313.
            int iconFrame = body+1;
            if (iconFrame > 15)
            {
                iconFrame -= 15;
                iconAnim = 313;
            }

            VSAnimation.instance.NorriliaAnimationSolo (iconAnim, 10+(135*j)+_menuScrolling+VSAnimation.instance.Apparition[_apparition], 84, 7, false, false, System.Convert.ToByte(255/_grisage[i]), 0, 100+body, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites, iconFrame);
           
            if (xGameVar.GameLabsCurrentBody == body)
            {
                VSAnimation.instance.NorriliaAnimation (311, 10+(135*j)+_menuScrolling+86+VSAnimation.instance.Apparition[_apparition], 63, 0, false, false, System.Convert.ToByte(255/_grisage[i]), 0, 250+body, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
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

        int currentBody = 0;

        // The scroll range grows by 135 for each entry beyond four: with 18 entries it is 14 × 135
        // + 10 = 1900. A true result skips all selection for this frame.
        if (!VSGui.instance.HorizontalScrollZone (mouseScrollZone, ref _menuScrolling, (VSLocalization.instance.ATXTLCNT ("GLABBODYARRAY")-4)*135 + 10))
        {
            for (int i = 0; i < scrollbuttons.Length; i++)
            {
                if (VSGui.instance.HoverButton(scrollbuttons[i]))
                {
                    // Coming-soon cards ignore the hover and are not recorded in currentBody.
                    if (_grisage[i] == 2)
                    {
                        continue;
                    }

                    currentBody = i;
                    if(xGameVar.cBody[_translate[i]] == 1)
                    {
                        xGameVar.GameLabsCurrentBody = _translate[i];
                    }
                    else if(xGameVar.TotalCoins >= System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABBODYPRICE", i)))
                    {
                        // Affordability is checked against the price at this position; for
                        // example, position 3 reads price entry 3 while the prompt names id 6. The
                        // delegate captures the local currentBody, so it reads whatever that
                        // variable holds when the alert calls it.
                        VSGui.instance.AlertView(2, VSLocalization.instance.ATXTL ("GLABBODYARRAY", _translate[currentBody]), VSLocalization.instance.TXTL ("ALERTMESSAGE", "BUYQUESTION"),
                                                 delegate(int btn) 
                                                 {
                            // Button 0 (OK is the first label passed) buys the item: it marks the
                            // id owned, deducts the position's price and selects the id.
                            if (btn == 0)
                            {
                                xGameVar.cBody[_translate[currentBody]] = 1;
                                xGameVar.TotalCoins -= System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABBODYPRICE",currentBody));
                                xGameVar.GameLabsCurrentBody = _translate[currentBody];
                            }
                                                     
                        }, VSLocalization.instance.TXTL ("ALERTMESSAGE", "OK"), VSLocalization.instance.TXTL ("ALERTMESSAGE", "CANCEL"));
                    }
                    else
                    {
                        VSGui.instance.AlertView(1, VSLocalization.instance.TXTL ("ALERTMESSAGE", "NOTENOUGHCOINS"), "",
                                                 delegate(int btn) {}, VSLocalization.instance.TXTL ("ALERTMESSAGE", "OK"), "");
                    }
                }
            }
        }

        // Hit boxes move to originX plus the scroll after the hover test, so they line up with the
        // cards drawn this frame, while the test above used the previous positions.
        for (int i = 0; i < scrollbuttons.Length; i++)
        {
            scrollbuttons[i].buttonRect.x = scrollbuttons[i].originX + _menuScrolling;
        }

        _apparition--;
    }


    void OnGUI()
    {
        if (Event.current.type.Equals(EventType.Repaint))
        {
            VSGui.instance.VSLabel (445+VSAnimation.instance.Apparition[_apparition], 285, 25, VSLocalization.instance.TXTL ("VALVAVANLABS", "BACK"));
            VSGui.instance.VSLabel (227, 25-VSAnimation.instance.Apparition[_apparition], 20, VSLocalization.instance.TXTL ("VALVAVANLABSTITLE", "CLOTHINGBODY"));
            VSGui.instance.VSLabel (420, 10-VSAnimation.instance.Apparition[_apparition], 25, ""+xGameVar.TotalCoins, TextAnchor.MiddleRight);

            int body;
            for (int i = 0; i < scrollbuttons.Length; i++)
            {
                body = _translate[i];

                // A position in state 2 shows the shared comingSoon text instead of the item name.
                if (_grisage[i]!=2)
                {
                    VSGui.instance.VSLabel (65+_menuScrolling+(135*i)+VSAnimation.instance.Apparition[_apparition], 205, 14, VSLocalization.instance.ATXTL ("GLABBODYARRAY", body));
                }
                else
                {
                    VSGui.instance.VSLabel (65+_menuScrolling+(135*i)+VSAnimation.instance.Apparition[_apparition], 205, 14, VSLocalization.instance.comingSoon);
                }
               // A yellow price appears only on unowned cards that are not coming soon.
               if (xGameVar.cBody[body] == 0 && _grisage[i] != 2)
                   VSGui.instance.VSLabel (84+_menuScrolling+(135*i)+VSAnimation.instance.Apparition[_apparition], 240, 20, VSLocalization.instance.ATXTL ("GLABBODYPRICE", i), TextAnchor.MiddleRight, Color.yellow);
            }
            

            
        }
    }
}
