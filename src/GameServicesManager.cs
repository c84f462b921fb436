/*
 * Signs the player in to Google Play Games and reports a derived score to a leaderboard. Awake
 * activates the platform as Social.Active, and Start registers this manager with GameManager.
 */
using GooglePlayGames;
using UnityEngine;

public class GameServicesManager : MonoBehaviour {

	private GameManager gManager;
	
	void Awake() {
		PlayGamesPlatform.Activate();
	}
	void Start () {
		gManager = GameManager.instance;
		gManager.SetGameServices(this);
	}

	public void LogIn()
	{
		Social.localUser.Authenticate(success => {
			if (success) {
				// Posts TOTAL_SCORE × 10 × (coins + 10); for example, a total of 5 with 100 coins
				// gives 5 × 10 × 110 = 5500.
				PostScore(PlayersManager.TOTAL_SCORE * 10 * (gManager.coins + 10));
				ShowSpecLeaderboard();
			}
		});
	}
	
	public void LogOut()
	{
		((GooglePlayGames.PlayGamesPlatform) Social.Active).SignOut();
	}
	
	public void PostScore(int score)
	{
		// When the player is not signed in, nothing is posted and no error is raised.
		if (Social.localUser.authenticated) {
			// post score to the leaderboard 
			Social.ReportScore(score, Score.leaderboard_score, success => {
				return;
			});
		}
	}

	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}
	
	public void ShowSpecLeaderboard()
	{
		if (Social.localUser.authenticated)
		{
			((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI(Score.leaderboard_score);
		}
	}
}
