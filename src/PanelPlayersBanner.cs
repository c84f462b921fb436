/*
 * Shows the banner ad while this panel is enabled and hides it when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelPlayersBanner : MonoBehaviour {

	void OnEnable () {
		GameManager.instance.GetAdMob().ShowBannerAd();
	}

	void OnDisable () {
		GameManager.instance.GetAdMob().HideBannerAd();
	}
	
}
