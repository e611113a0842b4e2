/*
 * Options screen for sound, music, language, credits and resetting the game. OnEnable turns the
 * full-screen option on and restarts the slide-in, and OnDisable turns it off again. The first
 * OnPostRender after enabling starts the credits music at the stored music volume. Update runs the
 * fixed buttons and asks for confirmation before a reset, and OnGUI writes each label with its
 * current value.
 */
using UnityEngine;
// ********************************************
// menu des options
// ********************************************
public class ValvavansLabsOptions : MonoBehaviour {
	/// <summary>
	/// Rows match the labels OnGUI draws: sound at y 73, music 112, language 152, credits 193, and
	/// the menu button at the lower right. VSGui.ButtonWithAction runs each action code.
	/// </summary>
	private VSButton[] buttons = new VSButton[5]{			
	    new VSButton(new Rect(255, 73, 100, 35),-4), 
		new VSButton(new Rect(255, 112, 100, 35),-5),
	    new VSButton(new Rect(255, 152, 150, 35),-3),
	    new VSButton(new Rect(160, 193, 150, 35),3),
	    new VSButton(new Rect(355, 250, 185, 60),0),
	}; 
	private int _apparition;
	/// <summary>
	/// Kept apart from buttons and checked with VSGui.Button, so its action -6 runs only after the
	/// player confirms.
	/// </summary>
	private VSButton resetGameButton = new VSButton(new Rect(130, 230,200, 35),-6);
	void OnEnable () {
		VSAnimation.instance.resetAllAnimControl ();
		OptionsFullScreen.Option_FullScreen_Active();
		_apparition = 39;
		// Reset so that OnPostRender sees 1 only on its first call after enabling.
		xGameVar.firstshow = 0;
	}
	void OnDisable(){
		OptionsFullScreen.Option_FullScreen_Desactive();
	}
	void OnPostRender () {
    	// xGameVar.firstshow is shared game state; music loads only when it first reaches 1, so
    	// later frames don't restart the track.
    	xGameVar.firstshow++;
    	if (xGameVar.firstshow == 1){
        VSAudio.instance.NorriliaLoadMusic("credits");
        VSAudio.instance.NorriliaVolumeMusic(xGameVar.Music);
        VSAudio.instance.NorriliaPlayMusic(true);
		}
		VSAnimation.instance.NorriliaAnimation(1,-1,1,0,false,false,255,0,1,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(13,-26,-66,1,false,false,255,0,2,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(27,600,176,2,true,false,255,0,3,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(14,-99,200,4,false,false,255,0,5,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(302,401,265,5,false,false,255,0,10,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);	
	}
	void Update () {
		if(_apparition<9)
        {
            _apparition = 9;
        }
		for(int i=0;i < buttons.Length;i++){
            VSGui.instance.ButtonWithAction(buttons[i]);
        }
		if(VSGui.instance.Button(resetGameButton)){
			// Cancel is the first alert button and OK the second, so only btn 1 passes the reset
			// action to VSGui.ButtonPressed.
			VSGui.instance.AlertView(2,VSLocalization.instance.TXTL("ALERTMESSAGE","REINITGAME"),VSLocalization.instance.TXTL("ALERTMESSAGE","REINITQUESTION"),delegate (int btn){ if (btn==1){VSGui.ButtonPressed(resetGameButton.action) ;}},VSLocalization.instance.TXTL("ALERTMESSAGE","CANCEL"),VSLocalization.instance.TXTL("ALERTMESSAGE","OK"));
			}
		// Without the clamp at the top, this would push the index below 8.
		_apparition--;
	}
	void OnGUI () {
       	if(Event.current.type.Equals(EventType.Repaint)){
			VSGui.instance.VSLabel(420+VSAnimation.instance.Apparition[_apparition],274,25,VSLocalization.instance.TXTL("VALVAVANLABS","MENU"));
			VSGui.instance.VSLabel(230,10+10,40,VSLocalization.instance.TXTL("OPTIONS","OPTIONS"),TextAnchor.MiddleCenter,new Color(1,1,0));
			VSGui.instance.VSLabel(215,75,30,VSLocalization.instance.TXTL("OPTIONS","SOUND"),TextAnchor.LowerRight,new Color(1,1,0));
			// A stored value of 0 shows OFF and any other value shows ON; music follows the same
			// rule.
			if(xGameVar.Son==0){
			VSGui.instance.VSLabel(255,75,30,VSLocalization.instance.TXTL("OPTIONS","OFF"),TextAnchor.LowerLeft,Color.white);
			}else{
			VSGui.instance.VSLabel(255,75,30,VSLocalization.instance.TXTL("OPTIONS","ON"),TextAnchor.LowerLeft,Color.white);	
			}
			VSGui.instance.VSLabel(215,115,30,VSLocalization.instance.TXTL("OPTIONS","MUSIC"),TextAnchor.LowerRight,new Color(1,1,0));
			if(xGameVar.Music==0){
			VSGui.instance.VSLabel(255,115,30,VSLocalization.instance.TXTL("OPTIONS","OFF"),TextAnchor.LowerLeft,Color.white);
			}else{
			VSGui.instance.VSLabel(255,115,30,VSLocalization.instance.TXTL("OPTIONS","ON"),TextAnchor.LowerLeft,Color.white);	
			}
			VSGui.instance.VSLabel(215,155,30,VSLocalization.instance.TXTL("OPTIONS","LANGUAGE"),TextAnchor.LowerRight,new Color(1,1,0));
			// The language name is looked up in the LANGUAGE list by xGameVar.GameLanguage.
			VSGui.instance.VSLabel(255,155,30,VSLocalization.instance.ATXTL("LANGUAGE",xGameVar.GameLanguage),TextAnchor.LowerLeft,Color.white);
			VSGui.instance.VSLabel(230,195,30,VSLocalization.instance.TXTL("OPTIONS","CREDITS"),TextAnchor.MiddleCenter,new Color(1,1,0));
			VSGui.instance.VSLabel(220,235,24,VSLocalization.instance.TXTL("OPTIONS","REINITIALISE"),TextAnchor.MiddleCenter,new Color(1,1,0));
		}
	}
}
