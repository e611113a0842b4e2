/*
 * Runs the player character each frame: it reads touch input, moves the character through numbered
 * movement states, draws it with its trail, clothing and bonus effects, and scrolls the scenery
 * layers. ShowValvavan turns touch into state changes and vertical motion. ShowValvavanAnimation
 * draws the sprite for the current state and runs the timed bonus modes. ShowValvavanTouch handles
 * states 5 and 6, which begin when GameAnimation is 2. Most state is shared through xGameVar and
 * through VSAnimation.instance.animControlTAB, whose slots act as frame timers: 100 for the
 * movement state, 98 and 431 for bonuses, 400 to 424 for trail particles, and 470 and 471 for
 * clothing. Y grows downward and is bounded by LimiteUp and LimiteDown, while EarthQuake supplies
 * the shake offsets eqx and eqy that many draw calls add to their positions.
 */
using UnityEngine;

public partial class GamePlay : MonoBehaviour {

    /// <summary>
    /// Advances the shake counter one step per call and copies that step's offsets into eqx and
    /// eqy, which the draw calls add to their positions. ShowValvavanAnimation restarts the shake
    /// by setting Tremblement back to 0.
    /// </summary>
    void EarthQuake()
    {
        Tremblement++;
        eqx = TremblementX[Tremblement];
        eqy = TremblementY[Tremblement];
        // The clamp comes after the read. Once the counter has reached 60, every later call raises
        // it to 61, reads index 61 and drops back to 60, so both offset tables need at least 62
        // entries.
        if (Tremblement > 60)
        {
            Tremblement = 60;
        }
    }

    /// <summary>
    /// Runs the character's movement state machine. Y grows downward, so rising subtracts from
    /// ValvavanPosY and LimiteDown is the ground. States: 0 running, 1 take-off, 2 rising while
    /// held, 3 falling, 4 landing. The path is 0 -&gt; 1 on a touch at ground level, 1 -&gt; 2 once
    /// timer 100 reaches 240, 2 -&gt; 3 on release, 3 -&gt; 4 at the ground, and 4 -&gt; 0 after
    /// 300.
    /// </summary>
    void ShowValvavan()
    {
        // Position is sampled before input is handled, so the character height passed to the draw
        // call below is the value from the end of the previous frame.
        float gx = xGameVar.ValvavanPosX;
        float gy = xGameVar.ValvavanPosY;

        // The trail is updated first, using the ValvavanLightMaximumNew flag from the previous
        // frame, because that flag is only recomputed further down.
        ValvavanLight();

        // Drawn at LimiteDown rather than at the character's Y, with the character's height passed
        // as a byte. ValvavanPosY must therefore stay within 0..255 here, or the conversion
        // throws.
        VSAnimation.instance.NorriliaAnimation(48, gx, xGameVar.LimiteDown, 18, false, false, System.Convert.ToByte(gy), 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);

        // Input and motion run only when Debug is 0. With any other value the character keeps its
        // state and position here.
        if (xGameVar.Debug == 0)
        {
            // 0 means no touch and 1 means a finger is down. The bonus-2 ceiling below sets 2,
            // which every later check treats as not touching.
            int isTouching = 0;
            // touch detection
            if (Input.touchCount > 0)
            {
                isTouching = 1;
            }

            // In bonus 2 the character may not stay above Y 20. It is put back at 21 and sent
            // straight into falling, with timer 100 and the table index reset, and this overrides
            // any touch on that frame.
            if (xGameVar.ValvavanBonusActive == 2 && xGameVar.ValvavanPosY < 20)
            {
                xGameVar.ValvavanPosY = 21;
                isTouching = 2;
                xGameVar.ValvavanMouvement = 3;
                VSAnimation.instance.animControlTAB[100] = 0;
                xGameVar.JumpStart = 0;
            }

            // firsttouch counts consecutive touched frames. Clearing it on any other frame makes
            // the sounds below play once per press instead of once per frame.
            if (isTouching != 1)
            {
                firsttouch = 0;
            }

            if (isTouching == 1)
            {
                // A press acts only from running (0) or falling (3). In take-off, rising or
                // landing it does nothing but let the rise below continue.
                if (xGameVar.ValvavanMouvement == 0 || xGameVar.ValvavanMouvement == 3)
                {
                    firsttouch++;
                    // Both sounds start on the first touched frame of a press, one at a quarter
                    // and one at half of the Son volume.
                    if (firsttouch == 1)
                    {
                        VSAudio.instance.NorriliaPlaySound(15, 160, 240, xGameVar.Son / 4);
                        VSAudio.instance.NorriliaPlaySound(34, 160, 240, xGameVar.Son / 2);
                    }

                    // A press at ground level starts a take-off. The Y test below cannot also pass
                    // on that frame, so only one of the two transitions happens.
                    if (xGameVar.ValvavanPosY >= xGameVar.LimiteDown)
                    {
                        xGameVar.ValvavanMouvement = 1;
                        VSAnimation.instance.animControlTAB[100] = 0;
                        xGameVar.JumpStart = 0;
                    }

                    // A press while airborne restarts the rise at once, except in bonus 2, where a
                    // falling character keeps falling.
                    if (xGameVar.ValvavanBonusActive != 2)
                    {
                        if (xGameVar.ValvavanPosY < xGameVar.LimiteDown)
                        {
                            xGameVar.ValvavanMouvement = 2;
                            VSAnimation.instance.animControlTAB[100] = 0;
                            xGameVar.JumpStart = 0;
                        }
                    }
                }

                // The index is incremented before it is read and capped at 56. After a reset, the
                // first rising frame reads index 1, and from the 56th frame of a hold onward index
                // 56 is read every frame.
                if (xGameVar.ValvavanMouvement == 2)
                {
                    xGameVar.JumpStart++;
                    if (xGameVar.JumpStart > 56)
                    {
                        xGameVar.JumpStart = 56;
                    }

                    // The table value is truncated to int before it is subtracted. In bonus 2,
                    // Jump2 is scaled first: 3.4 × 1.5 = 5.1 becomes 5.
                    int jumpinc = (int)Jump[xGameVar.JumpStart];
                    if (xGameVar.ValvavanBonusActive == 2)
                    {
                        jumpinc = (int)(Jump2[xGameVar.JumpStart] * 1.5f);
                    }

                    // In bonus 3, BONUS2_CURRENT picks the table: 0 uses Jump3, and 1 or 2 use
                    // Jump4. Level 2 also calls attractionCoins(150), and any other level keeps
                    // the Jump value set above.
                    if (xGameVar.ValvavanBonusActive == 3)
                    {
                        if (xGameVar.BONUS2_CURRENT == 0)
                        {
                            jumpinc = (int)Jump3[xGameVar.JumpStart];
                        }
                        if (xGameVar.BONUS2_CURRENT == 1)
                        {
                            jumpinc = (int)Jump4[xGameVar.JumpStart];
                        }
                        if (xGameVar.BONUS2_CURRENT == 2)
                        {
                            jumpinc = (int)Jump4[xGameVar.JumpStart];
                        }
                        if (xGameVar.BONUS2_CURRENT == 2)
                        {
                            attractionCoins(150);
                        }
                        // While timer 431, the bonus 3 animation drawn in ShowValvavanAnimation,
                        // is below 1500, the character does not move vertically.
                        if (VSAnimation.instance.animControlTAB[431] < 1500)
                        {
                            jumpinc = 0;
                        }
                    }

                    // Subtracting moves the character up the screen. The upper bound is not
                    // checked here; DecoreMoteur clamps Y to LimiteUp.
                    xGameVar.ValvavanPosY -= jumpinc;
                }
            }
            else
            {
                // touch released
                if (xGameVar.ValvavanMouvement == 2)
                {
                    // Releasing during the rise starts the fall and resets the table index, so the
                    // fall also reads its table from index 1.
                    xGameVar.ValvavanMouvement = 3;
                    VSAnimation.instance.animControlTAB[100] = 0;
                    xGameVar.JumpStart = 0;
                }
            }

            // Timer 100 is reset on entering take-off, so the rise begins 240 timer units after
            // the press. Because this runs after the rise step, the rising motion itself starts on
            // the following frame.
            if (xGameVar.ValvavanMouvement == 1 && VSAnimation.instance.animControlTAB[100] >= 240)
            {
                xGameVar.ValvavanMouvement = 2;
            }

            // This flag selects the trail animation in ValvavanLight: 0 while rising, 1 in every
            // other state.
            if (xGameVar.ValvavanMouvement == 2)
            {
                xGameVar.ValvavanLightMaximumNew = 0;
            }
            else
            {
                xGameVar.ValvavanLightMaximumNew = 1;
            }

            // The fall steps its index the same way as the rise, reading from index 1 and holding
            // at 56.
            if (xGameVar.ValvavanMouvement == 3)
            {
                xGameVar.JumpStart++;
                if (xGameVar.JumpStart > 56)
                {
                    xGameVar.JumpStart = 56;
                }

                // Unlike the rise, this value stays a float. Bonus 2 falls 1.2 times as far per
                // frame, and bonus 3 uses Jump3 instead, held at 0 while timer 431 is below 1500.
                float downinc = Down[xGameVar.JumpStart];
                if (xGameVar.ValvavanBonusActive == 2)
                {
                    downinc = Down[xGameVar.JumpStart] * 1.2f;
                }

                if (xGameVar.ValvavanBonusActive == 3)
                {
                    downinc = Jump3[xGameVar.JumpStart];
                    if (VSAnimation.instance.animControlTAB[431] < 1500)
                    {
                        downinc = 0;
                    }
                }

                xGameVar.ValvavanPosY += downinc;
                // Overshooting the ground snaps Y to LimiteDown and starts landing. Landing
                // exactly on LimiteDown does not trigger this, because the test is strictly
                // greater, so the fall continues for one more frame.
                if (xGameVar.ValvavanPosY > xGameVar.LimiteDown)
                {
                    xGameVar.ValvavanPosY = xGameVar.LimiteDown;
                    xGameVar.ValvavanMouvement = 4;
                    VSAnimation.instance.animControlTAB[100] = 0;
                }
            }

            // Landing ends once timer 100 reaches 300. The timer is then reset so the running
            // animation starts from its beginning.
            if (xGameVar.ValvavanMouvement == 4 && VSAnimation.instance.animControlTAB[100] >= 300)
            {
                xGameVar.ValvavanMouvement = 0;
                VSAnimation.instance.animControlTAB[100] = 0;
            }
        }
    }

    /// <summary>
    /// Draws the character for its movement state and runs the bonus selected by
    /// ValvavanBonusActive. Bonus 1 is a timed sequence on timer 98 with freeze, shake and a return
    /// to take-off. Bonus 2 and bonus 4 draw an effect and may attract coins. Bonus 3 replaces the
    /// regular sprite with its own animation on timer 431.
    /// </summary>
    void ShowValvavanAnimation()
    {
        float gx = xGameVar.ValvavanPosX;
        float gy = xGameVar.ValvavanPosY;
        // In bonus 2, 401 shifts the sprite IDs for states 0 to 4 from 50–54 to 451–455. States 5
        // and 6 use fixed IDs and ignore the offset.
        int offset = 0;

        if (xGameVar.ValvavanBonusActive == 2)
        {
            offset = 401;
        }

        // sjx counts whole 1200-unit steps in timer 100. While running, a step sound plays
        // whenever it changes, for example as the timer passes 1200 and 2400, and again when a
        // reset drops it back to 0.
        int sjx = VSAnimation.instance.animControlTAB[100] / 1200;

        if (xGameVar.ValvavanMouvement == 0)
        {
            if (sjx != step)
            {
                step = sjx;
                // Theme 0 plays a sound starting at ID 29 and theme 1 one starting at ID 26,
                // offset by VSRAND2(0, 2). No other theme value plays a step sound.
                if (xGameVar.GameLabsCurrentTheme == 0)
                {
                    VSAudio.instance.NorriliaPlaySound(29 + VSRAND2(0, 2), 160, 240, xGameVar.Son / 4);
                }
                else if (xGameVar.GameLabsCurrentTheme == 1)
                {
                    VSAudio.instance.NorriliaPlaySound(26 + VSRAND2(0, 2), 160, 240, xGameVar.Son / 4);
                }
                else if (xGameVar.GameLabsCurrentTheme == 1)
                {
                    VSAudio.instance.NorriliaPlaySound(26 + VSRAND2(0, 2), 160, 240, xGameVar.Son / 4);
                }
                else if (xGameVar.GameLabsCurrentTheme == 0)
                {
                    VSAudio.instance.NorriliaPlaySound(29 + VSRAND2(0, 2), 160, 240, xGameVar.Son / 4);
                }
            }
        }

        // The regular sprites are drawn in every mode except bonus 3, which draws its own
        // animation below. Clothing layers are added only with no bonus or in bonus 4.
        if (xGameVar.ValvavanBonusActive == 0 || xGameVar.ValvavanBonusActive == 1 || xGameVar.ValvavanBonusActive == 2 || xGameVar.ValvavanBonusActive == 4)
        {
            if (xGameVar.ValvavanMouvement == 0)
            {
                VSAnimation.instance.NorriliaAnimation(50 + offset, gx + eqx, gy + eqy, 15, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            else if (xGameVar.ValvavanMouvement == 1)
            {
                VSAnimation.instance.NorriliaAnimation(51 + offset, gx + eqx, gy + eqy, 15, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            else if (xGameVar.ValvavanMouvement == 2)
            {
                VSAnimation.instance.NorriliaAnimation(52 + offset, gx + eqx, gy + eqy, 15, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            else if (xGameVar.ValvavanMouvement == 3)
            {
                VSAnimation.instance.NorriliaAnimation(53 + offset, gx + eqx, gy + eqy, 15, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            else if (xGameVar.ValvavanMouvement == 4)
            {
                VSAnimation.instance.NorriliaAnimation(54 + offset, gx + eqx, gy + eqy, 15, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            else if (xGameVar.ValvavanMouvement == 5)
            {
                // States 5 and 6 are set by ShowValvavanTouch and use fixed sprites with no bonus
                // offset.
                VSAnimation.instance.NorriliaAnimation(63, gx + eqx, gy + eqy, 15, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            else if (xGameVar.ValvavanMouvement == 6)
            {
                VSAnimation.instance.NorriliaAnimation(64, gx + eqx, gy + eqy, 15, false, false, 255, 0, 100, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }

            if (xGameVar.ValvavanBonusActive == 0 || xGameVar.ValvavanBonusActive == 4)
            {
                ShowClothing();
            }
        }

        // The ground meters advance only while running with no bonus, by BSpeed / 20 per frame.
        // For example, BSpeed 6 adds 0.3 to each meter.
        if (xGameVar.ValvavanBonusActive == 0 && xGameVar.ValvavanMouvement == 0)
        {
            xGameVar.startMeterGround[0] += xGameVar.BSpeed / 20f;
            xGameVar.startMeterGround[1] += xGameVar.BSpeed / 20f;
            xGameVar.startMeterGround[2] += xGameVar.BSpeed / 20f;
        }

        // Bonus 4 draws its effect on timer 97 and calls attractionCoins with 100, 140 or 180,
        // depending on its level.
        if (xGameVar.ValvavanBonusActive == 4)
        {
            VSAnimation.instance.NorriliaAnimation(456, gx, gy, 15.1f, false, false, 255, 0, 97, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            if (xGameVar.BONUS4_CURRENT == 0) attractionCoins(100);
            if (xGameVar.BONUS4_CURRENT == 1) attractionCoins(140);
            if (xGameVar.BONUS4_CURRENT == 2) attractionCoins(180);
        }

        // Bonus 3 freezes the world for the first 900 units of timer 431. ShowValvavan holds the
        // character still until the same timer reaches 1500.
        if (xGameVar.ValvavanBonusActive == 3)
        {
            if (VSAnimation.instance.animControlTAB[431] < 900)
            {
                xGameVar.Freeze = 1;
            }
            else
            {
                xGameVar.Freeze = 0;
            }

            VSAnimation.instance.NorriliaAnimation(42, gx, gy, 15.1f, false, false, 255, 0, 431, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            VSAnimation.instance.NorriliaAnimation(138, 56, 216, 15.1f, false, false, 255, 0, 432, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        }

        // Bonus 2 draws its effect at a fixed screen position. Only levels 1 and 2 call
        // attractionCoins; level 0 just draws.
        if (xGameVar.ValvavanBonusActive == 2)
        {
            VSAnimation.instance.NorriliaAnimation(61, 50, 235, 15.1f, false, false, 255, 0, 97, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            if (xGameVar.BONUS3_CURRENT == 1) attractionCoins(100);
            if (xGameVar.BONUS3_CURRENT == 2) attractionCoins(140);
        }

        // The effect sprite is chosen by level and drawn at gbx and gby plus the shake. Those
        // coordinates are copied from the character only during the freeze or while state 7 is
        // sinking, so at other times the effect stays where it was left.
        if (xGameVar.ValvavanBonusActive == 1)
        {
            if (xGameVar.BONUS1_CURRENT == 0)
            {
                VSAnimation.instance.NorriliaAnimation(60, gbx + eqx, gby + eqy, 15.1f, false, false, 255, 0, 98, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            if (xGameVar.BONUS1_CURRENT == 1)
            {
                VSAnimation.instance.NorriliaAnimation(163, gbx + eqx, gby + eqy, 15.1f, false, false, 255, 0, 98, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }
            if (xGameVar.BONUS1_CURRENT == 2)
            {
                VSAnimation.instance.NorriliaAnimation(164, gbx + eqx, gby + eqy, 15.1f, false, false, 255, 0, 98, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
            }

            VSAnimation.instance.NorriliaAnimation(61, 50, 235, 15.2f, false, false, 255, 0, 97, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);

            // Each time timer 98 crosses another multiple of 1200, Tremblement is reset so
            // EarthQuake replays the shake from the start of its tables.
            int sjx2 = VSAnimation.instance.animControlTAB[98] / 1200;
            if (sjx2 != stepquake)
            {
                stepquake = sjx2;
                Tremblement = 0;
            }

            // The character cannot go below the ground while bonus 1 is active.
            if (xGameVar.ValvavanPosY >= xGameVar.LimiteDown)
            {
                xGameVar.ValvavanPosY = xGameVar.LimiteDown;
            }

            // The world stays frozen for the first 1500 units of timer 98.
            if (VSAnimation.instance.animControlTAB[98] < 1500)
            {
                xGameVar.Freeze = 1;
                gbx = gx;
                gby = gy;
            }
            else
            {
                xGameVar.Freeze = 0;
            }

            // k is the bonus length for each level, multiplied by 60 to compare with timer 98.
            // Level 1, for example, gives 241 × 60 = 14460.
            int k = 0;
            // In state 7, the character moves down 6 per frame between timer 1500 and k·60; the
            // clamp above pulls it back to the ground on the next frame. Past k·60 it is placed 80
            // higher and sent into take-off, GameAnimation returns to 1, and DestroyAll and
            // PlayMusic run.
            if (xGameVar.ValvavanMouvement == 7)
            {
                if (xGameVar.BONUS1_CURRENT == 0) k = 145;
                if (xGameVar.BONUS1_CURRENT == 1) k = 241;
                if (xGameVar.BONUS1_CURRENT == 2) k = 349;

                if (VSAnimation.instance.animControlTAB[98] > 1500 && VSAnimation.instance.animControlTAB[98] < k * 60)
                {
                    xGameVar.ValvavanPosY += 6;
                    gbx = gx;
                    gby = gy;
                }

                if (VSAnimation.instance.animControlTAB[98] > k * 60)
                {
                    xGameVar.ValvavanMouvement = 1;
                    xGameVar.ValvavanPosY -= 80;
                    xGameVar.GameAnimation = 1;
                    DestroyAll();
                    PlayMusic();
                }
            }

            // k is set again here because it is still 0 unless the state was 7. The bonus ends 40
            // × 60 = 2400 units after k·60, which clears both the bonus and the freeze; level 0,
            // for example, ends once timer 98 passes 11100.
            if (xGameVar.BONUS1_CURRENT == 0) k = 145;
            if (xGameVar.BONUS1_CURRENT == 1) k = 241;
            if (xGameVar.BONUS1_CURRENT == 2) k = 349;

            if (VSAnimation.instance.animControlTAB[98] > (k + 40) * 60)
            {
                xGameVar.ValvavanBonusActive = 0;
                xGameVar.Freeze = 0;
            }
        }
    }

    /// <summary>
    /// Handles states 5 and 6. When GameAnimation is 2, this picks state 6 if the character is on
    /// the ground or state 5 if it is in the air, and plays a sound. State 5 falls on the Down
    /// table until it reaches the ground and then becomes 6. State 6 slows the map after 900 units
    /// of timer 100 and sets GameAnimation to 4 after 6000.
    /// </summary>
    void ShowValvavanTouch()
    {
        ValvavanLight();

        // Moving GameAnimation to 3 makes this block run on a single frame.
        if (xGameVar.GameAnimation == 2)
        {
            xGameVar.GameAnimation = 3;
            // The two Y tests together cover every value, and the first does not change Y, so
            // exactly one of the two states is chosen.
            if (xGameVar.ValvavanPosY >= xGameVar.LimiteDown)
            {
                xGameVar.ValvavanMouvement = 6;
                VSAnimation.instance.animControlTAB[100] = 0;
                xGameVar.JumpStart = 0;
                VSAudio.instance.NorriliaPlaySound(2, 160, 240, xGameVar.Son);
            }

            if (xGameVar.ValvavanPosY < xGameVar.LimiteDown)
            {
                xGameVar.ValvavanMouvement = 5;
                VSAnimation.instance.animControlTAB[100] = 0;
                xGameVar.JumpStart = 0;
                VSAudio.instance.NorriliaPlaySound(2, 160, 240, xGameVar.Son);
            }
        }

        if (xGameVar.ValvavanMouvement == 6)
        {
            if (VSAnimation.instance.animControlTAB[100] > 900)
            {
                // Map speed drops by 0.02 per frame and stops at 0. Starting from 3, it takes 150
                // frames to stop.
                xGameVar.InMoveMapSpeed -= 0.02f;
                if (xGameVar.InMoveMapSpeed < 0)
                {
                    xGameVar.InMoveMapSpeed = 0;
                }
            }

            if (VSAnimation.instance.animControlTAB[100] > 6000)
            {
                xGameVar.GameAnimation = 4;
            }
        }

        if (xGameVar.ValvavanMouvement == 5)
        {
            xGameVar.JumpStart++;
            if (xGameVar.JumpStart > 56)
            {
                xGameVar.JumpStart = 56;
            }

            // This fall uses Down with no bonus scaling, stepping the index the same way as the
            // main fall.
            xGameVar.ValvavanPosY += Down[xGameVar.JumpStart];
            if (xGameVar.ValvavanPosY > xGameVar.LimiteDown)
            {
                xGameVar.ValvavanPosY = xGameVar.LimiteDown;
                xGameVar.ValvavanMouvement = 6;
                VSAnimation.instance.animControlTAB[100] = 0;
            }
        }
    }

    /// <summary>
    /// Draws the body and head clothing layers over the character, picked by GameLabsCurrentBody
    /// and GameLabsCurrentHead, where 0 means no layer. Each layer's sprite ID is a base chosen
    /// from the movement state plus a per-item shift n, with a variant k. clothingtype overrides
    /// the base for one call and is cleared at the end, so it must be set just before each call
    /// that needs it.
    /// </summary>
    public void ShowClothing()
    {
        float gx = xGameVar.ValvavanPosX;
        float gy = xGameVar.ValvavanPosY;
        int offset = 0;

        // The base is built in two passes. The state gives a code (50 to 54, 63 or 64),
        // clothingtype may replace that code, and the second list maps the code to a body base:
        // state 2 gives 52, which becomes 191. A state outside 0 to 6 with no clothingtype leaves
        // the base at 0.
        if (xGameVar.ValvavanMouvement == 0) offset = 50;
        if (xGameVar.ValvavanMouvement == 1) offset = 51;
        if (xGameVar.ValvavanMouvement == 2) offset = 52;
        if (xGameVar.ValvavanMouvement == 3) offset = 53;
        if (xGameVar.ValvavanMouvement == 4) offset = 54;
        if (xGameVar.ValvavanMouvement == 5) offset = 63;
        if (xGameVar.ValvavanMouvement == 6) offset = 64;
        if (clothingtype == 55) offset = 183;
        if (clothingtype == 63) offset = 63;
        if (clothingtype == 64) offset = 64;

        if (offset == 50) offset = 183;
        if (offset == 51) offset = 187;
        if (offset == 52) offset = 191;
        if (offset == 53) offset = 195;
        if (offset == 54) offset = 230;
        if (offset == 55) offset = 183;
        if (offset == 63) offset = 63;
        if (offset == 64) offset = 64;

        // n, k and r are not reset between the body and head sections. An item index outside the
        // listed range keeps whatever values they already hold.
        int i = 0, k = 0, n = 0, r = 0;

        // Body
        i = xGameVar.GameLabsCurrentBody;
        // Body items add n to the base and pass k and r − 1 to NorriliaAnimationSoloMultiple. Item
        // 3 while rising, for example, draws sprite 191 + 1 = 192 with k = 3 and 4 − 1 = 3.
        if (i > 0)
        {
            if (i == 1) { n = 0; k = 12; r = 2; }
            else if (i == 2) { n = 0; k = 1; r = 4; }
            else if (i == 3) { n = 1; k = 3; r = 4; }
            else if (i == 4) { n = 2; k = 1; r = 2; }
            else if (i == 5) { n = 2; k = 3; r = 4; }
            else if (i == 6) { n = 1; k = 1; r = 2; }
            else if (i == 7) { n = 1; k = 14; r = 2; }
            else if (i == 8) { n = 0; k = 9; r = 3; }
            else if (i == 9) { n = 1; k = 7; r = 4; }
            else if (i == 10) { n = 0; k = 14; r = 2; }
            else if (i == 11) { n = 3; k = 7; r = 3; }
            else if (i == 12) { n = 1; k = 11; r = 3; }
            else if (i == 13) { n = 0; k = 5; r = 4; }
            else if (i == 14) { n = 3; k = 4; r = 3; }
            else if (i == 15) { n = 2; k = 7; r = 5; }
            else if (i == 16) { n = 3; k = 1; r = 3; }
            else if (i == 17) { n = 2; k = 12; r = 3; }

            // Timer 471 is copied from timer 100 on each call, so the body layer animates in step
            // with the character sprite.
            VSAnimation.instance.animControlTAB[471] = VSAnimation.instance.animControlTAB[100];

            // clothingtype 55 draws the layer 204 units to the left, shifted by MoveIntro, instead
            // of at the character.
            if (clothingtype == 55)
            {
                VSAnimation.instance.NorriliaAnimationSoloMultiple(offset + n, gx - 204f + MoveIntro + eqx, gy + eqy, 15.1f, false, false, 255, 0, 471, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites, k, r - 1);
            }
            else
            {
                // Codes 63 and 64, which come from states 5 and 6 or from clothingtype, get no
                // body layer.
                if (offset != 63 && offset != 64)
                {
                    VSAnimation.instance.NorriliaAnimationSoloMultiple(offset + n, gx + eqx, gy + eqy, 15.1f, false, false, 255, 0, 471, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites, k, r - 1);
                }
            }
        }

        // Head
        if (xGameVar.ValvavanMouvement == 0) offset = 50;
        if (xGameVar.ValvavanMouvement == 1) offset = 51;
        if (xGameVar.ValvavanMouvement == 2) offset = 52;
        if (xGameVar.ValvavanMouvement == 3) offset = 53;
        if (xGameVar.ValvavanMouvement == 4) offset = 54;
        if (xGameVar.ValvavanMouvement == 5) offset = 63;
        if (xGameVar.ValvavanMouvement == 6) offset = 64;
        if (clothingtype == 55) offset = 155;
        if (clothingtype == 63) offset = 161;
        if (clothingtype == 64) offset = 162;
        // Head bases run from 155 to 159 for states 0 to 4, with 161 and 162 for codes 63 and 64.
        // Falling (state 3), for example, gives 158.
        if (offset == 50) offset = 155;
        if (offset == 51) offset = 156;
        if (offset == 52) offset = 157;
        if (offset == 53) offset = 158;
        if (offset == 54) offset = 159;
        if (offset == 55) offset = 155;
        if (offset == 63) offset = 161;
        if (offset == 64) offset = 162;

        i = xGameVar.GameLabsCurrentHead;
        // A head item uses either the base itself (n = 0) or the sprite 20 further on, together
        // with variant k. Item 8 while running draws 155 + 20 = 175 with variant 2.
        if (i > 0)
        {
            if (i == 1) { n = 0; k = 1; }
            else if (i == 2) { n = 0; k = 2; }
            else if (i == 3) { n = 0; k = 3; }
            else if (i == 4) { n = 0; k = 7; }
            else if (i == 5) { n = 0; k = 11; }
            else if (i == 6) { n = 0; k = 9; }
            else if (i == 7) { n = 0; k = 12; }
            else if (i == 8) { n = 20; k = 2; }
            else if (i == 9) { n = 0; k = 5; }
            else if (i == 10) { n = 0; k = 6; }
            else if (i == 11) { n = 0; k = 15; }
            else if (i == 12) { n = 20; k = 3; }
            else if (i == 13) { n = 0; k = 13; }
            else if (i == 14) { n = 0; k = 10; }
            else if (i == 15) { n = 0; k = 8; }
            else if (i == 16) { n = 0; k = 14; }
            else if (i == 17) { n = 0; k = 4; }
            else if (i == 18) { n = 20; k = 1; }

            VSAnimation.instance.animControlTAB[470] = VSAnimation.instance.animControlTAB[100];

            // Unlike the body layer, the head is drawn without the shake offsets eqx and eqy.
            if (clothingtype == 55)
            {
                VSAnimation.instance.NorriliaAnimationSolo(offset + n, gx - 204f + MoveIntro, gy, 16, false, false, 255, 0, 470, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites, k);
            }
            else
            {
                VSAnimation.instance.NorriliaAnimationSolo(offset + n, gx, gy, 16, false, false, 255, 0, 470, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites, k);
            }
        }

        // Clearing clothingtype limits any override to this one call.
        clothingtype = 0;
    }

    /// <summary>
    /// Keeps a ring buffer of trail particles near the character. On every third call it writes a
    /// new particle into the next slot, and on every call it draws all slots and moves each one
    /// sideways according to the map speed.
    /// </summary>
    void ValvavanLight()
    {
        float gx = xGameVar.ValvavanPosX;
        float gy = xGameVar.ValvavanPosY;

        // The limit is set to 25 on every call, so the ValvavanLightX, ValvavanLightY and
        // ValvavanLightAnm arrays and timer slots 400 to 424 must each hold at least 25 entries.
        xGameVar.ValvavanLightMaximum = 25;
        // lx and ly hold each particle's position before this frame's drift, so the particle is
        // drawn where it stood at the start of the frame.
        float[] lx = new float[xGameVar.ValvavanLightMaximum];
        float[] ly = new float[xGameVar.ValvavanLightMaximum];

        // With one spawn every third call, a slot is reused after 3 × 25 = 75 calls, which is how
        // long each particle lasts.
        xGameVar.ValvavanLightCountNew++;
        if (xGameVar.ValvavanLightCountNew >= 3)
        {
            xGameVar.ValvavanLightCount++;
            if (xGameVar.ValvavanLightCount >= xGameVar.ValvavanLightMaximum)
            {
                xGameVar.ValvavanLightCount = 0;
            }

            // This is the default placement near the character, with random offsets. The cases
            // below overwrite it, and for an Fx value outside 0 to 7 the slot keeps this position
            // with its previous animation ID.
            xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 40 + VSRAND2(0, 12) - 12;
            xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + VSRAND2(0, 40);
            xGameVar.ValvavanLightCountNew = 0;

            // GameLabsCurrentFx picks a pair of animation IDs: the first when the flag is 0
            // (rising) and the second when it is 1. Case 2 places the particle at a fixed offset
            // from the character instead of a random one.
            switch (xGameVar.GameLabsCurrentFx)
            {
                case 0:
                    if (xGameVar.ValvavanLightMaximumNew == 0) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 46;
                    if (xGameVar.ValvavanLightMaximumNew == 1) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 49;
                    xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 40 + VSRAND2(0, 12) - 12;
                    xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + VSRAND2(0, 40);
                    break;
                case 1:
                    if (xGameVar.ValvavanLightMaximumNew == 0) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 381;
                    if (xGameVar.ValvavanLightMaximumNew == 1) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 372;
                    xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 40 + VSRAND2(0, 12) - 12;
                    xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + VSRAND2(0, 40);
                    break;
                case 2:
                    if (xGameVar.ValvavanLightMaximumNew == 0) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 382;
                    if (xGameVar.ValvavanLightMaximumNew == 1) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 373;
                    xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 10;
                    xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + 2;
                    break;
                case 3:
                    if (xGameVar.ValvavanLightMaximumNew == 0) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 383;
                    if (xGameVar.ValvavanLightMaximumNew == 1) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 374;
                    xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 40 + VSRAND2(0, 12) - 12;
                    xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + VSRAND2(0, 40);
                    break;
                case 4:
                    if (xGameVar.ValvavanLightMaximumNew == 0) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 384;
                    if (xGameVar.ValvavanLightMaximumNew == 1) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 375;
                    xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 40 + VSRAND2(0, 12) - 12;
                    xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + VSRAND2(0, 40);
                    break;
                case 5:
                    if (xGameVar.ValvavanLightMaximumNew == 0) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 385;
                    if (xGameVar.ValvavanLightMaximumNew == 1) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 376;
                    xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 40 + VSRAND2(0, 12) - 12;
                    xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + VSRAND2(0, 40);
                    break;
                case 6:
                    if (xGameVar.ValvavanLightMaximumNew == 0) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 386;
                    if (xGameVar.ValvavanLightMaximumNew == 1) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 377;
                    xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 40 + VSRAND2(0, 12) - 12;
                    xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + VSRAND2(0, 40);
                    break;
                case 7:
                    if (xGameVar.ValvavanLightMaximumNew == 0) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 387;
                    if (xGameVar.ValvavanLightMaximumNew == 1) xGameVar.ValvavanLightAnm[xGameVar.ValvavanLightCount] = 378;
                    xGameVar.ValvavanLightX[xGameVar.ValvavanLightCount] = gx + 40 + VSRAND2(0, 12) - 12;
                    xGameVar.ValvavanLightY[xGameVar.ValvavanLightCount] = gy + VSRAND2(0, 40);
                    break;
            }

            // Resetting the slot's timer restarts its animation from the first frame for the new
            // particle.
            VSAnimation.instance.animControlTAB[400 + xGameVar.ValvavanLightCount] = 0;
        }

        for (int i2 = 0; i2 < xGameVar.ValvavanLightMaximum; i2++)
        {
            lx[i2] = xGameVar.ValvavanLightX[i2];
            ly[i2] = xGameVar.ValvavanLightY[i2];
            // Each particle moves left by InMoveMapSpeed − 1.5 per frame, so at speed 4 it moves
            // 2.5, and at speeds below 1.5 it moves to the right instead.
            xGameVar.ValvavanLightX[i2] -= (xGameVar.InMoveMapSpeed - 1.5f);
            VSAnimation.instance.NorriliaAnimation(xGameVar.ValvavanLightAnm[i2], lx[i2], ly[i2], 14.5f, false, false, 255, 0, 400 + i2, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        }
    }

    /// <summary>
    /// Advances the scene once per frame. ValvavanSpeed runs first; then, only in GameAnimation 1,
    /// 2, 3, 5 or 10, the character is kept between the limits and four scroll layers move at
    /// different multiples of BSpeed.
    /// </summary>
    void DecoreMoteur()
    {
        ValvavanSpeed();

        if (xGameVar.GameAnimation == 1 || xGameVar.GameAnimation == 2 || xGameVar.GameAnimation == 3 || xGameVar.GameAnimation == 5 || xGameVar.GameAnimation == 10)
        {
            if (xGameVar.Debug == 0)
            {
                // At the top limit, Y is clamped and the upper meters advance instead, by BSpeed /
                // 20 per frame.
                if (xGameVar.ValvavanPosY < xGameVar.LimiteUp)
                {
                    xGameVar.ValvavanPosY = xGameVar.LimiteUp;
                    xGameVar.startMeterUp[0] += xGameVar.BSpeed / 20f;
                    xGameVar.startMeterUp[1] += xGameVar.BSpeed / 20f;
                    xGameVar.startMeterUp[2] += xGameVar.BSpeed / 20f;
                }
                if (xGameVar.ValvavanPosY > xGameVar.LimiteDown)
                {
                    xGameVar.ValvavanPosY = xGameVar.LimiteDown;
                }
            }

            // Each layer resets its scroll to 0 once it passes a fixed width, dropping any excess,
            // and moves its tile index on by one, wrapping from 98 back to 0. The back layer at
            // BSpeed 4 moves 0.8 per frame and takes about 1750 frames to pass 1399.
            xGameVar.InMoveMapBackScrX += xGameVar.BSpeed / 5f;
            if (xGameVar.InMoveMapBackScrX > 1399)
            {
                xGameVar.InMoveMapBackScrX = 0;
                xGameVar.MapScrollB1++;
                if (xGameVar.MapScrollB1 > 98) xGameVar.MapScrollB1 = 0;
            }

            xGameVar.InMoveMapBack2ScrX += xGameVar.BSpeed / 2f;
            if (xGameVar.InMoveMapBack2ScrX > 599)
            {
                xGameVar.InMoveMapBack2ScrX = 0;
                xGameVar.MapScrollB2++;
                if (xGameVar.MapScrollB2 > 98) xGameVar.MapScrollB2 = 0;
            }

            // The main layer moves at BSpeed and wraps past 599. The front layer moves at twice
            // BSpeed and wraps past 1999.
            xGameVar.InMoveMapScrX += xGameVar.BSpeed;
            if (xGameVar.InMoveMapScrX > 599)
            {
                xGameVar.InMoveMapScrX = 0;
                xGameVar.MapScrollB3++;
                if (xGameVar.MapScrollB3 > 98) xGameVar.MapScrollB3 = 0;
            }

            xGameVar.InMoveMapFrontScrX += xGameVar.BSpeed * 2f;
            if (xGameVar.InMoveMapFrontScrX > 1999)
            {
                xGameVar.InMoveMapFrontScrX = 0;
                xGameVar.MapScrollB4++;
                if (xGameVar.MapScrollB4 > 98) xGameVar.MapScrollB4 = 0;
            }
        }
    }

    /// <summary>
    /// Draws the front scenery as two tiles side by side: the current MapTabB4 entry at −pxi and
    /// the next entry 1200 units to the right, both shaken by eqx and eqy. MapScrollB4 + 1 can
    /// reach 99, so MapTabB4 needs at least 100 entries.
    /// </summary>
    void DecoreFront()
    {
        VSAnimation.instance.NorriliaAnimation(xGameVar.MapTabB4[xGameVar.MapScrollB4], -pxi + eqx, 4 + eqy, 20, false, false, 255, 0, 8, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(xGameVar.MapTabB4[xGameVar.MapScrollB4 + 1], -pxi + 1200f + eqx, 4 + eqy, 20, false, false, 255, 0, 9, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
    }
}
