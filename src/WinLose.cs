/*
 * Fills the end-of-match scoreboard from the static PlayerOne and PlayerTwo state. SetScores first
 * resets every marker, name and trophy graphic, then writes names, two-digit scores and
 * missed-shot markers, putting the winner on the first scoreboard. The first flag marks the first
 * display of a result: only then are the whistle played, the total score and win/lose counters
 * updated and an interstitial shown, while later calls just repaint. Misses are counted as zero
 * entries in each shot array, and disabling the object blanks the score texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class WinLose : MonoBehaviour
{
	
	public Text scoreTextOne;
	public Text scoreTextTwo;
	public Button backButton;
	public Button homeButton;
	public GameObject thophy;
	public Image crashBall;
	public Image youWin;
	public Image youLose;
	public Sprite orangeButtonSprite;
	public Sprite grayButtonSprite;
	public Text playerOneName;
	public Text playerTwoName;
	public PlayerOne playerOne;
	public PlayerTwo playerTwo;

	public GameObject scoreboardTwo;
	public Image missed1One;
	public Image missed2One;
	public Image missed3One;
	public Image missed4One;
	public Image missed5One;
	
	public Image missed1Two;
	public Image missed2Two;
	public Image missed3Two;
	public Image missed4Two;
	public Image missed5Two;

	public AudioManager aManager;

	void Start ()
	{
	}
	
	/// <summary>
	/// Shows the first `missed` markers on the given scoreboard (1 is the first board, any other
	/// value the second) and hides the rest; a count below 1 or above 5 hides all five, so 6 misses
	/// shows none. The board is a display slot, not a player, since SetScores passes the winner as
	/// 1.
	/// </summary>
	private void SetMissed(int player,int missed){
		if(player == 1){
			switch (missed) {
			case 1:
				missed1One.gameObject.SetActive(true);
				missed2One.gameObject.SetActive(false);
				missed3One.gameObject.SetActive(false);
				missed4One.gameObject.SetActive(false);
				missed5One.gameObject.SetActive(false);
				break;
			case 2:
				missed1One.gameObject.SetActive(true);
				missed2One.gameObject.SetActive(true);
				missed3One.gameObject.SetActive(false);
				missed4One.gameObject.SetActive(false);
				missed5One.gameObject.SetActive(false);
				break;
			case 3:
				missed1One.gameObject.SetActive(true);
				missed2One.gameObject.SetActive(true);
				missed3One.gameObject.SetActive(true);
				missed4One.gameObject.SetActive(false);
				missed5One.gameObject.SetActive(false);
				break;
			case 4:
				missed1One.gameObject.SetActive(true);
				missed2One.gameObject.SetActive(true);
				missed3One.gameObject.SetActive(true);
				missed4One.gameObject.SetActive(true);
				missed5One.gameObject.SetActive(false);
				break;
			case 5:
				missed1One.gameObject.SetActive(true);
				missed2One.gameObject.SetActive(true);
				missed3One.gameObject.SetActive(true);
				missed4One.gameObject.SetActive(true);
				missed5One.gameObject.SetActive(true);
				break;
			default:
				missed1One.gameObject.SetActive(false);
				missed2One.gameObject.SetActive(false);
				missed3One.gameObject.SetActive(false);
				missed4One.gameObject.SetActive(false);
				missed5One.gameObject.SetActive(false);
				break;
				
			}
		}
		else{
			switch (missed) {
			case 1:
				missed1Two.gameObject.SetActive(true);
				missed2Two.gameObject.SetActive(false);
				missed3Two.gameObject.SetActive(false);
				missed4Two.gameObject.SetActive(false);
				missed5Two.gameObject.SetActive(false);
				break;
			case 2:
				missed1Two.gameObject.SetActive(true);
				missed2Two.gameObject.SetActive(true);
				missed3Two.gameObject.SetActive(false);
				missed4Two.gameObject.SetActive(false);
				missed5Two.gameObject.SetActive(false);
				break;
			case 3:
				missed1Two.gameObject.SetActive(true);
				missed2Two.gameObject.SetActive(true);
				missed3Two.gameObject.SetActive(true);
				missed4Two.gameObject.SetActive(false);
				missed5Two.gameObject.SetActive(false);
				break;
			case 4:
				missed1Two.gameObject.SetActive(true);
				missed2Two.gameObject.SetActive(true);
				missed3Two.gameObject.SetActive(true);
				missed4Two.gameObject.SetActive(true);
				missed5Two.gameObject.SetActive(false);
				break;
			case 5:
				missed1Two.gameObject.SetActive(true);
				missed2Two.gameObject.SetActive(true);
				missed3Two.gameObject.SetActive(true);
				missed4Two.gameObject.SetActive(true);
				missed5Two.gameObject.SetActive(true);
				break;
			default:
				missed1Two.gameObject.SetActive(false);
				missed2Two.gameObject.SetActive(false);
				missed3Two.gameObject.SetActive(false);
				missed4Two.gameObject.SetActive(false);
				missed5Two.gameObject.SetActive(false);
				break;
				
			}
		}
	}

	/// <summary>
	/// Call with first true only once per result, because that path changes the total score, the
	/// win/lose counters and PlayerPrefs.
	/// </summary>
	public void SetScores (bool first)
	{
		if(first){
			aManager.Play(AudioManager.SOUND_WISTLE);
			aManager.SetBackgroundClip(0);
		}
		// Everything is reset before branching, so a redraw does not keep markers, trophy or
		// labels from an earlier result.
		missed1One.gameObject.SetActive(false);
		missed2One.gameObject.SetActive(false);
		missed3One.gameObject.SetActive(false);
		missed4One.gameObject.SetActive(false);
		missed5One.gameObject.SetActive(false);
		
		missed1Two.gameObject.SetActive(false);
		missed2Two.gameObject.SetActive(false);
		missed3Two.gameObject.SetActive(false);
		missed4Two.gameObject.SetActive(false);
		missed5Two.gameObject.SetActive(false);
		
		youWin.gameObject.SetActive(false);
		youLose.gameObject.SetActive(false);
		thophy.SetActive(false);
		crashBall.gameObject.SetActive(false);
		
		scoreboardTwo.SetActive(false);

		// In one-player mode only the first name is set again, so the second name stays empty.
		playerOneName.text = string.Empty;
		playerTwoName.text = string.Empty;

		if(first){
			// Int32.Parse throws a FormatException if playerOneScore is not a whole number; the
			// sum is saved under "TotalScore".
			PlayersManager.TOTAL_SCORE += Int32.Parse(PlayerOne.playerOneScore);
			PlayerPrefs.SetInt("TotalScore",PlayersManager.TOTAL_SCORE);
		}

		// A one-player game fills only the first scoreboard.
		if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_ONE_PLAYER) {
			// The second scoreboard stays hidden from the reset above.
			playerOneName.text = PlayerOne.playerName;
			FormatScoreString(scoreTextOne, PlayerOne.score);
			SetMissed(1,ExtractMissed(PlayerOne.missed));
		}
		else {
			scoreboardTwo.SetActive(true);
			
			// The winner is decided by score, then by fewer misses, else it is a draw; at 3 to 3
			// with 1 miss against 2, the third branch makes player one the winner.
			bool playerOneWins = PlayerOne.score > PlayerTwo.score;

			if (playerOneWins)
			{
				if(first){
					LocalStats.WIN=LocalStats.WIN+1;
				}
				playerOneName.text = PlayerOne.playerName;
				// Against the CPU the opponent is shown as "CPU" whatever PlayerTwo.playerName
				// holds.
				if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
					playerTwoName.text = "CPU";
				else
					playerTwoName.text = PlayerTwo.playerName;
				FormatScoreString(scoreTextOne, PlayerOne.score);
				SetMissed(1,ExtractMissed(PlayerOne.missed));
				FormatScoreString(scoreTextTwo, PlayerTwo.score);
				SetMissed(2,ExtractMissed(PlayerTwo.missed));
				
				// In every decided match both result images, the trophy and the crash ball are
				// shown.
				youWin.gameObject.SetActive(true);
				youLose.gameObject.SetActive(true);
				
				thophy.SetActive(true);
				
				crashBall.gameObject.SetActive(true);
			}
			else if (PlayerOne.score < PlayerTwo.score) {
				if(first){
					// Wins and losses are counted from player one's side.
					LocalStats.LOSE=LocalStats.LOSE+1;
				}
				playerTwoName.text = PlayerOne.playerName;
				if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
					playerOneName.text = "CPU";
				else
					playerOneName.text = PlayerTwo.playerName;
				FormatScoreString(scoreTextOne, PlayerTwo.score);
				SetMissed(1,ExtractMissed(PlayerTwo.missed));
				FormatScoreString(scoreTextTwo, PlayerOne.score);
				SetMissed(2,ExtractMissed(PlayerOne.missed));
				
				youWin.gameObject.SetActive(true);
				youLose.gameObject.SetActive(true);
				
				
				thophy.SetActive(true);
				
				crashBall.gameObject.SetActive(true);
			}
			else if(ExtractMissed(PlayerOne.missed) < ExtractMissed(PlayerTwo.missed)){
				if(first){
					LocalStats.WIN=LocalStats.WIN+1;
				}
				playerOneName.text = PlayerOne.playerName;
				if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
					playerTwoName.text = "CPU";
				else
					playerTwoName.text = PlayerTwo.playerName;
				FormatScoreString(scoreTextOne, PlayerOne.score);
				SetMissed(1,ExtractMissed(PlayerOne.missed));
				FormatScoreString(scoreTextTwo, PlayerTwo.score);
				SetMissed(2,ExtractMissed(PlayerTwo.missed));
				
				youWin.gameObject.SetActive(true);
				youLose.gameObject.SetActive(true);

				thophy.SetActive(true);
				
				crashBall.gameObject.SetActive(true);
			}
			else if(ExtractMissed(PlayerOne.missed) > ExtractMissed(PlayerTwo.missed)){
				if(first){
					LocalStats.LOSE=LocalStats.LOSE+1;
				}
				playerTwoName.text = PlayerOne.playerName;
				if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
					playerOneName.text = "CPU";
				else
					playerOneName.text = PlayerTwo.playerName;
				FormatScoreString(scoreTextOne, PlayerTwo.score);
				SetMissed(1,ExtractMissed(PlayerTwo.missed));
				FormatScoreString(scoreTextTwo, PlayerOne.score);
				SetMissed(2,ExtractMissed(PlayerOne.missed));
				
				youWin.gameObject.SetActive(true);
				youLose.gameObject.SetActive(true);

				thophy.SetActive(true);
				
				crashBall.gameObject.SetActive(true);
			}
			else {
				// Equal score and equal misses: no counter changes, and the trophy, crash ball and
				// result images stay hidden.
				Debug.Log("EVEN SCORE");
				thophy.SetActive (false);
				crashBall.gameObject.SetActive(false);
				playerOneName.text = PlayerOne.playerName;
				if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
					playerTwoName.text = "CPU";
				else
					playerTwoName.text = PlayerTwo.playerName;
				FormatScoreString(scoreTextOne, PlayerOne.score);
				SetMissed(1,ExtractMissed(PlayerOne.missed));
				FormatScoreString(scoreTextTwo, PlayerTwo.score);
				SetMissed(2,ExtractMissed(PlayerTwo.missed));
			}


		}	
		
		if(first){
			// The interstitial is shown only on the first display, not on redraws.
			GameManager.instance.GetAdMob().ShowInterstitial();
		}
		
	}
	/// <summary>
	/// Counts entries equal to 0; any other value is a shot not missed, so {1,0,1,0,1} gives 2, an
	/// empty array gives 0 and a null array throws.
	/// </summary>
	public int ExtractMissed(int[] shoots){
		int total = 0;
		for(int i = 0; i < shoots.Length; i++){
			if(shoots[i] == 0){
				total++;
			}
			
		}
		return total;
	}
	
	/// <summary>
	/// Pads one-character results with a leading zero: 7 becomes "07", 12 stays "12", and -3 is
	/// already two characters so it stays "-3".
	/// </summary>
	private void FormatScoreString (Text text, int points)
	{
		string p = points.ToString ();
		if (p.Length < 2)
			text.text = "0" + p;
		else
			text.text = p;
	}
	
	/// <summary>
	/// Only the score texts are blanked; names and markers stay until the next SetScores resets
	/// them.
	/// </summary>
	void OnDisable ()
	{
		ClearScoreboards ();
	}
	
	public void ClearScoreboards (){
		scoreTextOne.text = string.Empty;
		scoreTextTwo.text = string.Empty;
	}
}
