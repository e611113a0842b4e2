using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// The run's fields and tables, the two rows of coins, obstacles and bonus items, the buttons, the
/// music and the mission checks that the other GamePlay files use.
/// </summary>
public partial class GamePlay : MonoBehaviour {
	public static GamePlay instance;
	public GameState gameState;

	private static System.Random random = new System.Random();

	// The run. newmap counts the patterns laid so far; CSSCN picks the row NewObject fills.
	private int newmap;
	private int CSSCN;
	private int musicSwitchIngame;
	private int MissileNoMap;
	private int MoveIntro;
	private int endScreenCalls;
	private int clothingtype;
	private int firsttouch, step, stepquake;
	private float gbx, gby;
	private float BSpeedCount;
	private int FlurrySkate, FlurrySuperValvavan, FlurryPooky;
	private bool fromRetry;

	// Drawing: the layer scrolls, the shake and the HUD texts.
	private float pxb, pxb2, pxf, pxi;
	private int StartBG1, StartBG2, StartBG3, StartBG4;
	private int Tremblement;
	private int eqx, eqy;
	private string meter, pieces, lasagnes;

	// What ShowObject hands ShowMotor for one slot; ss_show is the row, 1 or 2.
	private int ss_cx, ss_cy, ss_cmap, ss_coinsactive, ss_cscrollx, ss_canm, ss_c, ss_show;

	// Pause and end screen.
	private bool pauseMenuInit;
	private int ApparitionC;
	// Starts above 0, so the first pause screen's first frame already shows what is left.
	private int ShowMissionsText = 1;
	private double[] incCompter = new double[4];
	private int flag1, flag2, flag3;
	private bool alertviewFlag;

	// Missions and the achievement pop-up.
	private int StartLevel;
	private string missionSlotTitle;
	private List<Dictionary<string, object>> achievementPool = new List<Dictionary<string, object>>();
	private bool achievementDone;
	private int animColor, thumbnailAnim;
	private string title, subtitle1, subtitle2;
	private Color color;

	private VSButton _pauseButton = new VSButton(new Rect(430, 0, 50, 45), -2);
	private VSButton _skipIntroButton = new VSButton(new Rect(374, 276, 106, 44), -7);
	// Pause screen: menu, labs, resume. Update tests resume itself, so its action is never run.
	private VSButton[] guiButtons = new VSButton[]
	{
		new VSButton(new Rect(20, 255, 150, 60), 0),
		new VSButton(new Rect(204, 258, 150, 60), 1),
		new VSButton(new Rect(380, 255, 100, 65), 2)
	};
	// End screen: under the REPLAY, MENU and VALVAVANSLABS labels.
	private VSButton[] endScreenButtons = new VSButton[]
	{
		new VSButton(new Rect(320, 235, 150, 60), 13),
		new VSButton(new Rect(150, 265, 95, 45), 0),
		new VSButton(new Rect(0, 230, 150, 50), 1)
	};

	// Pixels a frame, read at JumpStart 1 to 56: the rise (Jump; Jump2 under bonus 2, Jump3 and
	// Jump4 under bonus 3) grows to 6, the fall (Down) speeds up from 1 to 10.
	private float[] Jump = Table(57, i => (float)Math.Min(6, 2 + i / 4));
	private float[] Jump2 = Table(57, i => (float)Math.Min(4, 2 + i / 8));
	private float[] Jump3 = Table(57, i => 3f);
	private float[] Jump4 = Table(57, i => 5f);
	private float[] Down = Table(57, i => (float)Math.Min(10, 1 + i / 3));
	// A shake 6 pixels wide that dies down by index 51; EarthQuake rests on 61.
	private int[] TremblementX = Table(62, i => Math.Max(0, 60 - i) / 10 * (i % 2 * 2 - 1));
	private int[] TremblementY = Table(62, i => Math.Max(0, 60 - i) / 10 * (i / 2 % 2 * 2 - 1));
	// The lasagne counter's x offset by frames since a pickup: it slides in from -150 over 30
	// frames, stays, and slides out again from frame 410.
	private int[] lasagnaApparition = Table(442, i => -5 * Math.Max(0, Math.Max(30 - i, i - 410)));
	// Background tiles, five ids a theme from 100 + 5 * theme: layers 1 and 2, layer 3 (its
	// detail is the next id), then layer 4. Theme 3's layer 3 is stored 114 lower, as
	// Init_AllLevels adds 114.
	private int[] MapNormalBG1 = Table(100, i => 100), MapNormalBG2 = Table(100, i => 101), MapNormalBG3 = Table(100, i => 102), MapNormalBG4 = Table(100, i => 104);
	private int[] MapT1_BG1 = Table(100, i => 105), MapT1_BG2 = Table(100, i => 106), MapT1_BG3 = Table(100, i => 107), MapT1_BG4 = Table(100, i => 109);
	private int[] MapT2_BG1 = Table(100, i => 110), MapT2_BG2 = Table(100, i => 111), MapT2_BG3 = Table(100, i => 112), MapT2_BG4 = Table(100, i => 114);
	private int[] MapT3_BG1 = Table(100, i => 115), MapT3_BG2 = Table(100, i => 116), MapT3_BG3 = Table(100, i => 117 - 114), MapT3_BG4 = Table(100, i => 119);
	private int[] MapT4_BG1 = Table(100, i => 120), MapT4_BG2 = Table(100, i => 121), MapT4_BG3 = Table(100, i => 122), MapT4_BG4 = Table(100, i => 124);
	// Passers-by of themes 0 (and 3 at the start of a run), 3 and 1.
	private int[] PassantAnm = { 132, 133, 134, 135, 136, 137, 132, 133, 134, 135 };
	private int[] PassantAnm2 = { 81, 82, 83, 84, 85, 81, 82, 83, 84, 85 };
	private int[] PassantAnm3 = { 86, 87, 88, 89, 86, 87, 88, 89, 86, 87 };
	// Mission picks 0 to 8: steps of 4 modulo 9 meet all nine before one comes back, so any six in
	// a row differ.
	private int[] RandomMission = Table(60, i => (i * 4 + 3) % 9);
	// The pop-up's alpha by its timer / 60: fades in, holds 255, fades out to 0 at 300. OnGUI
	// draws the pop-up twice a frame, so the read that drops it can land at 302.
	private int[] MSG_TRSP = Table(310, i => Math.Min(255, 16 * Math.Min(i, Math.Max(0, 300 - i))));

	private static T[] Table<T>(int length, Func<int, T> entry)
	{
		return Enumerable.Range(0, length).Select(entry).ToArray();
	}

	private void Awake()
	{
		instance = this;
		initMissions();
	}

	/// <summary>
	/// A random int from a to b, both included.
	/// </summary>
	private int VSRAND2(int a, int b)
	{
		return random.Next(a, b + 1);
	}

	/// <summary>
	/// Lays the next 600 pixels of the row CSSCN names: twelve coins, then from map 2 on an
	/// obstacle on the ground, now and then one in the air and a bonus item, and from map 4 on now
	/// and then a missile or flying pickup. While MissileNoMap is set only the coins are laid.
	/// </summary>
	private void NewObject()
	{
		newmap++;
		if (CSSCN == 0)
		{
			Array.Clear(xGameVar.CMapType, 0, 64);
			Array.Clear(xGameVar.CoinsActive, 0, 64);
			xGameVar.CCount = 0;
		}
		else
		{
			Array.Clear(xGameVar.CMapType2, 0, 64);
			Array.Clear(xGameVar.CoinsActive2, 0, 64);
			xGameVar.CCount2 = 0;
		}
		// On the ground (y 255), always so for the first map, or at a height the runner can fly to.
		int cy = newmap == 1 || VSRAND2(0, 1) == 0 ? 255 : VSRAND2(40, 200);
		for (int i = 0; i < 12; i++)
		{
			kaddObject(20 + i * 25, cy, 30, 1);
		}
		if (MissileNoMap == 1 || newmap < 2)
		{
			return;
		}
		// Map type 3 stands on the ground, 4 hangs in the air.
		kaddObject(VSRAND2(330, 380), 235, 67 + VSRAND2(0, 1), 3);
		if (VSRAND2(0, 1) == 0)
		{
			kaddObject(VSRAND2(430, 480), VSRAND2(20, 140), 90 + VSRAND2(0, 1), 4);
		}
		// Bonus items 75 to 78 start bonuses 1 to 4; map type 1 makes them collectable like coins.
		if (VSRAND2(0, 5) == 0)
		{
			kaddObject(550, VSRAND2(100, 220), 75 + VSRAND2(0, 3), 1);
		}
		if (newmap < 4 || VSRAND2(0, 1) == 0)
		{
			return;
		}
		for (int i = 0; i < 10; i++)
		{
			// Missiles are never switched off once flying: a slot is free again once its missile
			// has left the screen or been turned into a blast (366) by DestroyAll.
			if (xGameVar.MissileActive[i] == 0 || xGameVar.MissileX[i] < -100 || xGameVar.MissileANM[i] == 366)
			{
				xGameVar.MissileActive[i] = 1;
				xGameVar.MissileX[i] = 520;
				xGameVar.MissileY[i] = xGameVar.ValvavanPosY;
				xGameVar.MissileANM[i] = new int[] { 24, 25, 326, 448, 449, 465, 466, 328, 496 }[VSRAND2(0, 8)];
				VSAnimation.instance.animControlTAB[320 + i] = 0;
				return;
			}
		}
	}

	/// <summary>
	/// Draws one slot of a row from the ss_ fields and tests it against the runner's point: a coin
	/// is collected, a bonus item starts its bonus, an obstacle ends the run (or the bonus).
	/// </summary>
	private void ShowMotor()
	{
		// Empty slots and collected coins or bonus items are not drawn.
		if (ss_cmap == 0 || (ss_cmap == 1 && ss_coinsactive == 0))
		{
			return;
		}
		int lc = VSAnimation.instance.NorriliaAnimation2(ss_canm, ss_cscrollx + ss_cx, ss_cy, 12, false, false, 255, 0, (ss_show == 1 ? 152 : 252) + ss_c, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites, (int)xGameVar.ValvavanPosX + 37, (int)xGameVar.ValvavanPosY + 25, false);
		if (lc == 1 && xGameVar.GameAnimation == 1)
		{
			ValvavanGameOver();
		}
		// A bonus item is taken only while running normally with no bonus on.
		if (lc == 2 && (ss_canm == 30 || (xGameVar.GameAnimation == 1 && xGameVar.ValvavanBonusActive == 0)))
		{
			if (ss_show == 1)
			{
				xGameVar.CoinsActive[ss_c] = 0;
			}
			else
			{
				xGameVar.CoinsActive2[ss_c] = 0;
			}
			if (ss_canm == 30)
			{
				xGameVar.LevelCurrentCoin++;
				xGameVar.startCoins[0]++;
				xGameVar.startCoins[1]++;
				xGameVar.startCoins[2]++;
				VSAudio.instance.NorriliaPlaySound(1, 160, 240, xGameVar.Son);
				return;
			}
			int bonus = ss_canm - 74;
			xGameVar.ValvavanBonusActive = bonus;
			VSAnimation.instance.animControlTAB[97] = 0;
			VSAnimation.instance.animControlTAB[98] = 0;
			VSAnimation.instance.animControlTAB[431] = 0;
			VSAnimation.instance.animControlTAB[432] = 0;
			// Bonus 1 rides in state 7 under GameAnimation 5, where nothing hits; leaving state 7
			// puts GameAnimation back to 1.
			if (bonus == 1)
			{
				xGameVar.ValvavanMouvement = 7;
				xGameVar.GameAnimation = 5;
			}
			float[] uses = new float[][] { xGameVar.StartOdie, xGameVar.StartSuperSkate, xGameVar.StartSuperValvavan, xGameVar.StartPooky }[bonus - 1];
			uses[0]++;
			uses[1]++;
			uses[2]++;
			PlayMusic("bonus" + bonus);
		}
	}

	/// <summary>
	/// Pulls the coins of both rows within radius of the runner a fifth of the way toward its point
	/// each call, on top of keeping up with the scroll.
	/// </summary>
	private void attractionCoins(int radius)
	{
		Attract(xGameVar.CX, xGameVar.CY, xGameVar.CANM, xGameVar.CoinsActive, xGameVar.CScrollX, radius);
		Attract(xGameVar.CX2, xGameVar.CY2, xGameVar.CANM2, xGameVar.CoinsActive2, xGameVar.CScrollX2, radius);
	}

	private void Attract(float[] cx, float[] cy, int[] canm, int[] active, float scrollx, int radius)
	{
		for (int i = 0; i < 48; i++)
		{
			// Toward where the coin's 20 x 20 box is centred on the runner's point (x + 37, y + 25).
			float dx = xGameVar.ValvavanPosX + 27 - (scrollx + cx[i]);
			float dy = xGameVar.ValvavanPosY + 15 - cy[i];
			if (active[i] == 1 && canm[i] == 30 && dx * dx + dy * dy < radius * radius)
			{
				cx[i] += dx / 5 + xGameVar.BSpeed;
				cy[i] += dy / 5;
			}
		}
	}

	/// <summary>
	/// Loops the in-game music musicSwitchIngame (0 to 7) picks.
	/// </summary>
	private void PlayMusic()
	{
		PlayMusic("ingame" + musicSwitchIngame);
	}

	private void PlayMusic(string name)
	{
		VSAudio.instance.NorriliaLoadMusic(name);
		VSAudio.instance.NorriliaVolumeMusic(xGameVar.Music);
		VSAudio.instance.NorriliaPlayMusic(true);
	}

	/// <summary>
	/// Once all three missions are done, moves on to the next mission level (at most 9) and its
	/// three missions.
	/// </summary>
	private void MissionComplet()
	{
		if (xGameVar.Mission_Ok[0] == 1 && xGameVar.Mission_Ok[1] == 1 && xGameVar.Mission_Ok[2] == 1)
		{
			xGameVar.CurrentMission = Math.Min(9, xGameVar.CurrentMission + 1);
			initMissions();
		}
	}

	// The mission checks MissionALL calls, in the way of MxMeterSkate: val is the goal, val2 the
	// mission slot (0 to 2), and val3 1 keeps the counter from run to run where 0 starts it again.
	private void MxMeter(int val, int val2, int val3)
	{
		MxCount(xGameVar.startMeter, val, val2, val3);
	}

	private void MxMeterGround(int val, int val2, int val3)
	{
		MxCount(xGameVar.startMeterGround, val, val2, val3);
	}

	private void MxMeterUp(int val, int val2, int val3)
	{
		MxCount(xGameVar.startMeterUp, val, val2, val3);
	}

	private void MxCoins(int val, int val2, int val3)
	{
		MxCount(xGameVar.startCoins, val, val2, val3);
	}

	private void MxLasagne(int val, int val2, int val3)
	{
		MxCount(xGameVar.StartLasagna, val, val2, val3);
	}

	private void MxUseOdie(int val, int val2, int val3)
	{
		MxCount(xGameVar.StartOdie, val, val2, val3);
	}

	private void MxUsePooky(int val, int val2, int val3)
	{
		MxCount(xGameVar.StartPooky, val, val2, val3);
	}

	private void MxUseSuperValvavan(int val, int val2, int val3)
	{
		MxCount(xGameVar.StartSuperValvavan, val, val2, val3);
	}

	private void MxUseSuperSkate(int val, int val2, int val3)
	{
		MxCount(xGameVar.StartSuperSkate, val, val2, val3);
	}

	private void MxUseStartPlay(int val, int val2, int val3)
	{
		MxCount(xGameVar.StartPlay, val, val2, val3);
	}

	/// <summary>
	/// Done when a run ends (startEndFinishing 1) with a distance from val to val3 metres.
	/// </summary>
	private void MxMeterEndBetween(int val, int val2, int val3)
	{
		if (StartLevel == 1)
		{
			xGameVar.startEndFinishing[val2] = 0f;
		}
		else
		{
			MxDone(1, val2, xGameVar.LevelCurrentMeter >= val && xGameVar.LevelCurrentMeter <= val3 ? xGameVar.startEndFinishing[val2] : 0f);
		}
	}

	// Done when val items of the shop are owned besides item 0, which every player has.
	private void MxBuyHead(int val, int val2, int val3)
	{
		if (StartLevel == 0)
		{
			MxDone(val, val2, xGameVar.cHead.Skip(1).Sum());
		}
	}

	private void MxBuyBody(int val, int val2, int val3)
	{
		if (StartLevel == 0)
		{
			MxDone(val, val2, xGameVar.cBody.Skip(1).Sum());
		}
	}

	private void MxBuyFx(int val, int val2, int val3)
	{
		if (StartLevel == 0)
		{
			MxDone(val, val2, xGameVar.cSpecialFx.Skip(1).Sum());
		}
	}

	/// <summary>
	/// A new run (StartLevel 1) zeroes a counter kept for one run; later calls check it.
	/// </summary>
	private void MxCount(float[] counter, int val, int val2, int val3)
	{
		if (StartLevel == 1 && val3 == 0)
		{
			counter[val2] = 0f;
		}
		if (StartLevel == 0)
		{
			MxDone(val, val2, counter[val2]);
		}
	}

	/// <summary>
	/// Sets what is left of slot val2's goal val; once progress reaches it, marks the mission done,
	/// queues its pop-up and moves on if all three are done.
	/// </summary>
	private void MxDone(int val, int val2, float progress)
	{
		xGameVar.Remains[val2] = val - (int)progress;
		if (progress >= val)
		{
			xGameVar.Mission_Ok[val2] = 1;
			JsonData jsonData = VSLocalization.instance.ATXTL2(new string[] { "MISSIONS", "ARRAYMISSIONS" });
			missionSlotTitle = VSLocalization.instance.TXTL("MISSIONS", "MISSIONS") + " " + (val2 + 1);
			VSAudio.instance.NorriliaPlaySound(18, 160f, 240f, xGameVar.Son / 2);
			norriliaAchievementAdd(334, missionSlotTitle, (string)jsonData[xGameVar.Mission[val2] / 9][xGameVar.Mission[val2] % 9]["TITLE"], VSLocalization.instance.TXTL("MISSIONS", "COMPLETED"), 363);
			MissionComplet();
		}
	}
}
