/*
 * Hides the premium button on enable once the PlayerPrefs key "Premium" is 1; nothing here shows
 * it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopControl : MonoBehaviour {
	
	public Button premiumButton;

	void OnEnable () {
		int premium = PlayerPrefs.GetInt("Premium");
		if(premium == 1){
			premiumButton.gameObject.SetActive(false);
		}
	}

}
