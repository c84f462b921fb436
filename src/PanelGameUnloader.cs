/*
 * Stops all audio via the AudioManager whenever this game panel is disabled.
 */
using UnityEngine;

public class PanelGameUnloader : MonoBehaviour {

	private GameManager gManager;
	// Use this for initialization
	void Start () {
		gManager = GameManager.instance;
	}

	void OnDisable () {
		gManager.GetAudioManager().StopAll();
	}
}
