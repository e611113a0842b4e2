/*
 * Shows a horizontally scrollable row of heads and lets the player pick one or buy one. OnEnable
 * makes one hover button per entry of the localized GLABHEADARRAY list. OnPostRender draws each
 * slot's sprites, Update turns a hover into a selection or a purchase alert, and OnGUI writes the
 * names, prices and coin total. All three share _menuScrolling as the horizontal offset and
 * _apparition as the index into VSAnimation.instance.Apparition that gives the slide-in offset.
 * Ownership is kept in xGameVar.cHead, the chosen head in xGameVar.GameLabsCurrentHead and the
 * balance in xGameVar.TotalCoins.
 */
using UnityEngine;
// ********************************************
// menu de selection des tetes
// ********************************************
public class ValvavansLabsClothingHead : MonoBehaviour {
	private VSButton[] scrollbuttons ;
	/// <summary>
	/// A single fixed button at the lower right, under the label OnGUI draws from the VALVAVANLABS
	/// BACK text; VSGui.ButtonWithAction runs its action code 1.
	/// </summary>
	private VSButton[] buttons = new VSButton[1]{
	    new VSButton(new Rect(355, 270, 185, 60),1), 
	};
	/// <summary>
	/// Counts down once per Update from 39. Update lifts it back to 9 before decrementing, so
	/// between frames it settles at 8 and the slide-in offset stops changing.
	/// </summary>
	private int _apparition;
	/// <summary>
	/// Maps slot position to head index, so slot 1 shows head 2 and slot 17 shows head 1. Names,
	/// ownership and selection use the head index, while GLABHEADPRICE is read by slot position.
	/// The localized count must not exceed these 19 entries.
	/// </summary>
	private int[] _translate = new int[19]{0, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 1, 18};
	/// <summary>
	/// Per-slot state: 1 is a normal slot and 2 shows the slot as coming soon, which the hover test
	/// skips and which gets no price. The value also divides 255 for sprite alpha, so 1 gives 255
	/// and 2 gives 127.
	/// </summary>
	private int[] _grisage = new int[19]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
	private float _menuScrolling;
	private float _lastMousePosX;
	private float _xDistance;
	private Rect mouseScrollZone = new Rect(-45, 70, 600, 200);
	/// <summary>
	/// Rebuilds the slot buttons on every enable, so their count follows the current localized
	/// list, the row starts unscrolled and the slide-in restarts at 39.
	/// </summary>
	void OnEnable () {
		VSAnimation.instance.resetAllAnimControl ();
		_apparition = 39;
		_menuScrolling = 0f;
		_xDistance = 0f;
		scrollbuttons = new VSButton[VSLocalization.instance.ATXTLCNT("GLABHEADARRAY")];
		for(int i = 0 ;i < scrollbuttons.Length;i++){
		// Slots are 125 wide on a 135 step, so slot 3 starts at x 415; these left edges are the
		// origin that Update adds the scroll to.
		scrollbuttons[i] = new VSButton(new Rect(10+135*i,80,125,190),1);
		}	
	}
	void OnPostRender () {
		// Backdrop sprites drawn before the slots, at fixed positions that neither scroll nor
		// slide.
		VSAnimation.instance.NorriliaAnimation(304,-31,-3,0,false,false,255,0,1,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(462,0,0,1,false,false,255,0,2,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(30,429,8,2,false,false,255,0,3,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		VSAnimation.instance.NorriliaAnimation(302,401,277,3,false,false,255,0,5,AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
		int head;
		int i = -1; 
			// j is the slot position and i runs in step with it; head is the head index shown in
			// that slot.
			for(int j = 0; j < VSLocalization.instance.ATXTLCNT("GLABHEADARRAY"); j++) { 
				head = _translate [j];
				i++;
				if (_grisage [j] == 1) {
					// An unowned head gets frame 307 plus a second sprite at y 236, beside the
					// spot where OnGUI writes the price. An owned head gets frame 390.
					if (xGameVar.cHead [head] == 0) {
						VSAnimation.instance.NorriliaAnimation (307, 10 + 135 * i + _menuScrolling + VSAnimation.instance.Apparition [_apparition], 84, 6, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 50 + head,
							AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
						VSAnimation.instance.NorriliaAnimation (62, 14 + 135 * i + _menuScrolling + 80 + VSAnimation.instance.Apparition [_apparition], 236, 6, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 150 + head,
							AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
						} else {
							VSAnimation.instance.NorriliaAnimation (390, 10 + 135 * i + _menuScrolling + VSAnimation.instance.Apparition [_apparition], 84, 6, false, false, System.Convert.ToByte (255 / _grisage [j]), 0, 50 + head,
								AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
						}
				} else { 
					if (_grisage [j] == 2){
						VSAnimation.instance.NorriliaAnimation(390,10+135*i+_menuScrolling+VSAnimation.instance.Apparition[_apparition],84,6, false, false,System.Convert.ToByte(255/_grisage[j]),0,50+head,
						AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
					}
				}
				// The chosen head gets frame 391 over its slot.
				if(xGameVar.GameLabsCurrentHead==head)
				{
					VSAnimation.instance.NorriliaAnimation(391,10+135*i+_menuScrolling+VSAnimation.instance.Apparition[_apparition],84,6, false, false,System.Convert.ToByte(255/_grisage[j]),0,50+head,
					AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
				}
				int iconAnim = 308;
				int iconFrame = head+1;
				// Icons above frame 15 continue in animation 309. Head 17 gives frame 18, which
				// becomes frame 3 of 309, while head 14 stays on frame 15 of 308.
				if(iconFrame>15){
				iconFrame=iconFrame-15;
				iconAnim = 309;
				}
				VSAnimation.instance.NorriliaAnimationSolo(iconAnim,10+135*i+_menuScrolling+VSAnimation.instance.Apparition[_apparition],84,7, false, false,System.Convert.ToByte(255/_grisage[j]),0,100+head,
				AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites,iconFrame);
				if(xGameVar.GameLabsCurrentHead == head)
				{
					VSAnimation.instance.NorriliaAnimation(311,10+135*i+_menuScrolling+VSAnimation.instance.Apparition[_apparition]+86,63,0,false,false,System.Convert.ToByte(255/_grisage[j]),0,250+head,
					AssetsPipeline.instance.animInfo,AssetsPipeline.instance.sprites);
				}
			} 
	} 
	void Update () {
		// The clamp comes before the decrement at the end, so the index that OnPostRender and
		// OnGUI read never drops below 8.
		if(_apparition<9)
           {
                _apparition = 9;
           }
		for(int i=0;i < buttons.Length;i++){
            VSGui.instance.ButtonWithAction(buttons[i]);
        }
        int currentHead = 0;     
		 // Slot clicks are handled only when HorizontalScrollZone returns false. The scroll limit
		 // is (count - 4) * 135 + 10, which is 2035 for 19 heads.
		 if(VSGui.instance.HorizontalScrollZone(mouseScrollZone,ref _menuScrolling, (VSLocalization.instance.ATXTLCNT("GLABHEADARRAY")-4)*135+10) == false){
		for(int i=0;i < scrollbuttons.Length;i++){
            if(VSGui.instance.HoverButton(scrollbuttons[i])){
				if (_grisage[i]== 2){
					continue;
				}
				currentHead= i;
				// An owned head is selected at once. Otherwise the slot's GLABHEADPRICE is
				// compared with the coin total.
				if(xGameVar.cHead[_translate[i]]==1)
				{
					xGameVar.GameLabsCurrentHead = _translate[i];
				}else{
					if(xGameVar.TotalCoins>=System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABHEADPRICE",i))){
						// The delegate captures currentHead. On the first alert button (btn 0,
						// labelled OK) it marks the hovered head owned, subtracts the slot's price
						// and selects the head; cancel changes nothing.
						VSGui.instance.AlertView(2,VSLocalization.instance.ATXTL("GLABHEADARRAY",_translate[currentHead]),VSLocalization.instance.TXTL("ALERTMESSAGE","BUYQUESTION"),delegate (int btn){ if(btn==0){xGameVar.cHead[_translate[currentHead]]=1; xGameVar.TotalCoins -=System.Convert.ToInt32(VSLocalization.instance.ATXTL("GLABHEADPRICE",currentHead));xGameVar.GameLabsCurrentHead = _translate[currentHead];}},VSLocalization.instance.TXTL("ALERTMESSAGE","OK"),VSLocalization.instance.TXTL("ALERTMESSAGE","CANCEL"));
					}else{
						VSGui.instance.AlertView(1,VSLocalization.instance.TXTL("ALERTMESSAGE","NOTENOUGHCOINS"),string.Empty,delegate (int btn){},VSLocalization.instance.TXTL("ALERTMESSAGE","OK"),string.Empty);
					}
				}
					
				
            }
        }
		 }
		for(int i=0;i<scrollbuttons.Length;i++)
			{
				// This runs after the hover test, so clicks in this frame are tested at the
				// previous frame's scroll offset.
				scrollbuttons[i].buttonRect.x = scrollbuttons[i].originX + _menuScrolling;
			}
		_apparition--;
	}
	void OnGUI () {
       	// Drawing only on Repaint keeps the labels from being drawn again on layout and input
       	// events.
       	if(Event.current.type.Equals(EventType.Repaint)){
			// The back label slides in sideways with the Apparition offset, while the title and
			// coin total slide in vertically.
			VSGui.instance.VSLabel(445+VSAnimation.instance.Apparition[_apparition],285,25,VSLocalization.instance.TXTL("VALVAVANLABS","BACK"));
			VSGui.instance.VSLabel(227,25-VSAnimation.instance.Apparition[_apparition],20,VSLocalization.instance.TXTL("VALVAVANLABSTITLE","CLOTHINGHEAD"));
			VSGui.instance.VSLabel(420,10-VSAnimation.instance.Apparition[_apparition],25,""+xGameVar.TotalCoins,TextAnchor.LowerRight);
			int head;
			for(int i=0; i < scrollbuttons.Length; i++) {
				head = _translate[i];
				if(_grisage[i]!=2){
				VSGui.instance.VSLabel(65+_menuScrolling+135*i+VSAnimation.instance.Apparition[_apparition],205,14,VSLocalization.instance.ATXTL("GLABHEADARRAY",head));
				}else{
					VSGui.instance.VSLabel(65+_menuScrolling+135*i+VSAnimation.instance.Apparition[_apparition],205,14,VSLocalization.instance.comingSoon);
				}
				// The price shows in yellow only for unowned heads that are not coming soon. It is
				// read by slot index, as Update reads it.
				if(xGameVar.cHead[head]==0 && _grisage [i]!=2){	
					VSGui.instance.VSLabel(84+_menuScrolling+135*i+VSAnimation.instance.Apparition[_apparition],240,20,VSLocalization.instance.ATXTL("GLABHEADPRICE",i),TextAnchor.LowerRight,Color.yellow);
				}
			}
		}
	}
}
