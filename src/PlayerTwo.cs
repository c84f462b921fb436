/*
 * Player two's counterpart to PlayerOne, with the same static scoring state, position tracking and
 * missed-position rule, plus a CPU mode that takes the shot itself. On each ball-ready event it
 * syncs PositionManager with the active player's position. When player two is the CPU and has the
 * turn, it waits for NewsEffect to clear, then pauses two seconds. It then sets a flag that
 * FixedUpdate turns into one physics shot at cpuTarget, with random aim and power scaled by
 * difficulty. Its ball gets colours different from player one's equipped ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTwo : MonoBehaviour
{
    public static string playerName = string.Empty;

    public static bool PLAYER_TWO_FINISHED = false;
    public static string playerTwoScore = "0";

    public static int playerTwoThrees = 0;
    public static int missedCount = 0;   

    /// <summary>
    /// Same layout as PlayerOne.missed: index currentPos - 1, where 1 means not missed.
    /// </summary>
    public static int[] missed = new int[16] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

    public Transform cpuTarget;
    /// <summary>
    /// Where cpuTarget stood at Start. It is restored on every ball-ready event, so random aim
    /// offsets never add up across shots.
    /// </summary>
    private Vector3 cpuTargetStartPos;
    public GameObject powerMark;
    public GameObject powerMarkLeftMark;
    public Rigidbody rb;
    public Rigidbody rb1;
    /// <summary>
    /// The ball the CPU shoots with, chosen from rb and rb1 by Player.activeBall on each CPU turn.
    /// </summary>
    private Rigidbody rbActiveBall;
    public Material[] ballMaterial;
  
    private bool isCPU;

    public static int currentPos = 1;

    private float power;
    /// <summary>
    /// Set by CPUShot and cleared by FixedUpdate after one shot, so each CPU turn applies force
    /// only once.
    /// </summary>
    private bool cpuShoot = false;

    private GameManager gManager;

    public static int score = 0;

    public Scoreboard scoreboard;

    /// <summary>
    /// Index into the ball colour table for player two's ball, drawn so it differs from player
    /// one's equipped ball.
    /// </summary>
    private int differentBall;
    private Color[] ballColor;

    /// <summary>
    /// Base force for the CPU shot, chosen by position band in FixedUpdate.
    /// </summary>
    private float multyplier;

    private int activeCamera = CameraManager.FOLLOW_CAMERA;

    void Start()
    {
        gManager = GameManager.instance;

        cpuTargetStartPos = cpuTarget.position;
    }

    /// <summary>
    /// Resets player two's static state for a new game and records whether the CPU plays it. Unlike
    /// PlayerOne.SetPlayer, it only computes the colours; painting the materials waits for
    /// SetBallColor.
    /// </summary>
    public void SetPlayer(string name, bool isCPU)
    {
        playerName = name;
        this.isCPU = isCPU;

        PLAYER_TWO_FINISHED = false;
        activeCamera = CameraManager.FOLLOW_CAMERA;    
        playerTwoThrees = 0;
        playerTwoScore = "0";
        missedCount = 0;     

        missed = new int[16] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        currentPos = 1;
        power = 0;
        score = 0;
        cpuShoot = false;

        differentBall = GetDifferentBall();
        ballColor = GetBallColor(differentBall);
    }

    /// <summary>
    /// Draws a ball index from 0 to 9, since the integer Range excludes 10, until it differs from
    /// EquipmentManager.activeBall. If the equipped ball is outside 0 to 9, the first draw is kept.
    /// Otherwise each draw has a nine in ten chance of ending the loop.
    /// </summary>
    private int GetDifferentBall()
    {
        int random = Random.Range(0, 10);

        while (random == EquipmentManager.activeBall)
        {
            random = Random.Range(0, 10);
        }

        return random;
    }

    void OnEnable()
    {
        EventManager.onBallReady += EventManager_onBallReady;
        EventManager.onGameLeaved += EventManager_OnGameLeaved;
    }

    private void EventManager_OnGameLeaved()
    {
        // Both coroutines are started by their string names, which is what lets these string calls
        // stop them; clearing cpuShoot also cancels a shot still waiting for FixedUpdate.
        StopCoroutine("CPUShot");
        StopCoroutine("WaitForClearShot");
        cpuShoot = false;
    }

    private void EventManager_onBallReady()
    {
        cpuTarget.position = cpuTargetStartPos;

        // Once both players are finished, the player is switched off instead of preparing another
        // shot.
        if (PlayerOne.PLAYER_ONE_FINISHED && PLAYER_TWO_FINISHED)
        {
            gManager.EnablePlayer(false);
        }
        else
        {
            // Shares the active player's position with PositionManager, reading PlayerOne's static
            // position when player one is up.
            if(PlayersManager.ACTIVE_PLAYER == 1)
            {
                PositionManager.currentPosition = PlayerOne.currentPos;
            }
            else
            {
                PositionManager.currentPosition = currentPos;                
            }

            gManager.GetUIManager().SetBoardPlayerName(PlayersManager.ACTIVE_PLAYER);

            if (isCPU && PlayersManager.ACTIVE_PLAYER == 2)
            {                
                powerMark.SetActive(false);
                powerMarkLeftMark.SetActive(false);

                if (Player.activeBall == BALL_TYPE.TYPE_ONE)
                {
                    rbActiveBall = rb;
                }
                else
                {
                    rbActiveBall = rb1;
                }

                // Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts skip the CPU's
                // ball.
                rbActiveBall.gameObject.layer = 2;

                // If NewsEffect is showing, the shot is held back until it clears.
                if (NewsEffect.newsOn == false)
                {
                    StartCoroutine("CPUShot");
                }
                else
                {
                    StartCoroutine("WaitForClearShot");
                }
            }
            else
            {
                // For a human shooter the power marks follow difficulty: 2 shows both, 3 shows
                // only the main mark, 4 shows neither, and any other value leaves them as they
                // were.
                switch(DifficultyManager.DIFFICULTY)
                {
                    case 2:
                        powerMark.SetActive(true);
                        powerMarkLeftMark.SetActive(true);
                        break;
                    case 3:
                        powerMark.SetActive(true);
                        powerMarkLeftMark.SetActive(false);
                        break;
                    case 4:
                        powerMark.SetActive(false);
                        powerMarkLeftMark.SetActive(false);
                        break;
                    default:
                        break;
                }                
            }
        }
    }

    private IEnumerator WaitForClearShot()
    {
        // Checks the condition once per frame and continues on the first frame it is false.
        yield return new WaitUntil(()=> NewsEffect.newsOn == false);

        StartCoroutine("CPUShot");
    }

    void OnDisable()
    {
        EventManager.onBallReady -= EventManager_onBallReady;
        EventManager.onGameLeaved -= EventManager_OnGameLeaved;
    }

    public void SetBallForce()
    {
        switch (currentPos)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                break;
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                break;
            case 11:
            case 12:
            case 13:
                break;
            case 14:
            case 15:
            case 16:
                break;
            default:
                break;
        }

        Debug.Log("CPU");
    }

    void FixedUpdate()
    {
        // Runs in FixedUpdate, so the force is applied in step with physics.
        if (cpuShoot)
        {
            // Positions 1 to 5, 6 to 10, 11 to 13 and 14 to 16 use POWER_TYPE_1 to POWER_TYPE_4 in
            // that order; any other position uses POWER_TYPE_1.
            switch (currentPos)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    multyplier = Player.POWER_TYPE_1;
                    break;
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    multyplier = Player.POWER_TYPE_2;
                    break;
                case 11:
                case 12:
                case 13:
                    multyplier = Player.POWER_TYPE_3;
                    break;
                case 14:
                case 15:
                case 16:
                    multyplier = Player.POWER_TYPE_4;
                    break;
                default:
                    multyplier = Player.POWER_TYPE_1;
                    break;
            }

            var hor = 0.1f;
           
            // Difficulty sets the spread: 2 gives up to 0.3 sideways and power within -3 to 3, 3
            // gives 0.2 and -2 to 2, and 4 gives 0.1 and -1 to 1. Any other value aims with 0.1
            // spread and no power change.
            switch (DifficultyManager.DIFFICULTY)
            {
                case 2:
                    hor = 0.3f;
                    power = Random.Range(-3, 3f);
                    break;
                case 3:
                    hor = 0.2f;
                    power = Random.Range(-2, 2f);
                    break;
                case 4:
                    hor = 0.1f;
                    power = Random.Range(-1f, 1f);
                    break;
                default:
                    hor = 0.1f;
                    power = 0f;
                    break;
            }

            var offset = Random.Range(-hor, hor);

            // Example: with hor 0.2, an offset of -0.15 moves the target 0.15 toward negative
            // world x.
            cpuTarget.position = new Vector3(cpuTarget.position.x + offset, cpuTarget.position.y, cpuTarget.position.z);

            rbActiveBall.transform.LookAt(cpuTarget);

            // LookAt supplies the yaw toward the target. The ball keeps only that yaw, with pitch
            // set to -55 and roll to 90 degrees, so its forward points 55 degrees above
            // horizontal.
            var originalRotation = rbActiveBall.transform.rotation;
            var newRotation = new Vector3(-55, originalRotation.eulerAngles.y, 90);
            rbActiveBall.transform.eulerAngles = newRotation;

            // The ball must be non-kinematic for AddForce to move it.
            rbActiveBall.isKinematic = false;

            // Mathf.Sign returns 1 for zero as well as for positive values, so both branches come
            // to multyplier plus power. Example: power -1.5 gives multyplier - 1.5, and power 0
            // gives multyplier alone.
            if (Mathf.Sign(power) == 1)
            {
                rbActiveBall.AddForce(rbActiveBall.transform.forward * (multyplier + Mathf.Abs(power)));
            }
            else
            {
                rbActiveBall.AddForce(rbActiveBall.transform.forward * (multyplier - Mathf.Abs(power)));
            }

            // A fixed spin about the ball's own y axis on every CPU shot.
            rbActiveBall.AddRelativeTorque(new Vector3(0, 5, 0));

            cpuShoot = false;
        }
    }

    public bool IsCPU()
    {
        return isCPU;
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
    /// Same table as PlayerOne.GetBallColor: body colours in slots 0 and 1, the number colour in
    /// slot 2, and unknown indices fall back to index 0's colours.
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
        // A new index is drawn only when player one's equipped ball now matches player two's,
        // which keeps the two balls distinct.
        if (EquipmentManager.activeBall == differentBall)
        {
            differentBall = EquipmentManager.activeBall;
            differentBall = GetDifferentBall();
            ballColor = GetBallColor(differentBall);
        }

        // Needs at least three materials; setting Material.color affects every renderer that
        // shares them.
        ballMaterial[0].color = ballColor[0];
        ballMaterial[1].color = ballColor[1];
        ballMaterial[2].color = ballColor[2];
    }

    private IEnumerator CPUShot()
    {      
        SetBallForce();

        // Waits two seconds before letting FixedUpdate take the shot.
        yield return new WaitForSeconds(2);

        cpuShoot = true;
    }

    /// <summary>
    /// Mirrors PlayerOne.Shoot but keeps no LocalStats counts. Any exception inside is caught and
    /// only logged, possibly after the score has changed.
    /// </summary>
    public void Shoot(int points)
    {
        if (!PLAYER_TWO_FINISHED)
        {
            try
            {
                score += points;

                playerTwoScore = score.ToString();

                scoreboard.DisplayScore(score);

                if (points == 3)
                {
                    playerTwoThrees++;
                }
                else
                {
                    playerTwoThrees = 0;
                }

                PerformAction(ActionManager.NextAction(points, currentPos));
            }
            catch
            {
                Debug.LogWarning("Something went wrong in Bowl()");
            }
        }
    }

    private void PerformAction(ActionManager.Action action)
    {
        if (action == ActionManager.Action.TryAgain)
        {           
            missedCount++;

            if (missedCount >= 2)
            {
                // Example: two failed tries at position 5 set missed[4] to 0 and move the player
                // to position 6.
                missed[currentPos - 1] = 0;

                currentPos++;
                missedCount = 0;

                if (ExtractMissed(missed) == 5)
                {
                    PLAYER_TWO_FINISHED = true;

                    // Unlike PlayerOne, there is no game-mode check: control returns to player one
                    // whenever player one is still playing.
                    if (!PlayerOne.PLAYER_ONE_FINISHED)
                    {
                        EventManager.TriggerEndTurn(1);
                    }
                    else
                    {
                        EventManager.TriggerGameEnd();
                    }

                    // Returning stops the hand-over below from raising a second event for the same
                    // shot.
                    return;
                }

                if (!PlayerOne.PLAYER_ONE_FINISHED)
                {
                    EventManager.TriggerEndTurn(1);
                }
                else
                {
                    // With player one finished, player two keeps shooting and only changes
                    // position.
                    EventManager.TriggerPositionChanged(currentPos);
                }
            }
        }
        else if (action == ActionManager.Action.ChangePosition)
        {
            currentPos++;
            missedCount = 0;

            EventManager.TriggerPositionChanged(currentPos);
        }
        else if (action == ActionManager.Action.EndTurn)
        {            
            currentPos++;
            missedCount = 0;

            // Hands back to player one if still playing; otherwise player two continues from the
            // new position.
            if (!PlayerOne.PLAYER_ONE_FINISHED)
            {
                EventManager.TriggerEndTurn(1);
            }
            else
            {
                EventManager.TriggerPositionChanged(currentPos);
            }
        }
        else if (action == ActionManager.Action.EndGame)
        {
            // Ends player two's game at once; the whole game ends here only if player one is
            // finished too.
            PLAYER_TWO_FINISHED = true;

            if (!PlayerOne.PLAYER_ONE_FINISHED)
            {
                Debug.Log("Action.EndTurn 2");
                EventManager.TriggerEndTurn(1);
            }
            else
            {
                EventManager.TriggerGameEnd();
                Debug.Log("Action.GameEnd 2");
            }
        }
    }

    /// <summary>
    /// Counts zero entries, as PlayerOne.ExtractMissed does; an empty array gives 0.
    /// </summary>
    public int ExtractMissed(int[] shoots)
    {
        int total = 0;

        for (int i = 0; i < shoots.Length; i++)
        {
            if (shoots[i] == 0)
            {
                total++;
            }
        }

        return total;
    }
}
