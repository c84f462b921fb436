/*
 * Shows the flag for the current language on the main panel, reloading it on every enable, and on
 * Start also copies the small version of that flag into flagTextOrg.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMainUnloader : MonoBehaviour {

	public Image flag;
	public Texture2D flagTextOrg;

	// Use this for initialization
	void Start () {
		flag.sprite = Resources.Load<Sprite>("Sprites/Flags/"+ FlagsValues.SelectedLanguageToCountryCode(Localization.selectedLanguage));
		flag.SetAllDirty();
		SetFlagTexture();
	}
	
	void OnEnable(){
		flag.sprite = Resources.Load<Sprite>("Sprites/Flags/"+ FlagsValues.SelectedLanguageToCountryCode(Localization.selectedLanguage));
		flag.SetAllDirty();
	}
	
	private void SetFlagTexture (){
		Texture2D flagTextNew = Resources.Load<Texture2D>("Sprites/Flags/Small/"+ FlagsValues.SelectedLanguageToCountryCode(Localization.selectedLanguage));
		// Copies a 128 by 65 block from the small flag's origin to x 64, y 159 of flagTextOrg, so
		// flagTextOrg must be readable and at least 192 by 224 pixels (64 + 128, 159 + 65); Apply
		// uploads the change.
		flagTextOrg.SetPixels(64, 159, 128, 65, flagTextNew.GetPixels(0, 0, 128, 65));
		flagTextOrg.Apply();
		
		flagTextNew = null;
	}
}
