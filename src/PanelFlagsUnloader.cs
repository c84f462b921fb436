/*
 * Loads a sprite from Resources into each of forty flag images when the panel is enabled, and on
 * disable drops the sprites of buttons tagged "Flag" and asks Unity to unload unused assets. The
 * banner ad is shown in OnEnable and hidden in OnDisable, so it stays up only while the panel is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelFlagsUnloader : MonoBehaviour {

	/// <summary>
	/// The forty slots are assigned in the Inspector; OnEnable writes each one in order, so an
	/// unassigned slot throws there and stops the remaining loads and the banner call.
	/// </summary>
	public Image flag1;
	public Image flag2;
	public Image flag3;
	public Image flag4;
	public Image flag5;
	public Image flag6;
	public Image flag7;
	public Image flag8;
	public Image flag9;
	public Image flag10;
	public Image flag11;
	public Image flag12;
	public Image flag13;
	public Image flag14;
	public Image flag15;
	public Image flag16;
	public Image flag17;
	public Image flag18;
	public Image flag19;
	public Image flag20;
	public Image flag21;
	public Image flag22;
	public Image flag23;
	public Image flag24;
	public Image flag25;
	public Image flag26;
	public Image flag27;
	public Image flag28;
	public Image flag29;
	public Image flag30;
	public Image flag31;
	public Image flag32;
	public Image flag33;
	public Image flag34;
	public Image flag35;
	public Image flag36;
	public Image flag37;
	public Image flag38;
	public Image flag39;
	public Image flag40;

	void OnEnable(){
		// Each path is under a Resources folder; if no sprite exists at a path, Load returns null
		// and that image is left without a sprite. SetAllDirty makes the UI graphic rebuild with
		// the new sprite.
		flag1.sprite = Resources.Load<Sprite>("Sprites/Flags/US");
		flag1.SetAllDirty();
		flag2.sprite = Resources.Load<Sprite>("Sprites/Flags/USS");
		flag2.SetAllDirty();
		flag3.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag3.SetAllDirty();
		flag4.sprite = Resources.Load<Sprite>("Sprites/Flags/AU");
		flag4.SetAllDirty();
		flag5.sprite = Resources.Load<Sprite>("Sprites/Flags/BD");
		flag5.SetAllDirty();
		flag6.sprite = Resources.Load<Sprite>("Sprites/Flags/BR");
		flag6.SetAllDirty();
		flag7.sprite = Resources.Load<Sprite>("Sprites/Flags/CAE");
		flag7.SetAllDirty();
		flag8.sprite = Resources.Load<Sprite>("Sprites/Flags/CAF");
		flag8.SetAllDirty();
		flag9.sprite = Resources.Load<Sprite>("Sprites/Flags/CN");
		flag9.SetAllDirty();
		flag10.sprite = Resources.Load<Sprite>("Sprites/Flags/DE");
		flag10.SetAllDirty();
		flag11.sprite = Resources.Load<Sprite>("Sprites/Flags/ES");
		flag11.SetAllDirty();
		flag12.sprite = Resources.Load<Sprite>("Sprites/Flags/FR");
		flag12.SetAllDirty();
		flag13.sprite = Resources.Load<Sprite>("Sprites/Flags/HI");
		flag13.SetAllDirty();
		flag14.sprite = Resources.Load<Sprite>("Sprites/Flags/ID");
		flag14.SetAllDirty();
		flag15.sprite = Resources.Load<Sprite>("Sprites/Flags/IT");
		flag15.SetAllDirty();
		flag16.sprite = Resources.Load<Sprite>("Sprites/Flags/JP");
		flag16.SetAllDirty();
		flag17.sprite = Resources.Load<Sprite>("Sprites/Flags/KR");
		flag17.SetAllDirty();
		flag18.sprite = Resources.Load<Sprite>("Sprites/Flags/MX");
		flag18.SetAllDirty();
		flag19.sprite = Resources.Load<Sprite>("Sprites/Flags/MY");
		flag19.SetAllDirty();
		flag20.sprite = Resources.Load<Sprite>("Sprites/Flags/PH");
		flag20.SetAllDirty();
		flag21.sprite = Resources.Load<Sprite>("Sprites/Flags/PL");
		flag21.SetAllDirty();
		flag22.sprite = Resources.Load<Sprite>("Sprites/Flags/PT");
		flag22.SetAllDirty();
		flag23.sprite = Resources.Load<Sprite>("Sprites/Flags/RS");
		flag23.SetAllDirty();
		flag24.sprite = Resources.Load<Sprite>("Sprites/Flags/RU");
		flag24.SetAllDirty();
		flag25.sprite = Resources.Load<Sprite>("Sprites/Flags/SA");
		flag25.SetAllDirty();
		flag26.sprite = Resources.Load<Sprite>("Sprites/Flags/TH");
		flag26.SetAllDirty();
		flag27.sprite = Resources.Load<Sprite>("Sprites/Flags/TR");
		flag27.SetAllDirty();
		flag28.sprite = Resources.Load<Sprite>("Sprites/Flags/VN");
		flag28.SetAllDirty();
		// Slots 29 through 40 all load the same UK sprite.
		flag29.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag29.SetAllDirty();
		flag30.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag30.SetAllDirty();
		flag31.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag31.SetAllDirty();
		flag32.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag32.SetAllDirty();
		flag33.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag33.SetAllDirty();
		flag34.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag34.SetAllDirty();
		flag35.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag35.SetAllDirty();
		flag36.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag36.SetAllDirty();
		flag37.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag37.SetAllDirty();
		flag38.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag38.SetAllDirty();
		flag39.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag39.SetAllDirty();
		flag40.sprite = Resources.Load<Sprite>("Sprites/Flags/UK");
		flag40.SetAllDirty();

		// The banner is shown only after every flag is set; OnDisable hides it again.
		GameManager.instance.GetAdMob().ShowBannerAd();
	}

	void OnDisable () {
		// Passing true includes inactive children, so flag buttons that are currently hidden are
		// cleared as well.
		Button[] buttons = GetComponentsInChildren<Button>(true);

		for(int i = 0; i < buttons.Length; i++){
			// Only the button's own target image is touched, and only when the button's tag is
			// "Flag"; sprites on other images keep their references.
			if(buttons[i].gameObject.tag.Equals("Flag")){
				Resources.UnloadAsset(buttons[i].image.sprite);
				// The reference is cleared after UnloadAsset so nothing on the panel still points
				// at the unloaded sprite.
				buttons[i].image.sprite = null;
			}

		}
		// Runs after all references are cleared so the flag textures count as unused; the call
		// returns an AsyncOperation and finishes asynchronously.
		Resources.UnloadUnusedAssets();

		GameManager.instance.GetAdMob().HideBannerAd();
	}
	
}
