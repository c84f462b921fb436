/*
 * Holds player one's game state in static fields, which PlayerTwo and other code read directly,
 * and turns each shot's points into turn flow. SetPlayer resets that state and colours the ball
 * materials for the equipped ball. Shoot adds the points, updates the scoreboard and counters,
 * then asks ActionManager what follows. PerformAction then raises the matching EventManager event:
 * a position change, a hand-over to player two, or game end. A position failed twice is marked in
 * the missed array, and five such positions finish the player.
 */
using UnityEngine;

public class PlayerOne : MonoBehaviour
{
    public static string playerName = string.Empty;
    public Material[] ballMaterial;
    private Color[] ballColor;
    /// <summary>
    /// Set once five positions are missed or an EndGame action arrives. While it is set, Shoot
    /// ignores further shots, and PlayerTwo reads it to choose between handing the turn back and
    /// ending the game.
    /// </summary>
    public static bool PLAYER_ONE_FINISHED = false;
    private GameManager gManager;
    public Scoreboard scoreboard;
    public static int score = 0;
    public static string playerOneScore = "0";
    /// <summary>
    /// Run of consecutive three-point shots; any other result resets it to 0.
    /// </summary>
    public static int playerOneThrees = 0;
    /// <summary>
    /// Failed tries at the current position; the second one marks the position as missed and moves
    /// on.
    /// </summary>
    public static int missedCount = 0;   
    private int currentBall;
    /// <summary>
    /// One entry per position, where 1 means not missed. PerformAction writes 0 at index currentPos
    /// - 1, so position 1 maps to index 0.
    /// </summary>
    public static int[] missed = new int[16] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };    
    private int activeCamera = CameraManager.FOLLOW_CAMERA;
    /// <summary>
    /// 1-based position the player shoots from; it is passed to ActionManager and to
    /// position-change events.
    /// </summary>
    public static int currentPos = 1;

    void Start()
    {
        gManager = GameManager.instance;       
    }    

    /// <summary>
    /// Starts a new game for player one by resetting all the static scoring state to its initial
    /// values, then reads the equipped ball and paints the materials.
    /// </summary>
    public void SetPlayer(string name)
    {
        playerName = name;

        PLAYER_ONE_FINISHED = false;

        activeCamera = CameraManager.FOLLOW_CAMERA;      

        playerOneThrees = 0;
        playerOneScore = "0";

        currentPos = 1;
        score = 0;
        missedCount = 0;

        // Builds a new array rather than clearing the old one, so code still holding the previous
        // reference keeps the old values.
        missed = new int[16] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };     

        currentBall = EquipmentManager.activeBall;
        ballColor = GetBallColor(currentBall);
        SetBallColor();        
    }

    void OnEnable()
    {
        EventManager.onBallReady += EventManager_onBallReady;
    }

    private void EventManager_onBallReady()
    {
        // In a one-player game the player is turned off as soon as player one is finished, without
        // waiting for a second player.
        if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_ONE_PLAYER)
        {
            if (PLAYER_ONE_FINISHED)
            {
                gManager.EnablePlayer(false);                
            }            
        }        
    }    

    void OnDisable()
    {
        EventManager.onBallReady -= EventManager_onBallReady;
    }    

    public void SetActiveCamera(int cameraType)
    {
        activeCamera = cameraType;
    }

    public int GetActiveCamera()
    {
        return activeCamera;
    }

    /// <summary>
    /// Maps a ball index to three colours: slots 0 and 1 are the body colours and slot 2 is the
    /// number colour. Indices 0 to 9 use one colour for both body slots, 10 to 19 use two, and any
    /// other value falls back to index 0's colours. Each call returns a new array.
    /// </summary>
    private Color[] GetBallColor(int num)
    {
        Color[] c = new Color[3];
        Color firstColor = new Color();
        Color secondColor = new Color();
        Color numberColor = new Color();

        switch (num)
        {
            case 0:
                firstColor = EquipmentManager.ORANGE;
                secondColor = EquipmentManager.ORANGE;
                numberColor = Color.black;
                break;
            case 1:
                firstColor = EquipmentManager.YELLOW;
                secondColor = EquipmentManager.YELLOW;
                numberColor = Color.black;
                break;
            case 2:
                firstColor = EquipmentManager.WHITE;
                secondColor = EquipmentManager.WHITE;
                numberColor = Color.black;
                break;
            case 3:
                firstColor = EquipmentManager.RED;
                secondColor = EquipmentManager.RED;
                numberColor = Color.black;
                break;
            case 4:
                firstColor = EquipmentManager.CYAN;
                secondColor = EquipmentManager.CYAN;
                numberColor = Color.black;
                break;
            case 5:
                firstColor = EquipmentManager.BLUE;
                secondColor = EquipmentManager.BLUE;
                numberColor = Color.black;
                break;
            case 6:
                firstColor = EquipmentManager.BLUE_DARK;
                secondColor = EquipmentManager.BLUE_DARK;
                numberColor = Color.black;
                break;
            case 7:
                firstColor = EquipmentManager.GREEN;
                secondColor = EquipmentManager.GREEN;
                numberColor = Color.black;
                break;
            case 8:
                firstColor = EquipmentManager.PURPLE;
                secondColor = EquipmentManager.PURPLE;
                numberColor = Color.black;
                break;
            case 9:
                firstColor = EquipmentManager.PINK;
                secondColor = EquipmentManager.PINK;
                numberColor = Color.black;
                break;
            case 10:
                firstColor = EquipmentManager.ORANGE;
                secondColor = EquipmentManager.YELLOW;
                numberColor = Color.black;
                break;
            case 11:
                firstColor = EquipmentManager.WHITE;
                secondColor = EquipmentManager.ORANGE;
                numberColor = Color.black;
                break;
            case 12:
                firstColor = EquipmentManager.WHITE;
                secondColor = EquipmentManager.RED;
                numberColor = Color.black;
                break;
            case 13:
                firstColor = EquipmentManager.CYAN;
                secondColor = EquipmentManager.ORANGE;
                numberColor = Color.black;
                break;
            case 14:
                firstColor = EquipmentManager.RED;
                secondColor = EquipmentManager.YELLOW;
                numberColor = Color.black;
                break;
            case 15:
                firstColor = EquipmentManager.BLUE_DARK;
                secondColor = EquipmentManager.WHITE;
                numberColor = EquipmentManager.RED;
                break;
            case 16:
                firstColor = EquipmentManager.BLUE;
                secondColor = EquipmentManager.GREEN;
                numberColor = Color.black;
                break;
            case 17:
                firstColor = EquipmentManager.GREEN;
                secondColor = EquipmentManager.WHITE;
                numberColor = Color.black;
                break;
            case 18:
                firstColor = EquipmentManager.PURPLE;
                secondColor = EquipmentManager.PINK;
                numberColor = Color.black;
                break;
            case 19:
                firstColor = EquipmentManager.BLUE;
                secondColor = EquipmentManager.GREEN;
                numberColor = EquipmentManager.RED;
                break;
            default:
                firstColor = EquipmentManager.ORANGE;
                secondColor = EquipmentManager.ORANGE;
                numberColor = Color.black;
                break;
        }

        c[0] = firstColor;
        c[1] = secondColor;
        c[2] = numberColor;

        return c;
    }


    public void SetBallColor()
    {
        // Recomputes the colours only when the equipped ball has changed since the last call.
        if (EquipmentManager.activeBall != currentBall)
        {
            currentBall = EquipmentManager.activeBall;
            ballColor = GetBallColor(currentBall);
        }

        // Needs at least three materials; setting Material.color changes every renderer that
        // shares these materials.
        ballMaterial[0].color = ballColor[0];
        ballMaterial[1].color = ballColor[1];
        ballMaterial[2].color = ballColor[2];
    }

    public void Shoot(int points)
    {
        if (!PLAYER_ONE_FINISHED)
        {
            // The score is added first, so if a later step throws, the points and scoreboard may
            // already be updated; the catch only logs a warning.
            try
            {
                score += points;

                playerOneScore= score.ToString();

                scoreboard.DisplayScore(score);

                // Example: shots of 3, 3, 2 leave playerOneThrees at 1, then 2, then 0.
                if (points == 3)
                {
                    playerOneThrees++;
                    LocalStats.THREES++;
                }
                else
                {
                    playerOneThrees = 0;
                }

                if (points == 2)
                {
                    LocalStats.TWOS++;
                }

                if(points == 1)
                {
                    LocalStats.ONES++;
                }

                if(points == 0)
                {
                    LocalStats.MISSED++;
                }
                // ActionManager decides from the points and the position what happens next;
                // PerformAction then updates the position and raises events.
                PerformAction(ActionManager.NextAction(points, currentPos));
            }
            catch
            {
                Debug.LogWarning("Something went wrong in Bowl()");
            }
        }
    }

    /// <summary>
    /// Applies the outcome of a shot. With two players or against the CPU the turn passes to player
    /// two unless player two is already finished; otherwise play stays with player one.
    /// </summary>
    private void PerformAction(ActionManager.Action action)
    {
        if(action == ActionManager.Action.TryAgain)
        {
            // A first failed try at a position is only counted; nothing is raised here and the
            // position stays the same.
            missedCount++;

            if(missedCount >= 2)
            {
                // Example: two failed tries at position 3 set missed[2] to 0 and move the player
                // to position 4.
                missed[currentPos - 1] = 0;

                currentPos++;
                missedCount = 0;

                // The check is for exactly five, and each pass marks at most one new entry, so the
                // count reaches 5 before it could pass it.
                if(ExtractMissed(missed) == 5)
                {
                    PLAYER_ONE_FINISHED = true;

                    if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
                    {
                        if (!PlayerTwo.PLAYER_TWO_FINISHED)
                        {
                            EventManager.TriggerEndTurn(2);
                        }
                        else
                        {
                            EventManager.TriggerGameEnd();
                        }
                    }
                    else
                    {
                        EventManager.TriggerGameEnd();
                    }

                    // Returning skips the hand-over below, which would otherwise raise a second
                    // event for the same shot.
                    return;
                }

                // Otherwise the turn passes to player two only in a two-player or CPU game with
                // player two still playing; playing alone, player one just moves to the next
                // position.
                if (!PlayerTwo.PLAYER_TWO_FINISHED && (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU))
                {
                    EventManager.TriggerEndTurn(2);
                }
                else
                {
                    EventManager.TriggerPositionChanged(currentPos);
                }
            }           
        }
        else if(action == ActionManager.Action.ChangePosition)
        {
            // Advances without handing over, even in two-player games.
            currentPos++;
            missedCount = 0;

            EventManager.TriggerPositionChanged(currentPos);
        }
        else if(action == ActionManager.Action.EndTurn)
        { 
            currentPos++;
            missedCount = 0;

            if (!PlayerTwo.PLAYER_TWO_FINISHED && (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU))
            {
                EventManager.TriggerEndTurn(2);
            }            
            else
            {
                EventManager.TriggerPositionChanged(currentPos);
            }
        }
        else if(action == ActionManager.Action.EndGame)
        {
            // Marks the player finished whatever the position or misses.
            PLAYER_ONE_FINISHED = true;

            if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
            {
                if (!PlayerTwo.PLAYER_TWO_FINISHED)
                {
                    Debug.Log("Action.EndTurn 1");
                    EventManager.TriggerEndTurn(2);
                }
                else
                {
                    EventManager.TriggerGameEnd();
                    Debug.Log("Action.GameEnd 1");
                }
            }
            else
            {
                EventManager.TriggerGameEnd();
                Debug.Log("Action.GameEnd 1");
            }
        }      
    }    

    /// <summary>
    /// Counts the entries equal to 0, which are the missed positions; any other value counts as not
    /// missed, and an empty array gives 0.
    /// </summary>
    public int ExtractMissed(int[] shoots)
    {
        int total = 0;

        for(int i = 0; i < shoots.Length; i++)
        {
            if(shoots[i] == 0)
            {
                total++;
            }
        }

        return total;
    }
}
