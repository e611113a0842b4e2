/*
 * Tracks mission progress for three slots, draws the in-run HUD and mission lists, queues
 * achievement pop-ups and runs the end-of-run tally screen. SpeedMovement adds BSpeed/20 per call
 * to the distance meters, and to one family of bonus meters only while the matching bonus is
 * active. The MxMeter* checks compare those meters with a target, write what is left into Remains
 * and, on success, set Mission_Ok and queue a pop-up through norriliaAchievementAdd, which
 * norriliaAchievementsUpdate consumes from the front. Mission ids are decoded everywhere as id/9
 * for the group and id%9 for the entry of the localized ARRAYMISSIONS table. EndScreen does
 * one-time setup on its first call, then counts distance and coins up with compterStep.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Checks a skate-distance mission in slot val2 against the target val, using the
    /// StartMeterSkate meter that SpeedMovement advances only while ValvavanBonusActive is 2.
    /// Nothing here checks Mission_Ok. The completion branch runs on every call where the meter is
    /// at or above the target.
    /// </summary>
    private void MxMeterSkate(int val, int val2, int val3)
    {
        // Level 1 forces the target to 0. This turns off the completion branch, and when val3 is
        // also 0 it resets the slot's meter.
        if (this.StartLevel == 1)
        {
            val = 0;
        }
        if (val3 == 0 && val == 0)
        {
            xGameVar.StartMeterSkate[val2] = 0f;
        }
        if (val > 0)
        {
            // Remains feeds the subtitle in ShowMissions. For example, target 500 with meter 320.7
            // gives 500 - 320 = 180. Past the target it goes negative, and ShowMissions then hides
            // the subtitle.
            xGameVar.Remains[val2] = val - (int)xGameVar.StartMeterSkate[val2];
            if (xGameVar.StartMeterSkate[val2] >= val)
            {
                xGameVar.Mission_Ok[val2] = 1;
                // The localized mission table is only fetched when the mission completes, so the
                // normal per-call check never touches localization.
                JsonData jsonData = VSLocalization.instance.ATXTL2(new string[]
                {
                    "MISSIONS",
                    "ARRAYMISSIONS"
                });
                // A slot index outside 0..2 leaves missionSlotTitle as whatever the last
                // completion set.
                if (val2 == 0)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 1";
                }
                else if (val2 == 1)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 2";
                }
                else if (val2 == 2)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 3";
                }
                // Decodes the mission id into group and entry. For example, id 23 gives group 2
                // and entry 5 of the table.
                int index = xGameVar.Mission[val2] / 9;
                int index2 = xGameVar.Mission[val2] % 9;
                // Plays the completion sound at half the sound-effect volume held in Son.
                VSAudio.instance.NorriliaPlaySound(18, 160f, 240f, xGameVar.Son / 2);
                // 334 and 363 become the pop-up's animColor and thumbnailAnim. The slot title and
                // mission title are uppercased inside norriliaAchievementAdd.
                this.norriliaAchievementAdd(334, this.missionSlotTitle, (string)jsonData[index][index2]["TITLE"], VSLocalization.instance.TXTL("MISSIONS", "COMPLETED"), 363);
                this.MissionComplet();
            }
        }
    }

    /// <summary>
    /// Same check as MxMeterSkate, but against StartMeterSuperValvavan. SpeedMovement advances that
    /// meter only while ValvavanBonusActive is 3.
    /// </summary>
    private void MxMeterSuperValvavan(int val, int val2, int val3)
    {
        if (this.StartLevel == 1)
        {
            val = 0;
        }
        if (val3 == 0 && val == 0)
        {
            xGameVar.StartMeterSuperValvavan[val2] = 0f;
        }
        if (val > 0)
        {
            // Remains is target minus the truncated meter. For example, target 300 with meter
            // 120.9 leaves 180.
            xGameVar.Remains[val2] = val - (int)xGameVar.StartMeterSuperValvavan[val2];
            if (xGameVar.StartMeterSuperValvavan[val2] >= val)
            {
                xGameVar.Mission_Ok[val2] = 1;
                JsonData jsonData = VSLocalization.instance.ATXTL2(new string[]
                {
                    "MISSIONS",
                    "ARRAYMISSIONS"
                });
                if (val2 == 0)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 1";
                }
                else if (val2 == 1)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 2";
                }
                else if (val2 == 2)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 3";
                }
                // Same id/9 and id%9 decoding as in the other meter checks.
                int index = xGameVar.Mission[val2] / 9;
                int index2 = xGameVar.Mission[val2] % 9;
                VSAudio.instance.NorriliaPlaySound(18, 160f, 240f, xGameVar.Son / 2);
                this.norriliaAchievementAdd(334, this.missionSlotTitle, (string)jsonData[index][index2]["TITLE"], VSLocalization.instance.TXTL("MISSIONS", "COMPLETED"), 363);
                this.MissionComplet();
            }
        }
    }

    /// <summary>
    /// Same check as MxMeterSkate, but against StartMeterPooky. SpeedMovement advances that meter
    /// only while ValvavanBonusActive is 4.
    /// </summary>
    private void MxMeterPooky(int val, int val2, int val3)
    {
        if (this.StartLevel == 1)
        {
            val = 0;
        }
        if (val3 == 0 && val == 0)
        {
            xGameVar.StartMeterPooky[val2] = 0f;
        }
        if (val > 0)
        {
            // Truncation of the float meter means a meter of 99.9 against target 100 still shows 1
            // remaining.
            xGameVar.Remains[val2] = val - (int)xGameVar.StartMeterPooky[val2];
            if (xGameVar.StartMeterPooky[val2] >= val)
            {
                xGameVar.Mission_Ok[val2] = 1;
                JsonData jsonData = VSLocalization.instance.ATXTL2(new string[]
                {
                    "MISSIONS",
                    "ARRAYMISSIONS"
                });
                if (val2 == 0)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 1";
                }
                else if (val2 == 1)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 2";
                }
                else if (val2 == 2)
                {
                    this.missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " 3";
                }
                // Same id/9 and id%9 decoding as in the other meter checks.
                int index = xGameVar.Mission[val2] / 9;
                int index2 = xGameVar.Mission[val2] % 9;
                VSAudio.instance.NorriliaPlaySound(18, 160f, 240f, xGameVar.Son / 2);
                this.norriliaAchievementAdd(334, this.missionSlotTitle, (string)jsonData[index][index2]["TITLE"], VSLocalization.instance.TXTL("MISSIONS", "COMPLETED"), 363);
                this.MissionComplet();
            }
        }
    }

    /// <summary>
    /// Runs once per call and feeds every distance-based mission meter. For example, BSpeed 10 adds
    /// 0.5 to each slot's startMeter per call.
    /// </summary>
    private void SpeedMovement()
    {
        xGameVar.startMeter[0] += xGameVar.BSpeed / 20f;
        xGameVar.startMeter[1] += xGameVar.BSpeed / 20f;
        xGameVar.startMeter[2] += xGameVar.BSpeed / 20f;
        // ValvavanBonusActive holds a single value, so at most one family of bonus meters advances
        // per call; bonus 1 advances none of them.
        if (xGameVar.ValvavanBonusActive == 2)
        {
            // The Flurry counters truncate BSpeed and then use integer division, while the meters
            // get the fractional share. BSpeed 30.9 gives 30/20 = 1, and BSpeed 19 gives 0, so the
            // Flurry counters stay unchanged below speed 20.
            this.FlurrySkate += (int)xGameVar.BSpeed / 20;
            xGameVar.StartMeterSkate[0] += xGameVar.BSpeed / 20f;
            xGameVar.StartMeterSkate[1] += xGameVar.BSpeed / 20f;
            xGameVar.StartMeterSkate[2] += xGameVar.BSpeed / 20f;
        }
        if (xGameVar.ValvavanBonusActive == 3)
        {
            // Same integer truncation as FlurrySkate: only speeds of 20 or more raise
            // FlurrySuperValvavan.
            this.FlurrySuperValvavan += (int)xGameVar.BSpeed / 20;
            xGameVar.StartMeterSuperValvavan[0] += xGameVar.BSpeed / 20f;
            xGameVar.StartMeterSuperValvavan[1] += xGameVar.BSpeed / 20f;
            xGameVar.StartMeterSuperValvavan[2] += xGameVar.BSpeed / 20f;
        }
        if (xGameVar.ValvavanBonusActive == 4)
        {
            // Same integer truncation as FlurrySkate: only speeds of 20 or more raise FlurryPooky.
            this.FlurryPooky += (int)xGameVar.BSpeed / 20;
            xGameVar.StartMeterPooky[0] += xGameVar.BSpeed / 20f;
            xGameVar.StartMeterPooky[1] += xGameVar.BSpeed / 20f;
            xGameVar.StartMeterPooky[2] += xGameVar.BSpeed / 20f;
        }
    }

    /// <summary>
    /// Clears every active hazard on screen. It resets two animation slots, sets BSpeedCount and
    /// Tremblement to zero, and plays a sound whose id is 19 plus VSRAND2(0, 3).
    /// </summary>
    private void DestroyAll()
    {
        VSAnimation.instance.animControlTAB[430] = 0;
        VSAnimation.instance.animControlTAB[431] = 0;
        this.BSpeedCount = 0f;
        this.Tremblement = 0;
        VSAudio.instance.NorriliaPlaySound(19 + VSRAND2(0, 3), 160f, 240f, xGameVar.Son / 5);
        this.MissileNoMap = 0;
        for (int i = 0; i < 10; i++)
        {
            // Missiles in state 2 switch to animation 366 with their control slot restarted.
            // Missiles in state 1 are simply deactivated.
            if (xGameVar.MissileActive[i] == 2)
            {
                xGameVar.MissileANM[i] = 366f;
                VSAnimation.instance.animControlTAB[405 + i] = 0;
            }
            if (xGameVar.MissileActive[i] == 1)
            {
                xGameVar.MissileActive[i] = 0;
            }
        }
        // Walks both rows of 48 map cells, CX/CY and CX2/CY2, each with its own animation slot
        // block (152+j and 252+j).
        for (int j = 0; j < 48; j++)
        {
            // The CANM != 366 test keeps a cell from being shifted again by a later call. Without
            // it, each call would move the same cell another 32 right and 32 up.
            if (xGameVar.CANM[j] != 366 && xGameVar.CMapType[j] > 1)
            {
                xGameVar.CMapType[j] = 2;
                xGameVar.CANM[j] = 366;
                xGameVar.CX[j] += 32f;
                xGameVar.CY[j] -= 32f;
                VSAnimation.instance.animControlTAB[152 + j] = 0;
            }
            if (xGameVar.CANM2[j] != 366 && xGameVar.CMapType2[j] > 1)
            {
                xGameVar.CMapType2[j] = 2;
                xGameVar.CX2[j] += 32f;
                xGameVar.CY2[j] -= 32f;
                xGameVar.CANM2[j] = 366;
                VSAnimation.instance.animControlTAB[252 + j] = 0;
            }
        }
    }

    /// <summary>
    /// Clears the three completion flags, picks three mission ids for the current tier and zeroes
    /// every per-slot counter. Remains is not reset here.
    /// </summary>
    public void initMissions()
    {
        xGameVar.Mission_Ok[0] = 0;
        xGameVar.Mission_Ok[1] = 0;
        xGameVar.Mission_Ok[2] = 0;
        // Even tiers draw a new random offset and use RandomMission[offset..offset+2]. Odd tiers
        // reuse the MissionRandy left by the previous call and read offset+3..offset+5.
        if (xGameVar.CurrentMission == 0)
        {
            // Only tier 0 multiplies by 6. For example, a draw of 3 gives MissionRandy 18, slots
            // read RandomMission[18..20], and tier 1 later reads [21..23].
            xGameVar.MissionRandy = VSRAND2(0, 9) * 6;
            xGameVar.Mission[0] = this.RandomMission[xGameVar.MissionRandy];
            xGameVar.Mission[1] = this.RandomMission[xGameVar.MissionRandy + 1];
            xGameVar.Mission[2] = this.RandomMission[xGameVar.MissionRandy + 2];
        }
        if (xGameVar.CurrentMission == 1)
        {
            // Tier 1 depends on MissionRandy from the tier 0 call. Calling it first uses whatever
            // offset MissionRandy already holds.
            xGameVar.Mission[0] = this.RandomMission[xGameVar.MissionRandy + 3];
            xGameVar.Mission[1] = this.RandomMission[xGameVar.MissionRandy + 4];
            xGameVar.Mission[2] = this.RandomMission[xGameVar.MissionRandy + 5];
        }
        if (xGameVar.CurrentMission == 2)
        {
            xGameVar.MissionRandy = VSRAND2(0, 9);
            // Adding 9 shifts the id into the next group of the id/9 decoding. For example, with
            // an entry of 4, adding 18 gives 22, which is group 2 entry 4, as long as the
            // RandomMission entry is below 9.
            xGameVar.Mission[0] = 9 + this.RandomMission[xGameVar.MissionRandy];
            xGameVar.Mission[1] = 9 + this.RandomMission[xGameVar.MissionRandy + 1];
            xGameVar.Mission[2] = 9 + this.RandomMission[xGameVar.MissionRandy + 2];
        }
        if (xGameVar.CurrentMission == 3)
        {
            xGameVar.Mission[0] = 9 + this.RandomMission[xGameVar.MissionRandy + 3];
            xGameVar.Mission[1] = 9 + this.RandomMission[xGameVar.MissionRandy + 4];
            xGameVar.Mission[2] = 9 + this.RandomMission[xGameVar.MissionRandy + 5];
        }
        if (xGameVar.CurrentMission == 4)
        {
            xGameVar.MissionRandy = VSRAND2(0, 9);
            xGameVar.Mission[0] = 18 + this.RandomMission[xGameVar.MissionRandy];
            xGameVar.Mission[1] = 18 + this.RandomMission[xGameVar.MissionRandy + 1];
            xGameVar.Mission[2] = 18 + this.RandomMission[xGameVar.MissionRandy + 2];
        }
        if (xGameVar.CurrentMission == 5)
        {
            xGameVar.Mission[0] = 18 + this.RandomMission[xGameVar.MissionRandy + 3];
            xGameVar.Mission[1] = 18 + this.RandomMission[xGameVar.MissionRandy + 4];
            xGameVar.Mission[2] = 18 + this.RandomMission[xGameVar.MissionRandy + 5];
        }
        if (xGameVar.CurrentMission == 6)
        {
            xGameVar.MissionRandy = VSRAND2(0, 9);
            xGameVar.Mission[0] = 27 + this.RandomMission[xGameVar.MissionRandy];
            xGameVar.Mission[1] = 27 + this.RandomMission[xGameVar.MissionRandy + 1];
            xGameVar.Mission[2] = 27 + this.RandomMission[xGameVar.MissionRandy + 2];
        }
        if (xGameVar.CurrentMission == 7)
        {
            xGameVar.Mission[0] = 27 + this.RandomMission[xGameVar.MissionRandy + 3];
            xGameVar.Mission[1] = 27 + this.RandomMission[xGameVar.MissionRandy + 4];
            xGameVar.Mission[2] = 27 + this.RandomMission[xGameVar.MissionRandy + 5];
        }
        if (xGameVar.CurrentMission == 8)
        {
            xGameVar.MissionRandy = VSRAND2(0, 9);
            xGameVar.Mission[0] = 36 + this.RandomMission[xGameVar.MissionRandy];
            xGameVar.Mission[1] = 36 + this.RandomMission[xGameVar.MissionRandy + 1];
            xGameVar.Mission[2] = 36 + this.RandomMission[xGameVar.MissionRandy + 2];
        }
        if (xGameVar.CurrentMission == 9)
        {
            xGameVar.Mission[0] = 36 + this.RandomMission[xGameVar.MissionRandy + 3];
            xGameVar.Mission[1] = 36 + this.RandomMission[xGameVar.MissionRandy + 4];
            xGameVar.Mission[2] = 36 + this.RandomMission[xGameVar.MissionRandy + 5];
        }
        // Resets every meter and counter for all three slots, so no progress carries over between
        // mission sets.
        for (int i = 0; i <= 2; i++)
        {
            xGameVar.startMeter[i] = 0f;
            xGameVar.startMeterGround[i] = 0f;
            xGameVar.startMeterUp[i] = 0f;
            xGameVar.startCoins[i] = 0f;
            xGameVar.StartBonus[i] = 0f;
            xGameVar.StartLasagna[i] = 0f;
            xGameVar.StartMeterSkate[i] = 0f;
            xGameVar.StartMeterPooky[i] = 0f;
            xGameVar.StartMeterSuperValvavan[i] = 0f;
            xGameVar.StartFishingMeter[i] = 0f;
            xGameVar.StartSuperValvavan[i] = 0f;
            xGameVar.StartPooky[i] = 0f;
            xGameVar.StartSuperSkate[i] = 0f;
            xGameVar.StartOdie[i] = 0f;
            xGameVar.StartPlay[i] = 0f;
            xGameVar.startGLBuy[i] = 0f;
            xGameVar.startEndFinishing[i] = 0f;
            xGameVar.TypeHUD[i] = 0f;
        }
    }

    private void HUD_BEFORE_VALVAVAN()
    {
        // Pads the distance by magnitude: 7.5 shows "0007", 10 shows "0010", 250 shows "0250",
        // values from 1000 print as they are, and less than 1 shows "0000".
        this.meter = ((xGameVar.LevelCurrentMeter < 1000f) ? ((xGameVar.LevelCurrentMeter < 100f) ? ((xGameVar.LevelCurrentMeter < 10f) ? ((xGameVar.LevelCurrentMeter < 1f) ? "0000" : "000" + (int)xGameVar.LevelCurrentMeter) : ("00" + (int)xGameVar.LevelCurrentMeter)) : ("0" + (int)xGameVar.LevelCurrentMeter)) : ((int)xGameVar.LevelCurrentMeter).ToString());
        // The best distance is raised on each HUD call as well as on each EndScreen call, so a run
        // that ends mid-frame is still counted.
        if (xGameVar.LevelCurrentMeter >= xGameVar.Stats_BestDistance)
        {
            xGameVar.Stats_BestDistance = (int)xGameVar.LevelCurrentMeter;
        }
        // Draws the distance panel using animation control slot 52.
        VSAnimation.instance.NorriliaAnimation(327, -20f, -19f, 0f, false, false, 255, 0, 52, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
    }

    private void HUD()
    {
        // Coins get four digits (1 shows "0001", 42 shows "0042"); lasagnas use three digits (5
        // shows "005", 10 shows "010", 0 or less "000").
        this.pieces = ((xGameVar.LevelCurrentCoin < 1000) ? ((xGameVar.LevelCurrentCoin < 100) ? ((xGameVar.LevelCurrentCoin < 10) ? ((xGameVar.LevelCurrentCoin < 1) ? "0000" : "000" + xGameVar.LevelCurrentCoin) : ("00" + xGameVar.LevelCurrentCoin)) : ("0" + xGameVar.LevelCurrentCoin)) : xGameVar.LevelCurrentCoin.ToString());
        this.lasagnes = ((xGameVar.LasagneCount < 100) ? ((xGameVar.LasagneCount < 10) ? ((xGameVar.LasagneCount <= 0) ? "000" : ("00" + xGameVar.LasagneCount)) : ("0" + xGameVar.LasagneCount)) : xGameVar.LasagneCount.ToString());
        VSAnimation.instance.NorriliaAnimation(12, 32f, 12f + xGameVar.ValvavanPosY, 0f, false, false, 255, 0, 430, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(365, 0f, -10f, 0f, false, false, 255, 0, 50, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(30, 390f, -1f, 0f, false, false, 255, 0, 51, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        // The lasagna icon's x position comes from lasagnaApparition at index lasagneStart. The
        // clamp runs after this read and before the increment, so the index used reaches at most
        // 441 and the table needs at least 442 entries.
        VSAnimation.instance.NorriliaAnimation(331, this.lasagnaApparition[xGameVar.lasagneStart] + 50, 46f, 0f, false, false, 255, 0, 53, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        // 441 is clamped to 440 and then incremented back to 441 on each later call, which holds
        // the icon at its last position.
        if (xGameVar.lasagneStart > 440)
        {
            xGameVar.lasagneStart = 440;
        }
        xGameVar.lasagneStart++;
    }

    /// <summary>
    /// Lays out the three mission titles for the mode set by ShowMissionsDone. Mode 0 shows titles
    /// only, at x 130 with font 12. Modes 1 and 2 use the same layout, with yellow subtitles under
    /// each title. Any other value leaves all positions at 0 and the font at 0.
    /// </summary>
    public void ShowMissions()
    {
        Debug.Log("showmission =" + this.ShowMissionsText);
        float title1X = 0f;
        float title2X = 0f;
        float title3X = 0f;
        float title1Y = 0f;
        float title2Y = 0f;
        float title3Y = 0f;
        float subtitle1X = 0f;
        float subtitle2X = 0f;
        float subtitle3X = 0f;
        float subtitle1Y = 0f;
        float subtitle2Y = 0f;
        float subtitle3Y = 0f;
        int fontType = 0;
        if (this.ShowMissionsText == 0)
        {
            title1X = title2X = title3X = 130f;
            title1Y = 80f;
            title2Y = 140f;
            title3Y = 202f;
            fontType = 12;
        }
        if (this.ShowMissionsText == 1)
        {
            title1X = title2X = title3X = 238f;
            title1Y = 41f;
            title2Y = 95f;
            title3Y = 150f;
            subtitle1X = subtitle2X = subtitle3X = 238f;
            subtitle1Y = 65f;
            subtitle2Y = 121f;
            subtitle3Y = 176f;
            fontType = 10;
        }
        if (this.ShowMissionsText == 2)
        {
            title1X = title2X = title3X = 238f;
            title1Y = 41f;
            title2Y = 95f;
            title3Y = 150f;
            subtitle1X = subtitle2X = subtitle3X = 238f;
            subtitle1Y = 65f;
            subtitle2Y = 121f;
            subtitle3Y = 176f;
            fontType = 10;
        }
        JsonData jsonData = VSLocalization.instance.ATXTL2(new string[]
        {
            "MISSIONS",
            "ARRAYMISSIONS"
        });
        int index = xGameVar.Mission[0] / 9;
        int index2 = xGameVar.Mission[0] % 9;
        VSGui.instance.VSLabel(title1X, title1Y, fontType, (string)jsonData[index][index2]["TITLE"], TextAnchor.MiddleLeft, Color.white);
        // The subtitle appears only outside mode 0 and only while something remains. Its "%d"
        // placeholder is replaced by Remains, so 180 remaining prints 180 there.
        if (this.ShowMissionsText > 0 && xGameVar.Remains[0] > 0)
        {
            string subtitleText1 = ((string)jsonData[index][index2]["SUBTITLE"]).Replace("%d", Convert.ToString(xGameVar.Remains[0]));
            VSGui.instance.VSLabel(subtitle1X, subtitle1Y, fontType, subtitleText1, TextAnchor.MiddleLeft, new Color(1f, 1f, 0f));
        }
        // The index and index2 variables are reused for each slot. Each slot must be decoded again
        // before its title and subtitle are read.
        index = xGameVar.Mission[1] / 9;
        index2 = xGameVar.Mission[1] % 9;
        VSGui.instance.VSLabel(title2X, title2Y, fontType, (string)jsonData[index][index2]["TITLE"], TextAnchor.MiddleLeft, Color.white);
        if (this.ShowMissionsText > 0 && xGameVar.Remains[1] > 0)
        {
            string subtitleText2 = ((string)jsonData[index][index2]["SUBTITLE"]).Replace("%d", Convert.ToString(xGameVar.Remains[1]));
            VSGui.instance.VSLabel(subtitle2X, subtitle2Y, fontType, subtitleText2, TextAnchor.MiddleLeft, new Color(1f, 1f, 0f));
        }
        index = xGameVar.Mission[2] / 9;
        index2 = xGameVar.Mission[2] % 9;
        VSGui.instance.VSLabel(title3X, title3Y, fontType, (string)jsonData[index][index2]["TITLE"], TextAnchor.MiddleLeft, Color.white);
        if (this.ShowMissionsText > 0 && xGameVar.Remains[2] > 0)
        {
            string subtitleText3 = ((string)jsonData[index][index2]["SUBTITLE"]).Replace("%d", Convert.ToString(xGameVar.Remains[2]));
            VSGui.instance.VSLabel(subtitle3X, subtitle3Y, fontType, subtitleText3, TextAnchor.MiddleLeft, new Color(1f, 1f, 0f));
        }
    }

    public void norriliaAchievementsUpdate()
    {
        // Pop-ups are shown one at a time from the front of the queue; the dictionary keys must
        // match those written in norriliaAchievementAdd or the casts fail.
        if (this.achievementPool.Count > 0)
        {
            // achievementDone stays true while the front entry is on screen and goes false only
            // when that entry is removed.
            this.achievementDone = true;
            Dictionary<string, object> dictionary = this.achievementPool[0];
            this.animColor = (int)dictionary["animColor"];
            this.title = (string)dictionary["title"];
            this.subtitle1 = (string)dictionary["subtitle1"];
            this.subtitle2 = (string)dictionary["subtitle2"];
            this.thumbnailAnim = (int)dictionary["thumbnailAnim"];
            // The fade alpha is read from MSG_TRSP at index animControlTAB[515]/60. For example, a
            // counter of 1200 reads entry 20. The entry is removed once the counter passes 18000,
            // so indexes up to 300 are read.
            int alpha = this.MSG_TRSP[VSAnimation.instance.animControlTAB[515] / 60];
            this.color = Color.yellow;
            // 0.00392 is about 1/255, so a table alpha of 255 gives an opacity of about 1.0.
            this.color.a = alpha * 0.00392f;
            if (VSAnimation.instance.animControlTAB[515] > 18000)
            {
                VSAnimation.instance.animControlTAB[515] = 0;
                VSAnimation.instance.animControlTAB[516] = 0;
                this.achievementPool.RemoveAt(0);
                this.achievementDone = false;
            }
        }
    }

    /// <summary>
    /// Picks the layout mode from the game state and stores it in ShowMissionsText for
    /// ShowMissions. It then draws a mark for each completed slot, raised or lowered by
    /// VSAnimation.Apparition[apparition]. Any other state leaves ShowMissionsText unchanged.
    /// </summary>
    public void ShowMissionsDone(int apparition)
    {
        if (this.gameState == GameState.IN_GAME)
        {
            this.ShowMissionsText = 0;
        }
        if (this.gameState == GameState.IN_PAUSE)
        {
            this.ShowMissionsText = 1;
        }
        if (this.gameState == GameState.END_SCREEN)
        {
            this.ShowMissionsText = 2;
        }
        // Despite its name, fontType is passed as the animation id of the mark: 139 in game and
        // 140 in pause or at the end screen.
        int fontType = 140;
        float mark1X = 0f;
        float mark2X = 0f;
        float mark3X = 0f;
        float mark1Y = 0f;
        float mark2Y = 0f;
        float mark3Y = 0f;
        if (this.ShowMissionsText == 0)
        {
            mark1X = mark2X = mark3X = 50f;
            mark1Y = 50f;
            mark2Y = 110f;
            mark3Y = 172f;
            fontType = 139;
        }
        if (this.ShowMissionsText == 1)
        {
            mark1X = mark2X = mark3X = 148f;
            mark1Y = -5f;
            mark2Y = 55f;
            mark3Y = 105f;
            fontType = 140;
        }
        if (this.ShowMissionsText == 2)
        {
            mark1X = mark2X = mark3X = 185f;
            mark1Y = -5f;
            mark2Y = 60f;
            mark3Y = 120f;
            fontType = 140;
        }
        if (xGameVar.Mission_Ok[0] > 0)
        {
            VSAnimation.instance.NorriliaAnimation(fontType, mark1X, mark1Y + VSAnimation.instance.Apparition[apparition], 0f, false, false, 255, 0, 506, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        }
        if (xGameVar.Mission_Ok[1] > 0)
        {
            VSAnimation.instance.NorriliaAnimation(fontType, mark2X, mark2Y + VSAnimation.instance.Apparition[apparition], 0f, false, false, 255, 0, 507, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        }
        if (xGameVar.Mission_Ok[2] > 0)
        {
            VSAnimation.instance.NorriliaAnimation(fontType, mark3X, mark3Y + VSAnimation.instance.Apparition[apparition], 0f, false, false, 255, 0, 508, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        }
    }

    /// <summary>
    /// Called once per frame while the run is over. It builds the results screen, counts distance
    /// and coins up, and runs the optional coin-doubling step.
    /// </summary>
    private void EndScreen()
    {
        xGameVar.firstshow++;
        // The setup block runs only when firstshow goes from 0 to 1. Any other starting value
        // skips the reset of tallies, flags and music.
        if (xGameVar.firstshow == 1)
        {
            // Counts one more play for each of the three slots and sets their finishing flags.
            xGameVar.StartPlay[0]++;
            xGameVar.StartPlay[1]++;
            xGameVar.StartPlay[2]++;
            xGameVar.startEndFinishing[0] = 1f;
            xGameVar.startEndFinishing[1] = 1f;
            xGameVar.startEndFinishing[2] = 1f;
            VSAudio.instance.NorriliaLoadMusic("endgame");
            VSAudio.instance.NorriliaVolumeMusic(xGameVar.Music);
            VSAudio.instance.NorriliaPlayMusic(false);
            this.ApparitionC = 49;
            VSAnimation.instance.animControlTAB[60] = 0;
            VSAnimation.instance.animControlTAB[61] = 0;
            VSAnimation.instance.animControlTAB[62] = 0;
            VSAnimation.instance.animControlTAB[71] = 0;
            VSAnimation.instance.animControlTAB[72] = 0;
            VSAnimation.instance.animControlTAB[73] = 0;
            VSAnimation.instance.animControlTAB[74] = 0;
            VSAnimation.instance.animControlTAB[75] = 0;
            VSAnimation.instance.animControlTAB[76] = 0;
            VSAnimation.instance.animControlTAB[80] = 0;
            VSAnimation.instance.animControlTAB[81] = 0;
            // Slots 82 and 83 start at 3300 and are set to 0 when the distance and coin tallies
            // finish, which restarts those two animations.
            VSAnimation.instance.animControlTAB[82] = 3300;
            VSAnimation.instance.animControlTAB[83] = 3300;
            this.incCompter[1] = 0.0;
            this.incCompter[2] = 0.0;
            this.incCompter[3] = 0.0;
            // The run's coins are added to TotalCoins once here. The doubling branch below adds
            // them a second time.
            xGameVar.TotalCoins += xGameVar.LevelCurrentCoin;
            this.flag1 = 0;
            this.flag2 = 0;
            this.flag3 = 0;
            this.alertviewFlag = true;
        }
        this.endScreenCalls++;
        // When endScreenCalls reaches 40 the state switches to END_SCREEN; from then ApparitionC drops
        // by one per call from 49 and is held at 9, which takes 40 calls.
        if (this.endScreenCalls == 40)
        {
            this.gameState = GameState.END_SCREEN;
        }
        if (this.endScreenCalls >= 40)
        {
            this.ApparitionC--;
        }
        if (this.ApparitionC < 9)
        {
            this.ApparitionC = 9;
        }
        // The end-screen layers are drawn with a depth value that rises step by step from 21.1,
        // which sets their stacking order.
        VSAnimation.instance.NorriliaAnimation(66, 0f, 0f, 21.1f, false, false, 255, 0, 71, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(6, -386f, -404f, 21.2f, false, false, 16, 0, 76, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(79, 0f, 0f, 21.3f, false, false, 255, 0, 80, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(65, 0f, 0f, 21.4f, false, false, 255, 0, 73, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(28, -23f, 159f, 21.5f, false, false, 255, 0, 72, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(30, 166f, 159f, 21.6f, false, false, 255, 0, 75, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(80, 241f, 219f, 21.7f, false, false, 255, 0, 81, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(330, -3f, 296f, 21.8f, false, false, 255, 0, 95, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(12, 192f, 206f, 21.9f, false, false, 255, 0, 60, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(72, 427f, 5f, 22f, false, false, 255, 0, 61, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(47, 27f, 168f, 22.1f, false, false, 255, 0, 150, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(31, 120f, 286f, 22.2f, false, false, 255, 0, 74, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(74, 462f, 38f, 22.3f, false, false, 255, 0, 62, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(73, 313f, 200f, 22.4f, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        if (xGameVar.Per2X == 1)
        {
            VSAnimation.instance.NorriliaAnimation(40, 21f, 110f, 22.5f, false, false, 255, 0, 101, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        }
        if (xGameVar.LevelCurrentMeter >= xGameVar.Stats_BestDistance)
        {
            xGameVar.Stats_BestDistance = (int)xGameVar.LevelCurrentMeter;
        }
        // The tallies are chained. Coins start counting only after distance finishes, and the
        // third counter only after the coin count finishes. For example, a distance of 800 over 80
        // steps adds 10 per call.
        if (this.compterStep(1, (int)xGameVar.LevelCurrentMeter, 80))
        {
            // A flag reaches 1 on the first call its tally completes. The block below sets it to
            // 2, and later increments move it past 1, so its sound and animation reset fire once.
            this.flag1++;
            if (this.compterStep(2, xGameVar.LevelCurrentCoin, 60))
            {
                this.flag2++;
                if (this.compterStep(3, xGameVar.LevelCurrentCoin, 30))
                {
                    this.flag3++;
                }
            }
        }
        VSAnimation.instance.NorriliaAnimation(8, 69f, 27f, 22.6f, false, false, 255, 0, 82, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation(8, 69f, 129f, 22.7f, false, false, 255, 0, 83, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        if (this.flag1 == 1)
        {
            VSAudio.instance.NorriliaPlaySound(13, 160f, 240f, xGameVar.Son);
            VSAnimation.instance.animControlTAB[82] = 0;
            this.flag1 = 2;
        }
        if (this.flag2 == 1)
        {
            VSAudio.instance.NorriliaPlaySound(14, 160f, 240f, xGameVar.Son);
            VSAnimation.instance.animControlTAB[83] = 0;
            this.flag2 = 2;
        }
        // Doubling applies only with Per2X set, and only once, when flag3 is 1. With 150 coins,
        // TotalCoins gains another 150 and LevelCurrentCoin becomes 300. Counter 2 now sees the
        // larger target and climbs from 150 toward 300 at 5 per call.
        if (xGameVar.Per2X == 1 && this.flag3 == 1)
        {
            xGameVar.TotalCoins += xGameVar.LevelCurrentCoin;
            xGameVar.LevelCurrentCoin *= 2;
            VSAudio.instance.NorriliaPlaySound(14, 160f, 240f, xGameVar.Son);
            VSAnimation.instance.animControlTAB[83] = 0;
            this.flag3 = 2;
        }
        this.alertviewFlag = true;
        // The Escape key acts like button 0 on the results screen.
        if (Input.GetKey(KeyCode.Escape))
        {
            Debug.Log("ESCAPE");
            VSGui.ButtonPressed(0);
        }
    }

    /// <summary>
    /// Advances counter cnt by v/f per call, clamps it at v and returns true once it gets there.
    /// For example, v 100 with f 30 adds about 3.33 per call and finishes after about 30 calls. A v
    /// of 0 returns true on the first call, so a zero distance starts the coin tally at once.
    /// </summary>
    private bool compterStep(int cnt, int v, int f)
    {
        this.incCompter[cnt] += (double)v / f;
        if (this.incCompter[cnt] >= v)
        {
            this.incCompter[cnt] = v;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ends the run or a bonus. With no bonus active, the game switches to animation mode 2 with
    /// the death animation taken from ss_cmap. With a bonus active, the mode is 1, music restarts
    /// for bonuses 1 to 3 and the bonus is cleared. Both paths clear hazards through DestroyAll.
    /// </summary>
    private void ValvavanGameOver()
    {
        if (xGameVar.ValvavanBonusActive == 0)
        {
            xGameVar.GameAnimation = 2;
            xGameVar.ValvavanDieAnimation = this.ss_cmap;
            this.DestroyAll();
        }
        else
        {
            xGameVar.GameAnimation = 1;
            this.DestroyAll();
            if (xGameVar.ValvavanBonusActive == 1)
            {
                this.PlayMusic();
            }
            if (xGameVar.ValvavanBonusActive == 2)
            {
                this.PlayMusic();
            }
            if (xGameVar.ValvavanBonusActive == 3)
            {
                this.PlayMusic();
            }
            xGameVar.ValvavanBonusActive = 0;
        }
    }

    /// <summary>
    /// Queues a pop-up entry with its text uppercased, using the keys norriliaAchievementsUpdate
    /// reads. It resets counters 515 and 516, which the front entry's fade also uses. Adding a new
    /// entry therefore restarts the timing of the pop-up already on screen.
    /// </summary>
    private void norriliaAchievementAdd(int animColor, string title, string subtitle1, string subtitle2, int thumbnailAnim)
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("animColor", animColor);
        dictionary.Add("title", title.ToUpper());
        dictionary.Add("subtitle1", subtitle1.ToUpper());
        dictionary.Add("subtitle2", subtitle2.ToUpper());
        dictionary.Add("thumbnailAnim", thumbnailAnim);
        VSAnimation.instance.animControlTAB[515] = 0;
        VSAnimation.instance.animControlTAB[516] = 0;
        this.achievementPool.Add(dictionary);
    }
}
