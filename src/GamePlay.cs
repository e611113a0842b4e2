/*
 * Runs one play session of a scrolling runner, keeping its state in the shared xGameVar fields and
 * in VSAnimation.instance.animControlTAB, whose slots act as per-object animation counters.
 * OnEnable clears the counters, resets the run through Init_AllLevels and checks missions once at
 * level start. Each frame, Update reads buttons, checks missions and moves gameState between
 * IN_GAME, IN_PAUSE, END_SCREEN and INIT_LEVEL. OnPostRender draws the scene in layers and
 * advances distance and speed for the current GameAnimation phase. OnGUI draws the text for that
 * state on top.
 */
using UnityEngine;
using LitJson;

public partial class GamePlay : MonoBehaviour {
	/// <summary>
	/// Resets the run: scroll offsets, the player at the lower limit, the light trail, the counters
	/// and the four background layers for the current theme. It then clears 64 coin slots, seeds 10
	/// passers-by and spawns two objects. It leaves gameState at IN_GAME.
	/// </summary>
	private void Init_AllLevels()
	{
		gameState = GameState.INIT_LEVEL;
		VSAnimation.instance.resetAllAnimControl();
		newmap = 0;
		xGameVar.InMoveMapScrPos = 0.0f;
		xGameVar.InMoveMapScrX = 0.0f;
		xGameVar.InMoveMapSpeed = 3.0f;
		xGameVar.InMoveMapBackScrPos = 0.0f;
		xGameVar.InMoveMapBackScrX = 0.0f;
		xGameVar.InMoveMapBack2ScrPos = 0.0f;
		xGameVar.InMoveMapBack2ScrX = 0.0f;
		xGameVar.InMoveMapFrontScrPos = 0.0f;
		xGameVar.InMoveMapFrontScrX = 0.0f;
		xGameVar.MissileCount = 0;
		xGameVar.LimiteUp = 0;
		xGameVar.LimiteDown = 248;
		xGameVar.ValvavanPosX = 50.0f;
		// The vertical range runs from LimiteUp 0 to LimiteDown 248, so the player starts at Y
		// 248.
		xGameVar.ValvavanPosY = xGameVar.LimiteDown;
		xGameVar.ValvavanMouvement = 0;
		xGameVar.ValvavanLightMaximum = 25;
		xGameVar.ValvavanLightCount = 0;
		xGameVar.ValvavanLightCountNew = 0;
		xGameVar.ValvavanLightMaximumNew = 3;
		xGameVar.Freeze = 0;
		// The bound uses <=, so slots 0 to ValvavanLightMaximum are cleared. With a maximum of 25
		// that is 26 slots, and the arrays must hold at least that many.
		for(int Lb_1=0;Lb_1<=xGameVar.ValvavanLightMaximum;Lb_1++)
		{
			xGameVar.ValvavanLightX[Lb_1]=-120;
			xGameVar.ValvavanLightY[Lb_1]=-120;
			xGameVar.ValvavanLightAnm[Lb_1]=372;
		}
		// Once the loop has parked every slot at -120, slot 0 alone is placed on the player.
		xGameVar.ValvavanLightX[0]=xGameVar.ValvavanPosX;
		xGameVar.ValvavanLightY[0]=xGameVar.ValvavanPosY;
		// Clears slots 0 to 511 so no counter carries over from the previous run, such as the
		// intro timer in slot 90 that Update compares with 12840.
		for(int Lb_1=0;Lb_1<=511;Lb_1++)
		{
			VSAnimation.instance.animControlTAB[Lb_1]=0;
		}
		xGameVar.LevelCurrentMeter = 0.0f;
		xGameVar.ValvavanMouvement = 0;
		xGameVar.JumpStart = 0;
		xGameVar.GameAnimation = 0;
		xGameVar.Lb_Theme = 0;
		xGameVar.ValvavanBonusActive = 0;
		// Copies 100 entries into each of the four layer tables from the set chosen by
		// GameLabsCurrentTheme. A theme outside 0 to 4 matches no branch and leaves MapTabB1 to B4
		// as they were.
		for(int Lb_1=0;Lb_1<100;Lb_1++)
		{
			if(xGameVar.GameLabsCurrentTheme==0)
			{
				xGameVar.MapTabB1[Lb_1]=MapNormalBG1[Lb_1];
				xGameVar.MapTabB2[Lb_1]=MapNormalBG2[Lb_1];
				xGameVar.MapTabB3[Lb_1]=MapNormalBG3[Lb_1];
				xGameVar.MapTabB4[Lb_1]=MapNormalBG4[Lb_1];
			}
			if(xGameVar.GameLabsCurrentTheme==1)
			{
				xGameVar.MapTabB1[Lb_1]=MapT1_BG1[Lb_1];
				xGameVar.MapTabB2[Lb_1]=MapT1_BG2[Lb_1];
				xGameVar.MapTabB3[Lb_1]=MapT1_BG3[Lb_1];
				xGameVar.MapTabB4[Lb_1]=MapT1_BG4[Lb_1];
			}
			if(xGameVar.GameLabsCurrentTheme==2)
			{
				xGameVar.MapTabB1[Lb_1]=MapT2_BG1[Lb_1];
				xGameVar.MapTabB2[Lb_1]=MapT2_BG2[Lb_1];
				xGameVar.MapTabB3[Lb_1]=MapT2_BG3[Lb_1];
				xGameVar.MapTabB4[Lb_1]=MapT2_BG4[Lb_1];
			}
			if(xGameVar.GameLabsCurrentTheme==3)
			{
				xGameVar.MapTabB1[Lb_1]=MapT3_BG1[Lb_1];
				xGameVar.MapTabB2[Lb_1]=MapT3_BG2[Lb_1];
				// Only theme 3 adds an offset while copying, and only to its third layer.
				xGameVar.MapTabB3[Lb_1]=MapT3_BG3[Lb_1]+114;
				xGameVar.MapTabB4[Lb_1]=MapT3_BG4[Lb_1];
			}
			if(xGameVar.GameLabsCurrentTheme==4)
			{
				xGameVar.MapTabB1[Lb_1]=MapT4_BG1[Lb_1];
				xGameVar.MapTabB2[Lb_1]=MapT4_BG2[Lb_1];
				xGameVar.MapTabB3[Lb_1]=MapT4_BG3[Lb_1];
				xGameVar.MapTabB4[Lb_1]=MapT4_BG4[Lb_1];
			}
		}
		xGameVar.MapScrollB1=0;
		xGameVar.MapScrollB2=0;
		xGameVar.MapScrollB3=0;
		xGameVar.MapScrollB4=0;
		xGameVar.LevelCurrentCoin = 0;
		xGameVar.ChangeSpeed=0;
		// Coin slot i owns animation counter 152+i, so the 64 coins clear slots 152 to 215.
		for(int Lb_1=0;Lb_1<64;Lb_1++)
		{
			xGameVar.CX[Lb_1]=0;
			xGameVar.CY[Lb_1]=0;
			xGameVar.CMapType[Lb_1]=0;
			xGameVar.CANM[Lb_1]=0;
			xGameVar.CoinsActive[Lb_1]=0;
			VSAnimation.instance.animControlTAB[152+Lb_1]=0;
		}
		// Themes 0 and 3 pick a random type from PassantAnm; the others use type 0. Direction 0
		// places the passer right of the screen from X 600, and direction 1 left of it from X
		// -100, each pushed a random 0 to 200 further out.
		for(int Lb_1=0;Lb_1<10;Lb_1++)
		{
			if(xGameVar.GameLabsCurrentTheme==0)
			{
				xGameVar.PassantType[Lb_1]=PassantAnm[VSRAND2(0,9)];
			}
			if(xGameVar.GameLabsCurrentTheme==1)
			{
				xGameVar.PassantType[Lb_1]=0;
			}
			if(xGameVar.GameLabsCurrentTheme==2)
			{
				xGameVar.PassantType[Lb_1]=0;
			}
			if(xGameVar.GameLabsCurrentTheme==3)
			{
				xGameVar.PassantType[Lb_1]=PassantAnm[VSRAND2(0,9)];
			}
			if(xGameVar.GameLabsCurrentTheme==4)
			{
				xGameVar.PassantType[Lb_1]=0;
			}
			xGameVar.PassantDirection[Lb_1]=VSRAND2(0,1);
			xGameVar.PassantSpeed[Lb_1] = 1;
			if(xGameVar.PassantDirection[Lb_1]==0)
			{
				xGameVar.PassantPosX[Lb_1]=600+VSRAND2(0,200);
			}
			if(xGameVar.PassantDirection[Lb_1]==1)
			{
				xGameVar.PassantPosX[Lb_1]=-100-VSRAND2(0,200);
			}
		}
		xGameVar.introScene = 0;
		xGameVar.CScrollX = 600;
		xGameVar.CScrollX2 = 1200;
		xGameVar.firstshow = 0;
		xGameVar.lasagneStart = 0;
		// CScrollX, CScrollX2 and CSSCN are all set before each NewObject call, so both calls see
		// this run's values.
		CSSCN=0;
		NewObject();
		CSSCN=1;
		NewObject();
		for(int Lb_1=0;Lb_1<10;Lb_1++)
		{
			xGameVar.MissileActive[Lb_1]=0;
		}
		// skipIntro counts level starts and is not reset here. Calls one to five give 1 to 5 and
		// keep the opening scene. The sixth gives 6, is clamped back to 5 and sets introScene 1,
		// so every later start goes straight to the walk-in.
		xGameVar.skipIntro++;
		if(xGameVar.skipIntro>5)
		{
			xGameVar.skipIntro=5;
			xGameVar.GameAnimation = 0;
			xGameVar.introScene = 1;
		}
		gameState = GameState.IN_GAME;
	}

	/// <summary>
	/// Called by Unity when the component is enabled; it starts a new run.
	/// </summary>
	private void OnEnable()
	{
		gameState = GameState.INIT_LEVEL;
		for(int i = 0 ; i < 512 ; i++) {
			VSAnimation.instance.animControlTAB[i]=0;
		}

		Init_AllLevels();

		// Steps through values 0 to 7 before PlayMusic: 7 becomes 8 and wraps to 0.
		musicSwitchIngame ++;
		if(musicSwitchIngame > 7) musicSwitchIngame = 0;
		PlayMusic();

		MissileNoMap = 0;
		// Written after Init_AllLevels cleared every slot, so this value survives into play.
		VSAnimation.instance.animControlTAB[430] = 3900;
		Tremblement = 60;
		xGameVar.Debug = 0;
		MoveIntro = 0;
		MissionStartLevel();
		xGameVar.Per2X = 0;
		endScreenCalls=0;
		pauseMenuInit = false;
	}

	/// <summary>
	/// Text is drawn only on Repaint, because Unity calls OnGUI several times per frame for layout
	/// and input events. The achievement pop-up below is drawn on every event.
	/// </summary>
	private void OnGUI()
	{
		if(Event.current.type.Equals(EventType.Repaint))
		{
			if (gameState == GameState.IN_GAME)
			{
				VSGui.instance.VSLabel(380, 5, 23, pieces, TextAnchor.MiddleRight, new Color(1, 1, 0), true);
				// The lasagne count is shifted right by lasagnaApparition[lasagneStart]; Missile
				// resets lasagneStart to 0 on a pickup.
				VSGui.instance.VSLabel(75 + lasagnaApparition[xGameVar.lasagneStart], 45, 30, lasagnes, TextAnchor.MiddleLeft, new Color(1, 1, 0));
				VSGui.instance.VSLabel(72, 8.5f, 25, meter, TextAnchor.MiddleRight, new Color(1, 1, 0));
				VSGui.instance.VSLabel(88.5f, 13, 17, "M", TextAnchor.MiddleRight, new Color(1, 1, 0));
				VSGui.instance.VSLabel(17, 27, 11, VSLocalization.instance.TXTL("HUD", "BEST") + " : " + xGameVar.Stats_BestDistance + "M", TextAnchor.MiddleLeft, Color.white);
			}
			else if (gameState == GameState.IN_PAUSE)
			{
				VSGui.instance.VSLabel(100, 15, 30, VSLocalization.instance.TXTL("PAUSE", "PAUSE"), TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(175, 47, 40, "1", TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(175, 111, 40, "2", TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(175, 175, 40, "3", TextAnchor.MiddleCenter, new Color(1, 1, 0));
				// ligne 1
				JsonData missionsTexts = VSLocalization.instance.ATXTL2(new string[]{"MISSIONS","ARRAYMISSIONS"});
				int ti = xGameVar.Mission[0] / 9;
				int tj = xGameVar.Mission[0] % 9;
				VSGui.instance.VSLabel(190, 45, 14, (string)missionsTexts[ti][tj]["TITLE"], TextAnchor.MiddleLeft, Color.white);
				// The subtitle shows only while ShowMissionsText is positive and work remains. Its
				// "%d" is replaced by the remaining count, so 120 left gives the subtitle with 120
				// in place.
				if(ShowMissionsText > 0 && xGameVar.Remains[0] > 0 ) {
					string lMsg = ((string)missionsTexts[ti][tj]["SUBTITLE"]).Replace("%d", System.Convert.ToString(xGameVar.Remains[0]));
					VSGui.instance.VSLabel(190, 71, 13, lMsg, TextAnchor.MiddleLeft, new Color(1, 1, 0));
				}
				// ligne 2
				ti = xGameVar.Mission[1] / 9;
				tj = xGameVar.Mission[1] % 9;
				VSGui.instance.VSLabel(190, 110, 14, (string)missionsTexts[ti][tj]["TITLE"], TextAnchor.MiddleLeft, Color.white);
				if(ShowMissionsText > 0 && xGameVar.Remains[1] > 0 ) {
					string lMsg = ((string)missionsTexts[ti][tj]["SUBTITLE"]).Replace("%d", System.Convert.ToString(xGameVar.Remains[1]));
					VSGui.instance.VSLabel(190, 135, 13, lMsg, TextAnchor.MiddleLeft, new Color(1, 1, 0));
				}
				// ligne 3
				ti = xGameVar.Mission[2] / 9;
				tj = xGameVar.Mission[2] % 9;
				VSGui.instance.VSLabel(190, 175, 14, (string)missionsTexts[ti][tj]["TITLE"], TextAnchor.MiddleLeft, Color.white);
				if(ShowMissionsText > 0 && xGameVar.Remains[2] > 0 ) {
					string lMsg = ((string)missionsTexts[ti][tj]["SUBTITLE"]).Replace("%d", System.Convert.ToString(xGameVar.Remains[2]));
					VSGui.instance.VSLabel(190, 200, 13, lMsg, TextAnchor.MiddleLeft, new Color(1, 1, 0));
				}
				// Infos générales
				string lMsgTitle = VSLocalization.instance.TXTL("MISSIONS","LEVEL")+" "+(xGameVar.CurrentMission+1);
				VSGui.instance.VSLabel(300, -3, 25, VSLocalization.instance.TXTL("MISSIONS","MISSIONS"), TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(300, 22, 20, lMsgTitle, TextAnchor.MiddleCenter, new Color(1, 1, 0));
				ShowMissionsDone(ApparitionC);
			}
			else if (gameState == GameState.END_SCREEN)
			{
				VSGui.instance.VSLabel(100, 25, 22, VSLocalization.instance.TXTL("ENDSCREEN","YOURDISTANCE"), TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(100, 60, 20, "" + (int)incCompter[1], TextAnchor.MiddleCenter, Color.white);
				VSGui.instance.VSLabel(25, 105, 12, VSLocalization.instance.TXTL("ENDSCREEN","BESTDISTANCE") + " : " + xGameVar.Stats_BestDistance, TextAnchor.MiddleLeft, Color.white);
				VSGui.instance.VSLabel(100, 130, 20, VSLocalization.instance.TXTL("ENDSCREEN","COINSCOLLECTED"), TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(100, 165, 20, "" + (int)incCompter[2], TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(110, 212, 9, VSLocalization.instance.TXTL("ENDSCREEN","CHECKOUTSHOP"), TextAnchor.MiddleCenter, new Color(0, 0, 0), false);
				VSGui.instance.VSLabel(335, 5, 30, VSLocalization.instance.TXTL("ENDSCREEN","MISSIONS"), TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(75, 250, 21, VSLocalization.instance.TXTL("ENDSCREEN","VALVAVANSLABS"), TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(115, 290, 14, "" + xGameVar.TotalCoins, TextAnchor.MiddleRight, new Color(1,1,0));
				VSGui.instance.VSLabel(197, 283, 25, VSLocalization.instance.TXTL("ENDSCREEN","MENU"), TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(395, 258, 30, VSLocalization.instance.TXTL("ENDSCREEN","REPLAY"), TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(220, 45, 30, "1", TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(220, 100, 30, "2", TextAnchor.MiddleCenter, new Color(1, 1, 0));
				VSGui.instance.VSLabel(220, 155, 30, "3", TextAnchor.MiddleCenter, new Color(1, 1, 0));
				ShowMissionsDone(ApparitionC);
			}
		}

		if (achievementDone)
		{
				VSAnimation.instance.NorriliaAnimation(animColor,119,8,0,false,false,255,0,515,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
				VSAnimation.instance.NorriliaAnimation(thumbnailAnim, 119, 8, 0, false, false, 255, 0, 516,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
				VSGui.instance.VSLabel(170, 12, 14, title, TextAnchor.MiddleLeft, color);
				VSGui.instance.VSLabel(168, 29, 9, subtitle1, TextAnchor.MiddleLeft, color);
				VSGui.instance.VSLabel(170, 40, 10, subtitle2, TextAnchor.MiddleLeft, color);
		}

		// On the end screen this sets ShowMissionsText to 1 before ShowMissions, so later calls
		// also draw the subtitles.
		if (gameState == GameState.END_SCREEN)
		{
			instance.ShowMissionsText = 1;
			ShowMissions();
		}
	}

	private void Update()
	{
		// Before the pause test, as OnGUI keeps advancing a pop-up shown over the pause screen.
		MissionTesting();
		norriliaAchievementsUpdate();
		if (gameState == GameState.IN_PAUSE)
		{
			// The pause screen handles its own three buttons; the third resumes play and clears
			// pauseMenuInit. The return skips the pause button and the intro handling below while
			// paused.
			VSGui.instance.ButtonWithAction(guiButtons[0]);
			VSGui.instance.ButtonWithAction(guiButtons[1]);
			if (VSGui.instance.Button(guiButtons[2]))
			{
				pauseMenuInit = false;
				gameState = GameState.IN_GAME;
			}
			return;
		}
		if (gameState == GameState.END_SCREEN)
		{
			// Action 13 sets fromRetry and moves to INIT_LEVEL before VSGui.ButtonPressed runs
			// with that same action. No return follows, so the pause button is still tested in
			// this frame.
			foreach (VSButton btn in endScreenButtons)
			{
				if (VSGui.instance.Button(btn))
				{
					if (btn.action == 13) {
						fromRetry = true;
						gameState = GameState.INIT_LEVEL;
					}
					VSGui.ButtonPressed(btn.action);
				}
			}
		}
		if (VSGui.instance.Button(_pauseButton))
		{
			gameState = GameState.IN_PAUSE;
		}
		// GAMEHOWTOPLAY is set to 1 once newmap passes 25, and is never set back here.
		if(xGameVar.GAMEHOWTOPLAY == 0 && newmap > 25) xGameVar.GAMEHOWTOPLAY = 1;
		// The opening scene ends when the skip button is pressed or the counter in slot 90 passes
		// 12840. Both paths zero slots 90, 97, 99 and 100, which the introScene 1 branch of
		// OnPostRender then drives from zero.
		if(xGameVar.GameAnimation == 0 && xGameVar.introScene==0) {
			if (VSGui.instance.Button(_skipIntroButton))  // Skip Intro
			{
				xGameVar.introScene = 1;
				VSAnimation.instance.animControlTAB[99]=0;
				VSAnimation.instance.animControlTAB[97]=0;
				VSAnimation.instance.animControlTAB[90]=0;
				VSAnimation.instance.animControlTAB[100]=0;
			}
			if(VSAnimation.instance.animControlTAB[90] > 12840) {
				xGameVar.introScene = 1;
				VSAnimation.instance.animControlTAB[99]=0;
				VSAnimation.instance.animControlTAB[97]=0;
				VSAnimation.instance.animControlTAB[90]=0;
				VSAnimation.instance.animControlTAB[100]=0;
			}
		}
	}

	/// <summary>
	/// Unity calls this after the camera renders. Layers are drawn back to front: back clothing,
	/// scenery, the phase's actors, front scenery, then the HUD. While paused, only PauseGame runs,
	/// so distance and speed stay frozen.
	/// </summary>
	void OnPostRender()
	{
		if (gameState == GameState.IN_PAUSE)
		{
			PauseGame();
			return;
		}

		ShowBackClothing();

		// Freeze 1 stops scenery scrolling and distance gain, but the actors are still drawn.
		if (xGameVar.Freeze == 0)
			DecoreMoteur();

		if(xGameVar.introScene==1)
			DecoreBack();

		// Phase 1 is normal running. Distance grows by BSpeed / 20 each render, so 0.15 at the
		// starting speed of 3. When ChangeSpeed passes 35 + BSpeed × 6, speed rises by 0.135; at
		// speed 3 that is after 53 units.
		if(xGameVar.GameAnimation == 1)
		{
			Passants();
			ShowObject();
			ShowObject2();
			Missile();
			ShowValvavan();
			ShowValvavanAnimation();
			xGameVar.BSpeed = xGameVar.InMoveMapSpeed;
			if(xGameVar.ValvavanBonusActive==2)
				xGameVar.BSpeed = 12;
			if (xGameVar.Freeze == 0)
			{
				xGameVar.LevelCurrentMeter += xGameVar.BSpeed / 20;
				xGameVar.ChangeSpeed += xGameVar.BSpeed / 20;
				SpeedMovement();
			}
			// The cast truncates first, so speeds from 3 to 3.99 add nothing to slot 100, and
			// speed 12 adds 90 per render.
			VSAnimation.instance.animControlTAB[100] += ((int)xGameVar.BSpeed - 3) * 10;
			if(xGameVar.ChangeSpeed > 35+xGameVar.BSpeed*60/10.0f)
			{
				xGameVar.InMoveMapSpeed += 0.135f;
				xGameVar.ChangeSpeed = 0;
			}
			// Caps speed at 15 and sets BSpeed to match in the same step.
			if(xGameVar.InMoveMapSpeed > 15) xGameVar.InMoveMapSpeed = xGameVar.BSpeed = 15;
		}

		// Phase 5 runs at a fixed speed of 10, adding 0.5 per render. ChangeSpeed does not grow
		// here, so speed does not ramp up.
		if(xGameVar.GameAnimation == 5)
		{
			Passants();
			ShowObject();
			ShowObject2();
			Missile();
			ShowValvavan();
			ShowValvavanAnimation();
			xGameVar.BSpeed = 10;
			if (xGameVar.Freeze == 0)
			{
				xGameVar.LevelCurrentMeter += xGameVar.BSpeed / 20;
				SpeedMovement();
			}
		}

		// Phases 2 and 3 draw ShowValvavanTouch in place of ShowValvavan. They still add distance
		// and ChangeSpeed from InMoveMapSpeed, but the ramp check is left to phase 1.
		if(xGameVar.GameAnimation == 2 || xGameVar.GameAnimation == 3)
		{
			Passants();
			ShowObject();
			ShowObject2();
			Missile();
			ShowValvavanAnimation();
			ShowValvavanTouch();
			if (xGameVar.Freeze == 0)
			{
				xGameVar.LevelCurrentMeter += xGameVar.InMoveMapSpeed / 20;
				xGameVar.ChangeSpeed += xGameVar.InMoveMapSpeed / 20;
				SpeedMovement();
			}
		}

		DecoreFront();

		if(xGameVar.GameAnimation == 0)
		{
			// Intro scene 0 plays two fixed animations on counters 90 and 91. In intro scene 1 the
			// player walks in from PosX-204, moving 3 per render. MoveIntro is 204 after 68
			// renders, which is not above 204; it is 207 after 69, which switches to phase 1.
			if (xGameVar.introScene == 0)
			{
				VSAnimation.instance.NorriliaAnimation(56,-11,0    ,4,false,false,255,0,90,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
				VSAnimation.instance.NorriliaAnimation(262,374,276 ,4,false,false,255,0,91,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
			}
			if(xGameVar.introScene == 1)
			{
				Passants();
				VSAnimation.instance.NorriliaAnimation(48,xGameVar.ValvavanPosX-204 + MoveIntro + eqx,xGameVar.ValvavanPosY + eqy  ,5,false,false,255,0,99,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
				VSAnimation.instance.NorriliaAnimation(50,xGameVar.ValvavanPosX-204 + MoveIntro + eqx,xGameVar.ValvavanPosY + eqy  ,5,false,false,255,0,100,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
				clothingtype = 55;
				ShowClothing();
				MoveIntro += 3;
				VSAnimation.instance.NorriliaAnimation(45,-69,212  ,6,false,false,255,0,90,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
				if(MoveIntro > 204) xGameVar.GameAnimation = 1;
			}
		}

		HUD();
		HUD_BEFORE_VALVAVAN();
		EarthQuake();

		// Phase 4 redraws the end screen on every render.
		if(xGameVar.GameAnimation == 4)
		{
			instance.ShowMissionsText = 1;
			EndScreen();
		}
	}

	/// <summary>
	/// Runs 10 missile slots. MissileActive 0 is idle, 1 is a warning drawn at X 395 on counter
	/// 320+i, and 2 is flying. Freeze 1 sets every slot back to 0.
	/// </summary>
	private void Missile()
	{
		for(int Lb_1=0;Lb_1<10;Lb_1++)
		{
			if(xGameVar.Freeze==1) xGameVar.MissileActive[Lb_1]=0;

			if(xGameVar.MissileActive[Lb_1]==1)
			{
				// Types 328 and 496 skip the warning and start flying at X 520 straight away.
				if(xGameVar.MissileANM[Lb_1]==328) {
					xGameVar.MissileX[Lb_1]=520;
					xGameVar.MissileActive[Lb_1]=2;
				}
				if(xGameVar.MissileANM[Lb_1]==496) {
					xGameVar.MissileX[Lb_1]=520;
					xGameVar.MissileActive[Lb_1]=2;
				}

				VSAnimation.instance.NorriliaAnimation(324,20+375,xGameVar.MissileY[Lb_1]+16,15,false,false,255,0,320+Lb_1,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);

				// MissileNoMap is shared by all slots. It is 1 only while the current slot's
				// counter is above 60 and newmap is at least 12, so the last slot processed
				// decides its value.
				if(VSAnimation.instance.animControlTAB[320+Lb_1] > 60)
				{
					if(newmap >= 12 ) MissileNoMap = 1;
					else MissileNoMap = 0;
				}
				else MissileNoMap = 0;

				if(xGameVar.MissileX[Lb_1] < 320)
				{
					xGameVar.MissileActive[Lb_1]=0;
					MissileNoMap = 0;
				}

				// Once the warning counter passes 6300, the counter is reset and the missile flies
				// from X 520. Types 24, 25 and 466 also play sounds 3 and 16.
				if(VSAnimation.instance.animControlTAB[320+Lb_1] > 6300)
				{
					MissileNoMap = 0;
					VSAnimation.instance.animControlTAB[320+Lb_1]=0;
					xGameVar.MissileX[Lb_1]=520;
					xGameVar.MissileActive[Lb_1]=2;
					if(xGameVar.MissileANM[Lb_1]==24) {
						VSAudio.instance.NorriliaPlaySound(3,160,240,xGameVar.Son);
						VSAudio.instance.NorriliaPlaySound(16,160,240,xGameVar.Son);
					}
					if(xGameVar.MissileANM[Lb_1]==25) {
						VSAudio.instance.NorriliaPlaySound(3,160,240,xGameVar.Son);
						VSAudio.instance.NorriliaPlaySound(16,160,240,xGameVar.Son);
					}
					if(xGameVar.MissileANM[Lb_1]==466) {
						VSAudio.instance.NorriliaPlaySound(3,160,240,xGameVar.Son);
						VSAudio.instance.NorriliaPlaySound(16,160,240,xGameVar.Son);
					}
				}

				// During the warning, every type but 25 and 466 moves 0.5 per render toward the
				// player's Y.
				if(xGameVar.MissileANM[Lb_1] != 25 && xGameVar.MissileANM[Lb_1] != 466)
				{
					if(xGameVar.ValvavanPosY<xGameVar.MissileY[Lb_1]) {
						xGameVar.MissileY[Lb_1]-=0.5f;
					}
					if(xGameVar.ValvavanPosY>xGameVar.MissileY[Lb_1]) {
						xGameVar.MissileY[Lb_1]+=0.5f;
					}
				}
			}

			if(xGameVar.MissileActive[Lb_1]==2)
			{
				// Each flying type has its own leftward step per render. Types not listed here do
				// not move.
				if(xGameVar.MissileANM[Lb_1]==25f)     xGameVar.MissileX[Lb_1]-=12;
				if(xGameVar.MissileANM[Lb_1]==328f) {
					xGameVar.MissileX[Lb_1]-=6;
					// Y = 50 + sin(X/2 degrees) × 100, so it swings from -50 to 150. At X 520 the
					// angle is 260°, giving Y ≈ 1.5; at X 340 it is 170°, giving Y ≈ 67.
					xGameVar.MissileY[Lb_1] = 50 +Mathf.Sin((xGameVar.MissileX[Lb_1]/2.0f)*Mathf.PI/180.0f)*100 ;
				}
				if(xGameVar.MissileANM[Lb_1]==496f) {
					xGameVar.MissileX[Lb_1]-=6;
					xGameVar.MissileY[Lb_1] = 50 +Mathf.Sin((xGameVar.MissileX[Lb_1]/2.0f)*Mathf.PI/180.0f)*100 ;
				}
				if(xGameVar.MissileANM[Lb_1]==329f)    xGameVar.MissileX[Lb_1]-=4;
				if(xGameVar.MissileANM[Lb_1]==326f)    xGameVar.MissileX[Lb_1]-=12;
				if(xGameVar.MissileANM[Lb_1]==24f)     xGameVar.MissileX[Lb_1]-=12;
				if(xGameVar.MissileANM[Lb_1]==466f)    xGameVar.MissileX[Lb_1]-=12;
				if(xGameVar.MissileANM[Lb_1]==449f)    xGameVar.MissileX[Lb_1]-=12;
				if(xGameVar.MissileANM[Lb_1]==448f)    xGameVar.MissileX[Lb_1]-=12;
				if(xGameVar.MissileANM[Lb_1]==465f)    xGameVar.MissileX[Lb_1]-=10;

				// The test point is the player position offset by +37 and +25. lc 1 calls
				// ValvavanGameOver, and lc 2 is a pickup; both act only in phase 1.
				int lc = VSAnimation.instance.NorriliaAnimation2((int)xGameVar.MissileANM[Lb_1],xGameVar.MissileX[Lb_1],xGameVar.MissileY[Lb_1],14.9f,false,false,255,0,320+Lb_1,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites,(int)xGameVar.ValvavanPosX + 37,(int)xGameVar.ValvavanPosY + 25,false);

				if(lc > 0)
				{
					if(lc == 1 && xGameVar.GameAnimation == 1) {
						ValvavanGameOver();
					}
					if(lc == 2 && xGameVar.GameAnimation == 1)
					{
						// A type-328 pickup adds a lasagne to the count and to all three
						// StartLasagna counters, resets slot 53 and turns into type 329. Type 329
						// moves at 4 per render and has no pickup branch, so it cannot be
						// collected twice.
						if(xGameVar.MissileANM[Lb_1]==328f) {
							xGameVar.MissileANM[Lb_1]=329;
							VSAnimation.instance.animControlTAB[320+Lb_1]=0;
							xGameVar.LasagneCount++;
							xGameVar.StartLasagna[0]++;
							xGameVar.StartLasagna[1]++;
							xGameVar.StartLasagna[2]++;
							xGameVar.lasagneStart = 0;
							VSAnimation.instance.animControlTAB[53]=0;
							VSAudio.instance.NorriliaPlaySound(9,160,240,xGameVar.Son);
						}
						if(xGameVar.MissileANM[Lb_1]==496f) {
							xGameVar.MissileANM[Lb_1]=329;
							VSAnimation.instance.animControlTAB[320+Lb_1]=0;
							xGameVar.Per2X = 1;
							VSAudio.instance.NorriliaPlaySound(9,160,240,xGameVar.Son);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// StartLevel is 0 for the per-frame check and 1 for the single check run from OnEnable. It is
	/// set before MissionALL, so the Mx checks run with that flag.
	/// </summary>
	public void MissionTesting()
	{
		StartLevel = 0;
		MissionALL();
	}

	private void MissionStartLevel()
	{
		StartLevel = 1;
		MissionALL();
	}

	/// <summary>
	/// For each of the three mission slots not yet marked done in Mission_Ok, calls the check for
	/// that slot's id with a target number and the slot index. Ids outside 0 to 44 match no branch.
	/// </summary>
	private void MissionALL()
	{
		for(int Lb_1=0;Lb_1<=2;Lb_1++)
		{
			int Lb_0 = xGameVar.Mission[Lb_1];
			if(xGameVar.Mission_Ok[Lb_1]==0)
			{
				if(Lb_0==0)  MxMeter(300,Lb_1,0);
				if(Lb_0==1)  MxMeterGround(75,Lb_1,0);
				if(Lb_0==2)  MxCoins(100,Lb_1,0);
				if(Lb_0==3)  MxUsePooky(1,Lb_1,0);
				if(Lb_0==4)  MxUseOdie(1,Lb_1,0);
				if(Lb_0==5)  MxUseSuperValvavan(1,Lb_1,0);
				if(Lb_0==6)  MxLasagne(1,Lb_1,0);
				if(Lb_0==7)  MxUseStartPlay(3,Lb_1,1);
				if(Lb_0==8)  MxUseSuperSkate(1,Lb_1,0);
				// 2
				if(Lb_0==9)  MxMeter(500,Lb_1,0);
				if(Lb_0==10) MxMeterGround(100,Lb_1,0);
				if(Lb_0==11) MxMeterSkate(300,Lb_1,0);
				if(Lb_0==12) MxLasagne(2,Lb_1,0);
				if(Lb_0==13) MxMeterUp(150,Lb_1,0);
				if(Lb_0==14) MxMeterSuperValvavan(300,Lb_1,1);
				if(Lb_0==15) MxCoins(150,Lb_1,0);
				if(Lb_0==16) MxUseOdie(3,Lb_1,1);
				// Mostly 0 or 1 go in the last place, but the MxMeterEndBetween ids pass a second
				// number there: 400, 999 and 1200.
				if(Lb_0==17) MxMeterEndBetween(200,Lb_1,400);
				// 3
				if(Lb_0==18) MxMeter(1000,Lb_1,0);
				if(Lb_0==19) MxMeterGround(150,Lb_1,0);
				if(Lb_0==20) MxMeterSkate(1000,Lb_1,1);
				if(Lb_0==21) MxMeter(5000,Lb_1,1);
				if(Lb_0==22) MxMeterEndBetween(600,Lb_1,999);
				if(Lb_0==23) MxCoins(200,Lb_1,0);
				if(Lb_0==24) MxCoins(500,Lb_1,1);
				if(Lb_0==25) MxBuyHead(2,Lb_1,0);
				if(Lb_0==26) MxLasagne(10,Lb_1,1);
				// 4
				if(Lb_0==27) MxMeter(2000,Lb_1,0);
				if(Lb_0==28) MxMeterGround(2000,Lb_1,1);
				if(Lb_0==29) MxMeterPooky(1000,Lb_1,1);
				if(Lb_0==30) MxBuyHead(4,Lb_1,0);
				if(Lb_0==31) MxBuyBody(2,Lb_1,0);
				if(Lb_0==32) MxCoins(1000,Lb_1,1);
				if(Lb_0==33) MxMeterUp(350,Lb_1,0);
				if(Lb_0==34) MxLasagne(25,Lb_1,1);
				if(Lb_0==35) MxBuyBody(1,Lb_1,0);
				// 5
				if(Lb_0==36) MxMeter(10000,Lb_1,1);
				if(Lb_0==37) MxMeterGround(5000,Lb_1,1);
				if(Lb_0==38) MxMeterEndBetween(1000,Lb_1,1200);
				if(Lb_0==39) MxMeterUp(2000,Lb_1,1);
				if(Lb_0==40) MxCoins(5000,Lb_1,1);
				if(Lb_0==41) MxBuyFx(2,Lb_1,0);
				if(Lb_0==42) MxMeterSkate(2000,Lb_1,1);
				if(Lb_0==43) MxMeterPooky(2000,Lb_1,1);
				if(Lb_0==44) MxUseSuperValvavan(5,Lb_1,1);
			}
		}
	}

	/// <summary>
	/// Works out BSpeed from InMoveMapSpeed, fixes it at 10 in phase 5, and in bonus states 2 and 3
	/// starts from 5 or 7 plus BSpeedCount. BSpeedCount grows by 0.0015 per call, so after 1000
	/// calls bonus state 2 gives 6.5.
	/// </summary>
	private void ValvavanSpeed()
	{
		xGameVar.BSpeed = xGameVar.InMoveMapSpeed;
		if(xGameVar.GameAnimation == 5)
		{
			xGameVar.BSpeed = 10;
		}
		if(xGameVar.ValvavanBonusActive==2)
		{
			xGameVar.BSpeed = 5+BSpeedCount;
			BSpeedCount += 0.0015f;
		}
		if(xGameVar.ValvavanBonusActive==3)
		{
			xGameVar.BSpeed = 7+BSpeedCount;
			BSpeedCount += 0.0015f;
		}
	}
}
