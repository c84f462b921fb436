/*
 * Shows the current player's score, always padded to two digits, on three TextMesh displays. It
 * subscribes to EventManager events in OnEnable and removes the handlers in OnDisable: ball-ready
 * shows the active player's score, game-start clears to "00" and shows the active camera type, and
 * game-leave stops score sounds and sets the global GAME_LEAVED flag.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Scoreboard : MonoBehaviour {

	public TextMesh display;
	public TextMesh displayLeft;
	public TextMesh displayRight;
	private AudioManager aManager;
	private GameManager gManager;
	public Text activeCamera;
    bool canPlay;
    // Use this for initialization
    void Start () {
		gManager = GameManager.instance;
		aManager = gManager.GetAudioManager ();
    }
	
	private void OnEnable(){
        EventManager.onBallReady += EventManager_OnBallReady;
        EventManager.onGameStart += EventManager_OnGameStart;
        EventManager.onGameLeaved += EventManager_OnGameLeaved;
    }

	void EventManager_OnBallReady ()
	{
		// ACTIVE_PLAYER equal to 1 selects player one; any other value, not only 2, shows player
		// two's score.
		if(PlayersManager.ACTIVE_PLAYER == 1)
			DisplayScore (PlayerOne.score);
		else
			DisplayScore (PlayerTwo.score);
	}

	public void DisplayScore(int score){
		FormatScoreString (score);
	}

	void EventManager_OnGameStart ()
	{
        ClearScoreboard ();
        activeCamera.text = CameraManager.activeCameraType.ToString();
    }

    void EventManager_OnGameLeaved()
    {
        canPlay = false;
        GameManager.GAME_LEAVED = true;
    }

    private void OnDisable(){
        EventManager.onBallReady -= EventManager_OnBallReady;
        EventManager.onGameStart -= EventManager_OnGameStart;
        EventManager.onGameLeaved -= EventManager_OnGameLeaved;
    }

	public void ClearScoreboard(){
		FormatScoreString (0);
	}	

	public void PlayScoreSound(int sound){
        // Plays only when soundOn is 0 and canPlay is true; canPlay starts false and the leave
        // handler sets it false again.
        if(GameManager.soundOn == 0 && canPlay)
            aManager.PlayScoreSound (sound);
	}

	private void FormatScoreString(int points){
		string value = points.ToString ();
        // Pads one-character strings with a leading zero, so 7 shows "07" and 12 shows "12"; -5
        // already has two characters and stays "-5".
        if(value.Length < 2)
        {
            display.text = "0" + value;
            displayLeft.text = "0" + value;
            displayRight.text = "0" + value;
        }else
        {
            display.text = value;
            displayLeft.text = value;
            displayRight.text = value;
        }
    }
}
