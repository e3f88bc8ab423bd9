/*
 * Lets the player pick a paint colour for the car chosen in the select-car window. Clicking a
 * colour already unlocked for that car applies it at once and disables the paint button. Clicking
 * a locked colour remembers it in temp_index, shows the price and enables the button. The paint
 * button spends 1000 diamonds to unlock and apply that remembered colour, or opens the shop with
 * shoptype 0 when diamonds are short.
 */
using UnityEngine;

public class X_UIPaintingCar : UIBaseWindow {
	public const int Paintingprice = 1000;
	public Color[] prepareColor;
	public GameObject BtnPainting;
	public GameObject[] BtnColorSelect;
	public UILabel PriceText;

	/// <summary>
	/// Refresh sets this from X_UISelectCar.selectCarIndex, so ShowWindow must run Refresh before
	/// any click reads it.
	/// </summary>
	int currentcarindex;
	int temp_index;
	int currentpaintIndex;
	
	//Exend UIBaseWindow
	#region Basic WindowData content

	public override void initWindowAwake ()
	{
		InitWindowData ();
		base.initWindowAwake ();
		AddBtnDelegateEvent (BtnPainting, Event_Click);
		for(int i=0;i<BtnColorSelect.Length;i++){
			AddBtnDelegateEvent(BtnColorSelect[i],Event_Click);
		}
	}
	public override void InitWindowData ()
	{
		base.InitWindowData ();
		windowData.uiwindowshowmode = UIResourceDefine.UIWindowShowMode.HideOther;
		windowData.uiwindowcollidermode = UIResourceDefine.UIWindowColliderMode.None;
		
	}
	#endregion
	#region OnClickEvent Function
	
	public void Event_Click (GameObject btn)
	{
		if (btn == BtnPainting) {

			// Exactly 1000 diamonds is enough, and the balance can drop to 0.
			if(X_GameData.PlayerDiamod>=Paintingprice){
				X_GameData.PlayerDiamod-=Paintingprice;
				X_GameData.SaveDiamond(X_GameData.PlayerDiamod);
				X_GameData.SaveCarColorUnlock(currentcarindex,temp_index,true);
				X_GameData.SaveCarColorIndex(currentcarindex,temp_index);
				Refresh(temp_index);
			}
			else{
				X_Shop.shoptype=0;
				UIManager.GetInstance().ShowWindow(UIResourceDefine.WindowID.WindowID_Shop);
			}
		}
		for(int i=0;i<BtnColorSelect.Length;i++){
			if(btn==BtnColorSelect[i]){
				if(X_GameData.CarColorUnlock[currentcarindex,i]){
					X_GameData.SaveCarColorIndex(currentcarindex,i);
					PriceText.text="0";
					BtnPainting.transform.GetComponent<UIButton>().isEnabled=false;
				}
				else {
					temp_index=i;
					PriceText.text=Paintingprice+"";
					BtnPainting.transform.GetComponent<UIButton>().isEnabled=true;
				}
				Refresh(i);
				ChangeCarModleColor();
			}
		}
		
		
	}
	void Refresh(int ColorIndex){
		
		currentcarindex=X_UISelectCar.selectCarIndex;
		// The loop runs over prepareColor, so BtnColorSelect needs at least as many entries, and
		// each button needs children named lock and hightlight.
		for(int i=0;i<prepareColor.Length;i++){
			BtnColorSelect[i].GetComponent<UISprite>().color=prepareColor[i];

			bool islock=X_GameData.CarColorUnlock[currentcarindex,i];
			// islock is true when the colour is unlocked, and in that case the lock icon is
			// hidden.
			if(islock){
				BtnColorSelect[i].transform.FindChild("lock").gameObject.SetActive(false);
			}
			else{
				BtnColorSelect[i].transform.FindChild("lock").gameObject.SetActive(true);
			}

			if(i==ColorIndex){
				BtnColorSelect[i].transform.FindChild("hightlight").gameObject.SetActive(true);
			}
			else{
				BtnColorSelect[i].transform.FindChild("hightlight").gameObject.SetActive(false);
			}
		}
	}
	void ChangeCarModleColor(){
	}
	#endregion
	
	//---------------------------------------
	//UI Logic Process
	#region UI Process


	
	public override void ShowWindow ()
	{
		NGUITools.SetActive (gameObject, true);
		IsLock = true;
		currentpaintIndex=X_UISelectCar.selectCarColorIndex;
		Refresh(currentpaintIndex);


	}

	public override void HideWindow (System.Action onComplete)
	{
		IsLock = true;
		base.HideWindow(onComplete);
		
	}


	public override void ResetWindow ()
	{
		base.ResetWindow ();
	}
	#endregion
}
