/*
 * Caches the screen height relative to 800 pixels and can pick a banner height from screen size.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMode : MonoBehaviour {
	
	public Button optionsButton;
	public Button shareButton;
	public Button localStatsButton;

	private float heigtRatio;

	void Awake(){
		heigtRatio  = Screen.height/800f;
	}

	void OnEnable () {
	}

	void OnDisable () {
	}

	private int CalculateBannerHeight(){
		// The density factor is dpi / 160 rounded; at 480 dpi it is 3, so a 1920-pixel-high screen
		// is at most 720 × 3 = 2160 and gets 50 × 3 = 150.
		if (Screen.height <= 400 * Mathf.RoundToInt(Screen.dpi / 160f))
			return 32  * Mathf.RoundToInt(Screen.dpi / 160f);
		else if (Screen.height <= 720 * Mathf.RoundToInt(Screen.dpi / 160f))
			return 50 * Mathf.RoundToInt(Screen.dpi / 160f);
		else
			return 90 * Mathf.RoundToInt(Screen.dpi / 160f);
	}
}
