/*
 * Keeps infoBall active exactly while this panel is enabled.
 */
using UnityEngine;

public class PanelInfoUnloader : MonoBehaviour {

	public GameObject infoBall;

	void OnEnable () {
		infoBall.SetActive(true);
	}

	void OnDisable () {
		infoBall.SetActive(false);
	}
	
}
