/*
 * Keeps the player's shot and match counters in static fields and shows them on a stats panel.
 * GameManager.LoadSettings fills the counters from PlayerPrefs, and SaveLocalStats writes them
 * back under the same keys.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

public class LocalStats : MonoBehaviour {

	public Text oneText;
	public Text twoText;
	public Text threeText;
	public Text missedText;
	public Text winText;
	public Text loseText;

	public static int THREES = 0;
	public static int TWOS = 0;
	public static int ONES = 0;
	public static int MISSED = 0;
	public static int WIN = 0;
	public static int LOSE = 0;
	
	[UsedImplicitly]
	void OnEnable()
	{
		// Texts are refreshed each time the panel is enabled, and a banner ad stays shown while it
		// is open; OnDisable hides it again.
		oneText.text = ONES.ToString();
		twoText.text = TWOS.ToString();
		threeText.text = THREES.ToString();
		missedText.text = MISSED.ToString();
		winText.text = WIN.ToString();
		loseText.text = LOSE.ToString();
		
		GameManager.instance.GetAdMob().ShowBannerAd();
	}
	
	[UsedImplicitly]
	void OnDisable()
	{
		GameManager.instance.GetAdMob().HideBannerAd();
	}
	
	public static void SaveLocalStats()
	{
		PlayerPrefs.SetInt("Threes", THREES);
		PlayerPrefs.SetInt("Twos", TWOS);
		PlayerPrefs.SetInt("Ones", ONES);
		PlayerPrefs.SetInt("Missed", MISSED);
		PlayerPrefs.SetInt("Win", WIN);
		PlayerPrefs.SetInt("Lose", LOSE);

		PlayerPrefs.Save();
	}
}
