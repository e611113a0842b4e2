/*
 * Shows a horizontally scrollable row of themes, where owned themes can be chosen and the others
 * bought with coins. OnEnable sizes one hover button per entry of the localized GLABTHEMEARRAY
 * list and resets the scroll and the slide-in counter. OnPostRender draws the frames, icons and
 * selection marks, Update handles the fixed button, the drag zone and purchases, and OnGUI writes
 * names, prices and the coin total. State is shared through _menuScrolling, _apparition and
 * xGameVar.cTheme, GameLabsCurrentTheme and TotalCoins.
 */
using UnityEngine;
// ********************************************
// menu de selection des themes
// ********************************************
public class ValvavansLabsClothingTheme : MonoBehaviour {
	private VSButton[] scrollbuttons ;
	private VSButton[] buttons = new VSButton[1]{
	    new VSButton(new Rect(355, 270, 185, 60),1), 
	};
	/// <summary>
	/// Index into VSAnimation.instance.Apparition. It starts at 39 on enable, drops by one each
	/// Update and holds at 8 between frames once Update's clamp to 9 is reached.
	/// </summary>
	private int _apparition;
	/// <summary>
	/// Slot position to theme index: slot 1 shows theme 2 and slot 3 shows theme 1. Ownership,
	/// names and selection use the theme index, and GLABTHEMEPRICE uses the slot index. The
	/// localized count must not exceed these five entries.
	/// </summary>
	private int[] _translate = new int[5]{0, 2, 4, 1, 3};
	/// <summary>
	/// 1 marks a normal slot and 2 a coming-soon slot, which hover skips and which shows no price.
	/// It is also the alpha divisor, giving 255 or 127.
	/// </summary>
	private int[] _grisage = new int[5]{1, 1, 1, 1, 1};
	private float _menuScrolling;
	private float _lastMousePosX;
	private float _xDistance;
	private Rect mouseScrollZone = new Rect(-45, 70, 600, 200);
	void OnEnable () {
		VSAnimation.instance.resetAllAnimControl ();
		_apparition = 39;
		_menuScrolling = 0f;
		_xDistance = 0f;
		scrollbuttons = new VSButton[VSLocalization.instance.ATXTLCNT("GLABTHEMEARRAY")];
		for(int i = 0 ;i < scrollbuttons.Length;i++){
		// Slot i's left edge is 10 + 135 * i, so slot 4 sits at x 550; Update shifts these edges
		// by the scroll each frame.
		scrollbuttons[i] = new VSButton(new Rect(10+135*i,80,125,190),1);
		}	
	}
	void OnPostRender () {
		VSAnimation.instance.NorriliaAnimation(304,-31,-3,0,false,false,255,0,1,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(462,0,0,1,false,false,255,0,2,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(30,429,8,2,false,false,255,0,3,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(302,401,277,3,false,false,255,0,5,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		int theme;
		int i = -1; 
		for(int j = 0; j < VSLocalization.instance.ATXTLCNT("GLABTHEMEARRAY"); j++) { 
			theme = _translate [j];
			i++;
			if (_grisage [j] == 1) {
				// An unowned theme gets frame 307 and a second sprite at y 236 beside its price
				// label. An owned theme gets frame 390.
				if (xGameVar.cTheme [theme] == 0) {
					VSAnimation.instance.NorriliaAnimation (307, 10 + 135 * i + _menuScrolling + VSAnimation.instance.Apparition [_apparition], 84, 6, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 50 + theme,
						AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
					VSAnimation.instance.NorriliaAnimation (62, 14 + 135 * i + _menuScrolling + 80 + VSAnimation.instance.Apparition [_apparition], 236, 6, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 150 + theme,
						AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
				} else {
					VSAnimation.instance.NorriliaAnimation (390, 10 + 135 * i + _menuScrolling + VSAnimation.instance.Apparition [_apparition], 84, 6, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 50 + theme,
						AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
				}
			} else {
				// Coming-soon slots draw only frame 390, at half alpha.
				if (_grisage [j] == 2) {
					VSAnimation.instance.NorriliaAnimation (390, 10 + 135 * i + _menuScrolling + VSAnimation.instance.Apparition [_apparition], 84, 6, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 50 + theme,
						AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
				}
			}
			if (xGameVar.GameLabsCurrentTheme == theme) {
				VSAnimation.instance.NorriliaAnimation (391, 10 + 135 * i + _menuScrolling + VSAnimation.instance.Apparition [_apparition], 84, 6, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 50 + theme,
					AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
			}
			// Every theme icon comes from animation 200, with frame theme + 1, so theme 4 uses
			// frame 5.
			int iconFrame = theme + 1;
			VSAnimation.instance.NorriliaAnimationSolo (200, 10 + 135 * i + _menuScrolling + VSAnimation.instance.Apparition [_apparition], 84, 7, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 100 + theme,
				AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites, iconFrame);
			// The chosen theme also gets sprite 311, 86 to the right at y 63.
			if (xGameVar.GameLabsCurrentTheme == theme) {
				VSAnimation.instance.NorriliaAnimation (311, 10 + 135 * i + _menuScrolling + VSAnimation.instance.Apparition [_apparition] + 86, 63, 0, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 250 + theme,
					AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
			}
		} 
	}
	void Update () {
		// The clamp comes before the final decrement, so the drawing passes never index below 8.
		if(_apparition<9)
		{
			_apparition = 9;
		}
		for(int i=0;i < buttons.Length;i++){
			VSGui.instance.ButtonWithAction(buttons[i]);
		}
		int currentTheme = 0;     
		// Clicks count only when the scroll zone returns false. With five themes the limit is (5 -
		// 4) * 135 + 10 = 145.
		if(VSGui.instance.HorizontalScrollZone(mouseScrollZone,ref _menuScrolling, (VSLocalization.instance.ATXTLCNT("GLABTHEMEARRAY")-4)*135+10) == false){
		for(int i=0;i < scrollbuttons.Length;i++){
			if(VSGui.instance.HoverButton(scrollbuttons[i])){
				if (_grisage[i]== 2)
				{
					continue;
				}
				currentTheme= i;
				// An owned theme is selected directly. Otherwise the slot's price decides between
				// a purchase question and a notice.
				if(xGameVar.cTheme[_translate[i]]==1)
				{
					xGameVar.GameLabsCurrentTheme = _translate[i];
				}else{
					if(xGameVar.TotalCoins>=System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABTHEMEPRICE",i))){
						// The delegate captures currentTheme. Button 0 (OK) marks the theme owned,
						// subtracts the slot's price and selects the theme.
						VSGui.instance.AlertView(2,VSLocalization.instance.ATXTL("GLABTHEMEARRAY",_translate[currentTheme]),VSLocalization.instance.TXTL("ALERTMESSAGE","BUYQUESTION"),delegate (int btn){ if(btn==0){xGameVar.cTheme[_translate[currentTheme]]=1; xGameVar.TotalCoins -=System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABTHEMEPRICE",currentTheme)); xGameVar.GameLabsCurrentTheme = _translate[currentTheme];}},VSLocalization.instance.TXTL("ALERTMESSAGE","OK"),VSLocalization.instance.TXTL("ALERTMESSAGE","CANCEL"));
					}else{
						VSGui.instance.AlertView(1,VSLocalization.instance.TXTL("ALERTMESSAGE","NOTENOUGHCOINS"),string.Empty,delegate (int btn){},VSLocalization.instance.TXTL("ALERTMESSAGE","OK"),string.Empty);
					}
				}
				
			}
		}
		}
		for(int i=0;i<scrollbuttons.Length;i++)
		{
			// Repositioning after the hover test means hit-testing in this frame uses last frame's
			// offset.
			scrollbuttons[i].buttonRect.x = scrollbuttons[i].originX + _menuScrolling;
		}
		_apparition--;
	}
	void OnGUI () {
       	// Labels are drawn only on the Repaint event, once per frame.
       	if(Event.current.type.Equals(EventType.Repaint)){
			VSGui.instance.VSLabel(445+VSAnimation.instance.Apparition[_apparition],285,25,VSLocalization.instance.TXTL("VALVAVANLABS","BACK"));
			VSGui.instance.VSLabel(227,25-VSAnimation.instance.Apparition[_apparition],20,VSLocalization.instance.TXTL("VALVAVANLABSTITLE","THEME") );
			VSGui.instance.VSLabel(420,10-VSAnimation.instance.Apparition[_apparition],25,""+xGameVar.TotalCoins,TextAnchor.LowerRight);
			int theme;
			for(int i=0; i < scrollbuttons.Length; i++) {
				theme = _translate[i];
				if(_grisage[i]!=2){
					VSGui.instance.VSLabel(65+_menuScrolling+135*i+VSAnimation.instance.Apparition[_apparition],205,14,VSLocalization.instance.ATXTL("GLABTHEMEARRAY",theme));
				}else{
					VSGui.instance.VSLabel(65+_menuScrolling+135*i+VSAnimation.instance.Apparition[_apparition],205,14,VSLocalization.instance.comingSoon);
				}
				// The yellow price appears only for unowned, available themes and is read by slot
				// index.
				if(xGameVar.cTheme[theme]==0&& _grisage [i]!=2){	
					VSGui.instance.VSLabel(87+_menuScrolling+135*i+VSAnimation.instance.Apparition[_apparition],240,18,VSLocalization.instance.ATXTL("GLABTHEMEPRICE",i),TextAnchor.LowerRight,Color.yellow);
				}
			}
		}
	}
}
