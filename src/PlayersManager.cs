/*
 * Routes the game's global events to the two player objects and tracks which player is active and
 * which game mode is running. OnEnable subscribes handlers to EventManager's static events and
 * OnDisable removes them. SetPlayers records the mode, makes player one active and names the
 * players. Each shot then flows through onPinDownCalculated, which may trigger a newspaper effect,
 * passes the pin count to the active player's Shoot and returns the ball; onEndTurn,
 * onSwitchPlayer and onBallReady then hand the turn over and restyle the board. CURRENT_GAME_MODE
 * and ACTIVE_PLAYER are static, so other scripts such as the position map read them directly.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class PlayersManager : MonoBehaviour
{
    // game types (modes)
    public const int GAME_TYPE_ONE_PLAYER = 0;
    public const int GAME_TYPE_TWO_PLAYERS = 1;
    public const int GAME_TYPE_VS_CPU = 2;
    public const int GAME_TYPE_TOURNAMENT = 3;                      // TOURNAMENT

    /// <summary>
    /// Written here only by SetPlayers; static, so other scripts such as PositionManager read it
    /// without a reference to this object.
    /// </summary>
    public static int CURRENT_GAME_MODE;                            //za odredivanje trenutnog game mod

    public Button equ, mapButton;
    public PlayerOne playerOne;
    public PlayerTwo playerTwo;

    private GameManager gameManager;
    public Player player;

    /// <summary>
    /// Holds 1 or 2; any other value falls through the default cases, and the shot handler treats
    /// it as player two.
    /// </summary>
    public static int ACTIVE_PLAYER = 1, TOTAL_SCORE;

    public static int ShowNewsPaperFor;

    void Start()
    {
        // Cached in Start, so the handlers that use gameManager need Start to have run before
        // their events fire.
        gameManager = GameManager.instance;
    }

    void OnEnable()
    {
        EventManager.onPinDownCalculated += EventManager_onPinDownCalculated;
        EventManager.onSwitchPlayer += EventManager_onSwitchPlayer;
        EventManager.onGameStart += EventManager_OnGameStart;
        EventManager.onBallReady += EventManager_OnBallReady;
        EventManager.onGameLeaved += EventManager_OnGameLeaved;
        EventManager.onGameEnd += EventManager_onGameEnd;
        EventManager.onEndTurn += EventManager_OnEndTurn;
    }

    /// <summary>
    /// Only two-player and vs-CPU games pass the turn on; in one-player and tournament games the
    /// same player keeps shooting.
    /// </summary>
    private void EventManager_OnEndTurn(int activePlayer)
    {
        if (CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS || CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU) {
            EventManager.TriggerSwitchPlayer(activePlayer);
        }
    }

    private void EventManager_onGameEnd()
    {
        
    }

    void EventManager_OnGameLeaved() {
        // Stats are saved before the camera and player are reset and gameActive is cleared.
        LocalStats.SaveLocalStats();
        Debug.Log("GAME LEAVED");
        GameManager.instance.GetCameraManager().Reset();
        GameManager.instance.EnablePlayer(false);
        Player.gameActive = false;
    }

    /// <summary>
    /// If the chosen player has already finished, the other player is made active, but its camera
    /// and ball colour are not set in this call. Example: activePlayer 1 with PLAYER_ONE_FINISHED
    /// true leaves ACTIVE_PLAYER at 2 and changes nothing else.
    /// </summary>
    void SwitchPlayersScoreBoard(int activePlayer) {
        ACTIVE_PLAYER = activePlayer;
        Debug.Log("Active Player: " + ACTIVE_PLAYER);

        // switch player
        switch (ACTIVE_PLAYER)
        {
            case 1:
                if (PlayerOne.PLAYER_ONE_FINISHED) {
                    ACTIVE_PLAYER = 2;
                } else {
                    CameraManager.activeCameraType = playerOne.GetActiveCamera();
                    // The camera button label shows the name of the player's stored camera type.
                    gameManager.GetUIManager().buttonCameraText.text = CameraManager.activeCameraType.ToString();
                    playerOne.SetBallColor();     
                }
                break;
            case 2:
                if (PlayerTwo.PLAYER_TWO_FINISHED) {
                    ACTIVE_PLAYER = 1;
                } else {
                    CameraManager.activeCameraType = playerTwo.GetActiveCamera();
                    gameManager.GetUIManager().buttonCameraText.text = CameraManager.activeCameraType.ToString();
                    playerTwo.SetBallColor();
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stores the number only; the scoreboard is restyled later, when the ball is ready.
    /// </summary>
    void EventManager_onSwitchPlayer(int activePlayer)
    {
        ACTIVE_PLAYER = activePlayer;
    }

    /// <summary>
    /// Two-player and tournament pass false as the second argument for player two, vs-CPU passes
    /// true; an unknown mode sets only the mode and the active player.
    /// </summary>
    public void SetPlayers(int gameMode) {

        CURRENT_GAME_MODE = gameMode;
        ACTIVE_PLAYER = 1;

        switch (gameMode)
        {
            case GAME_TYPE_ONE_PLAYER:
                playerOne.SetPlayer(gameManager.GetUIManager().GetPlayerOneName());
            break;
            case GAME_TYPE_TWO_PLAYERS:
                playerOne.SetPlayer(gameManager.GetUIManager().GetPlayerOneName());
                playerTwo.SetPlayer(gameManager.GetUIManager().GetPlayerTwoName(), false);
            break;
            case GAME_TYPE_VS_CPU:
                playerOne.SetPlayer(gameManager.GetUIManager().GetPlayerOneName());
                playerTwo.SetPlayer(gameManager.GetUIManager().GetPlayerTwoName(), true);
            break;
            case GAME_TYPE_TOURNAMENT:
                playerOne.SetPlayer(gameManager.GetUIManager().GetPlayerOneName());
                playerTwo.SetPlayer(gameManager.GetUIManager().GetPlayerTwoName(), false);
            break;
            default:
            break;
        }
    }

    void EventManager_OnGameStart()
    {
        // Every game starts with player one, whatever the previous game left.
        ACTIVE_PLAYER = 1;

        gameManager.GetAudioManager().SetBackgroundClip(DifficultyManager.DIFFICULTY);

        GameManager.gamePaused = false;

        // The rim scanner statics are cleared so flags from the last game are not read at the
        // start of this one.
        RimScannerDown.points = 0;
        RimScannerDown.downOne = false;
        RimScannerDown.downTwo = false;
        RimScannerUpOne.upOne = false;
        RimScannerUpTwo.upTwo = false;

        equ.gameObject.SetActive(true);
        mapButton.gameObject.SetActive(true);

        gameManager.EnablePlayer(true);
    }

    /// <summary>
    /// The newspaper effect is shown only for an active player who hasn't finished; in vs-CPU only
    /// for player one, and never in tournament mode.
    /// </summary>
    void EventManager_onPinDownCalculated(int pinsDownCount)
    {
        // if there is special event show newspaper
        if (NewsDetector.isSpecialEventDetected) {

            if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_ONE_PLAYER || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS) {
                
                if (ACTIVE_PLAYER == 1 && !PlayerOne.PLAYER_ONE_FINISHED) {
                    NewsEffect.newsOn = true;
                    EventManager.TriggerShowNewsEffect(NewsDetector.specialEventType);
                }

                if (ACTIVE_PLAYER == 2 && !PlayerTwo.PLAYER_TWO_FINISHED) {
                    NewsEffect.newsOn = true;
                    EventManager.TriggerShowNewsEffect(NewsDetector.specialEventType);
                }
            }

            if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU) {
                if (ACTIVE_PLAYER == 1 && !PlayerOne.PLAYER_ONE_FINISHED) {
                    NewsEffect.newsOn = true;
                    EventManager.TriggerShowNewsEffect(NewsDetector.specialEventType);
                }
            }


        }

        // Scores the shot for the active player; any value other than 1 goes to player two.
        if (ACTIVE_PLAYER == 1) {
            playerOne.Shoot(pinsDownCount);
        } else {
            playerTwo.Shoot(pinsDownCount);
        }

        // After every shot, scored or not, the ball is brought back to the start.
        SetStartPosition();
    }

    void EventManager_OnBallReady() {
        if (CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS || CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU) {
            // Applies whoever onSwitchPlayer made active; in the other modes the board is not
            // restyled.
            SwitchPlayersScoreBoard(ACTIVE_PLAYER);
        }

        // equ is reshown only on player one's turn; on player two's turn it stays as it was.
        if (ACTIVE_PLAYER == 1) {
            equ.gameObject.SetActive(true);
        }

        mapButton.gameObject.SetActive(true);
    }

    public void SetStartPosition() {
        // The camera is forced to follow first, then the return flag is set, then the player
        // object returns the ball.
        GameManager.instance.GetCameraManager().ForceFollowCamera();
        CameraManager.returnCamera = true;
        player.ReturnBall();
    }

    /// <summary>
    /// Each handler added in OnEnable is removed here, so the static events hold no reference to
    /// this object while it is disabled.
    /// </summary>
    void OnDisable()
    {
        EventManager.onPinDownCalculated -= EventManager_onPinDownCalculated;
        EventManager.onSwitchPlayer -= EventManager_onSwitchPlayer;
        EventManager.onGameStart -= EventManager_OnGameStart;
        EventManager.onBallReady -= EventManager_OnBallReady;
        EventManager.onGameLeaved -= EventManager_OnGameLeaved;
        EventManager.onGameEnd -= EventManager_onGameEnd;
        EventManager.onEndTurn -= EventManager_OnEndTurn;
    }
}
