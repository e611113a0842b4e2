/*
 * Draws a side-scrolling scene: background layers moved by separate offsets, an extra sprite on
 * the Valvavan position, four wandering walkers and two rows of scrolled objects. Drawing goes
 * through VSAnimation.instance.NorriliaAnimation, with most positions shifted by eqx and eqy, and
 * many choices depend on xGameVar.GameLabsCurrentTheme. ShowObject and ShowObject2 each advance
 * their own offset, pass every entry to ShowMotor through the shared ss_ fields, and set CSSCN
 * before calling NewObject. kaddObject reads CSSCN to pick which object set a new entry is written
 * into.
 */
using UnityEngine;

public partial class GamePlay : MonoBehaviour {
	#region Floor Methods
	/// <summary>
	/// Draws animation 149 at the Valvavan position only when ValvavanBonusActive is 0 or 4 and
	/// GameLabsCurrentHead is 18; otherwise nothing is drawn.
	/// </summary>
	private void ShowBackClothing() {
		int hat = xGameVar.GameLabsCurrentHead;
		if(xGameVar.ValvavanBonusActive == 0 || xGameVar.ValvavanBonusActive == 4) {
			if(hat == 18) {
				VSAnimation.instance.NorriliaAnimation(149, (int)xGameVar.ValvavanPosX + eqx, (int)xGameVar.ValvavanPosY + eqy, 14, false, false, 255, 0, 472, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
			}
		}
	}
	private void DecoreBack() {
		pxb = xGameVar.InMoveMapBackScrX;
		pxb2 = xGameVar.InMoveMapBack2ScrX;
		pxf = xGameVar.InMoveMapScrX;
		pxi = xGameVar.InMoveMapFrontScrX;
		
		// These are reset on every call, so they never carry a value over between frames.
		StartBG1 = 0;
		StartBG2 = 0;
		StartBG3 = 0;
		StartBG4 = 0;
		
		// Each layer is drawn as two adjacent tiles: the entry at the current scroll index and the
		// next one. The B1 tiles sit 1400 apart and the B2 and B3 tiles sit 600 apart, so
		// MapScroll+1 must still be a valid index into its MapTab array.
		VSAnimation.instance.NorriliaAnimation(xGameVar.MapTabB1[xGameVar.MapScrollB1], -pxb + eqx, -50 + eqy, 0, false, false, 255, 0, 0, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(xGameVar.MapTabB1[xGameVar.MapScrollB1 + 1], -pxb + 1400 + eqx, -50 + eqy, 1, false, false, 255, 0, 1, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(xGameVar.MapTabB2[xGameVar.MapScrollB2], -pxb2 + eqx, 195 + eqy, 2, false, false, 255, 0, 2, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(xGameVar.MapTabB2[xGameVar.MapScrollB2 + 1], -pxb2 + 600 + eqx, 195 + eqy, 3, false, false, 255, 0, 3, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		// The theme overlays use fixed coordinates with no eqx or eqy, so they do not shift with
		// the other layers. The fourth argument rises from 0 to 10 across the calls in this
		// method.
		if (xGameVar.GameLabsCurrentTheme == 0) {
			VSAnimation.instance.NorriliaAnimation(209, -23, 212, 4, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 1) {
			VSAnimation.instance.NorriliaAnimation(263, -23, 212, 4, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 2) {
			VSAnimation.instance.NorriliaAnimation(265, -23, 212, 4, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 3) {
			VSAnimation.instance.NorriliaAnimation(209, -23, 212, 4, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 4) {
			VSAnimation.instance.NorriliaAnimation(265, -23, 212, 4, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		}

		// Theme 0 gets no overlay in this group or the last one.
		VSAnimation.instance.NorriliaAnimation(xGameVar.MapTabB3[xGameVar.MapScrollB3], -pxf + eqx, 195 + eqy, 5, false, false, 255, 0, 4, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(xGameVar.MapTabB3[xGameVar.MapScrollB3 + 1], -pxf + 600 + eqx, 195 + eqy, 6, false, false, 255, 0, 6, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		if (xGameVar.GameLabsCurrentTheme == 1) {
			VSAnimation.instance.NorriliaAnimation(263, -23, 212, 7, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 2) {
			VSAnimation.instance.NorriliaAnimation(265, -23, 212, 7, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 3) {
			VSAnimation.instance.NorriliaAnimation(265, -23, 212, 7, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 4) {
			VSAnimation.instance.NorriliaAnimation(265, -23, 212, 7, false, false, 128, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		}
		
		
		// The same B3 tile entries plus one are drawn at the same positions, giving a second
		// sprite over each B3 tile.
		VSAnimation.instance.NorriliaAnimation(1 + xGameVar.MapTabB3[xGameVar.MapScrollB3], -pxf + eqx, 195 + eqy, 8, false, false, 255, 0, 5, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(1 + xGameVar.MapTabB3[xGameVar.MapScrollB3 + 1], -pxf + 600 + eqx, 195 + eqy, 9, false, false, 255, 0, 7, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		if (xGameVar.GameLabsCurrentTheme == 1) {
			VSAnimation.instance.NorriliaAnimation(264, -23, 398, 10, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 2) {
			VSAnimation.instance.NorriliaAnimation(266, -23, 398, 10, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 3) {
			VSAnimation.instance.NorriliaAnimation(264, -23, 398, 10, false, false, 255, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		} else if(xGameVar.GameLabsCurrentTheme == 4) {
			VSAnimation.instance.NorriliaAnimation(264, -23, 398, 10, false, false, 64, 0, 99, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
		}
	}
	/// <summary>
	/// Walkers are moved and redrawn only when introScene is 1, but animation 290 at the end is
	/// drawn on every call.
	/// </summary>
	private void Passants() {
		if (xGameVar.introScene == 1) {
			ValvavanSpeed();
			int T;
			for (T = 0; T <= 3; T++) {
				
				// global pasants
				if (xGameVar.Freeze == 0) {
					// Direction 0 moves left by BSpeed plus the walker's speed, and direction 1 by
					// BSpeed minus it. With BSpeed 3 and speed 1, that is 4 per call for direction
					// 0 and 2 for direction 1.
					if (xGameVar.PassantDirection[T] == 0) {
						xGameVar.PassantPosX[T] -= xGameVar.BSpeed + xGameVar.PassantSpeed[T];
					}
					if (xGameVar.PassantDirection[T] == 1) {
						xGameVar.PassantPosX[T] -= xGameVar.BSpeed - xGameVar.PassantSpeed[T];
					}
					// Past x -350 the walker is recycled with a new type, direction and speed.
					// Themes 2 and 4 always give type 0, and any other theme keeps the old type.
					if (xGameVar.PassantPosX[T] < -350) {
						if (xGameVar.GameLabsCurrentTheme == 0) {
							xGameVar.PassantType[T] = PassantAnm[VSRAND2(0,9)];
						}
						
						if (xGameVar.GameLabsCurrentTheme == 1) {
							xGameVar.PassantType[T] = PassantAnm3[VSRAND2(0,9)];
						}
						
						if (xGameVar.GameLabsCurrentTheme == 2) {
							xGameVar.PassantType[T] = 0;
						}
						
						if (xGameVar.GameLabsCurrentTheme == 3) {
							xGameVar.PassantType[T] = PassantAnm2[VSRAND2(0,9)];
						}
						
						if (xGameVar.GameLabsCurrentTheme == 4) {
							xGameVar.PassantType[T] = 0;
						}
						xGameVar.PassantDirection[T] = VSRAND2(0,1);
						xGameVar.PassantSpeed[T] = 1;
						// Respawns off to the right at 600 plus a random amount from
						// VSRAND2(0,150).
						xGameVar.PassantPosX[T] = 600 + VSRAND2(0,150);
					}
				}
				// The direction passes as the bool argument, 1 giving true, and each walker uses
				// its own slot from 217 to 220.
				VSAnimation.instance.NorriliaAnimation(xGameVar.PassantType[T], xGameVar.PassantPosX[T], 278, 10.5f, System.Convert.ToBoolean(xGameVar.PassantDirection[T]), false, 255, 0, 217 + T, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
			}
			if (xGameVar.ValvavanBonusActive == 3) {
				VSAnimation.instance.NorriliaAnimation(208, 56, 216, 10.5f, false, false, 255, 0, 422, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
			}
		}
		
		VSAnimation.instance.NorriliaAnimation(290, 0, 0, 10.5f, false, false, 255, 0, 322, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
	}

	/// <summary>
	/// While not frozen, CScrollX drops by BSpeed per call. From 600 down past -600 is 1200 units,
	/// about 300 calls at BSpeed 4.
	/// </summary>
	private void ShowObject() {
		ValvavanSpeed();

		if (xGameVar.Freeze == 0) {
			xGameVar.CScrollX -= xGameVar.BSpeed;
		}

		int CT;
		for (CT = 0; CT <= 47; CT++) {
			
			// ShowMotor takes its input from these shared ss_ fields rather than from parameters,
			// so all of them must be set before each call.
			ss_cx = (int)xGameVar.CX[CT];
			ss_cy = (int)xGameVar.CY[CT];
			ss_cmap = xGameVar.CMapType[CT];
			ss_coinsactive = xGameVar.CoinsActive[CT];
			ss_cscrollx = (int)xGameVar.CScrollX;
			ss_canm = xGameVar.CANM[CT];
			ss_c = CT;
			ss_show = 1;
			ShowMotor();
		}
		
		// kaddObject fills the first object set while CSSCN is 0, so any kaddObject call made
		// after this point writes into CX, CY and the other first-set arrays.
		CSSCN = 0;
		
		// NewObject runs before the reset, so it still sees the offset below -600. The second test
		// is made after NewObject returns.
		if (xGameVar.CScrollX < -600) {
			NewObject();
		}
		if (xGameVar.CScrollX < -600) {
			xGameVar.CScrollX = 600;
		}
	}
	/// <summary>
	/// Same steps as ShowObject, but with CScrollX2, the second set of arrays, ss_show 2 and CSSCN
	/// 1.
	/// </summary>
	private void ShowObject2() {
		ValvavanSpeed();
		if (xGameVar.Freeze == 0) {
			xGameVar.CScrollX2 -= xGameVar.BSpeed;
		}

		int CT;
		for (CT = 0; CT <= 47; CT++) {

			ss_cx = (int)xGameVar.CX2[CT];
			ss_cy = (int)xGameVar.CY2[CT];
			ss_cmap = xGameVar.CMapType2[CT];
			ss_coinsactive = xGameVar.CoinsActive2[CT];
			ss_cscrollx = (int)xGameVar.CScrollX2;
			ss_canm = xGameVar.CANM2[CT];
			ss_c = CT;
			ss_show = 2;
			ShowMotor();
		}

		CSSCN = 1;

		if (xGameVar.CScrollX2 < -600) {
			NewObject();
		}
		if (xGameVar.CScrollX2 < -600) {
			xGameVar.CScrollX2 = 600;
		}
	}

	/// <summary>
	/// Stores one object in the set chosen by CSSCN; any CSSCN value other than 0 or 1 stores
	/// nothing.
	/// </summary>
	private void kaddObject(float cx, float cy, int canm, int cmaptype) {
		if (CSSCN == 0) {
			xGameVar.CX[xGameVar.CCount] = cx;
			xGameVar.CY[xGameVar.CCount] = cy;

			// Themes 1 to 4 replace the ids 67, 68, 90 and 91 with 273, 277, 281 and 285 plus the
			// theme number. With theme 2, 68 becomes 279. Theme 0 keeps the id.
			if (xGameVar.GameLabsCurrentTheme == 1) {
				if (canm == 67) canm = 274;
				if (canm == 68) canm = 278;
				if (canm == 90) canm = 282;
				if (canm == 91) canm = 286;
			}
			if (xGameVar.GameLabsCurrentTheme == 2) {
				if (canm == 67) canm = 275;
				if (canm == 68) canm = 279;
				if (canm == 90) canm = 283;
				if (canm == 91) canm = 287;
			}
			if (xGameVar.GameLabsCurrentTheme == 3) {
				if (canm == 67) canm = 276;
				if (canm == 68) canm = 280;
				if (canm == 90) canm = 284;
				if (canm == 91) canm = 288;
			}
			if (xGameVar.GameLabsCurrentTheme == 4) {
				if (canm == 67) canm = 277;
				if (canm == 68) canm = 281;
				if (canm == 90) canm = 285;
				if (canm == 91) canm = 289;
			}

			xGameVar.CANM[xGameVar.CCount] = canm;
			xGameVar.CMapType[xGameVar.CCount] = cmaptype;
			xGameVar.CoinsActive[xGameVar.CCount] = 0;
			// Only map type 1 marks the object as having active coins.
			if (cmaptype == 1) {
				xGameVar.CoinsActive[xGameVar.CCount] = 1;
			}
			// The write index wraps to 0 once it passes 50, so slots 0 to 50 are reused in turn,
			// the oldest first. The arrays need at least 51 entries.
			xGameVar.CCount++;
			if (xGameVar.CCount > 50) {
				xGameVar.CCount = 0;
			}
		}

		// Same steps for the second set, with its own counter CCount2 and the same theme remap.
		if (CSSCN == 1) {
			xGameVar.CX2[xGameVar.CCount2] = cx;
			xGameVar.CY2[xGameVar.CCount2] = cy;
			
			if (xGameVar.GameLabsCurrentTheme == 1) {
				if (canm == 67) canm = 274;
				if (canm == 68) canm = 278;
				if (canm == 90) canm = 282;
				if (canm == 91) canm = 286;
			}
			if (xGameVar.GameLabsCurrentTheme == 2) {
				if (canm == 67) canm = 275;
				if (canm == 68) canm = 279;
				if (canm == 90) canm = 283;
				if (canm == 91) canm = 287;
			}
			if (xGameVar.GameLabsCurrentTheme == 3) {
				if (canm == 67) canm = 276;
				if (canm == 68) canm = 280;
				if (canm == 90) canm = 284;
				if (canm == 91) canm = 288;
			}
			if (xGameVar.GameLabsCurrentTheme == 4) {
				if (canm == 67) canm = 277;
				if (canm == 68) canm = 281;
				if (canm == 90) canm = 285;
				if (canm == 91) canm = 289;
			}

			xGameVar.CANM2[xGameVar.CCount2] = canm;
			xGameVar.CMapType2[xGameVar.CCount2] = cmaptype;
			xGameVar.CoinsActive2[xGameVar.CCount2] = 0;
			if (cmaptype == 1) {
				xGameVar.CoinsActive2[xGameVar.CCount2] = 1;
			}
			xGameVar.CCount2++;
			if (xGameVar.CCount2 > 50) {
				xGameVar.CCount2 = 0;
			}
		}
	}
	#endregion
}
