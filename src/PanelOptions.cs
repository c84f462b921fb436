/*
 * Sets the two toggles from UIManager's static flags when shown, where 1 means on and any other
 * value off, and shows the banner ad only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelOptions : MonoBehaviour {
	
	public Toggle accelerometer;
	public Toggle autoScrollOn;

	void OnEnable () {
		if(UIManager.autoScrollOn == 1){
			autoScrollOn.isOn = true;
		}
		else{
			autoScrollOn.isOn = false;
		}

		if(UIManager.accelerometer == 1){
			accelerometer.isOn = true;
		}
		else{
			accelerometer.isOn = false;
		}
		
		GameManager.instance.GetAdMob().ShowBannerAd();
	}
	
	void OnDisable () {
		GameManager.instance.GetAdMob().HideBannerAd();
	}
}
