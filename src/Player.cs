/*
 * Turns a single-finger upward swipe on one of two balls into a shot from one of sixteen fixed
 * court positions. Update picks the ball by raycast when the touch begins and builds a power value
 * from how high the finger rises. On release it aims the ball at the point under the finger and
 * arms a shot, which FixedUpdate launches with a per-position base force plus that power. The
 * static fields gameActive, ballReady, currentPos and activeBall are shared with other scripts.
 * Each shot clears ballReady, and only the onBallReady event or a game start sets it again, while
 * EventManager callbacks move the shooter and reset balls between turns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Player: MonoBehaviour
{
    /// <summary>
    /// Base forces that FixedUpdate picks by position band: type 1 for positions 1–5 and any
    /// unmatched position, 2 for 6–10, 3 for 11–13 and 4 for 14–16.
    /// </summary>
    public const float POWER_TYPE_1 = 252f;
    public const float POWER_TYPE_2 = 295f;
    public const float POWER_TYPE_3 = 332f;
    public const float POWER_TYPE_4 = 380f;
    public const float POWER_TYPE_5 = 398f;

    /// <summary>
    /// Replaced by one of the POWER_TYPE constants before each force is applied.
    /// </summary>
    public float multyplier = 262.5f;
    public GameObject ballSticker1;
    public GameObject ballSticker2;
    public GameObject equButton;
    public GameObject mapButton;
    public AudioClip ballFly;
    public AudioSource sfx;
    public AudioSource sfx1;
    /// <summary>
    /// Set to sfx or sfx1 when ball one or ball two is selected, and used for the launch sound.
    /// </summary>
    private AudioSource activeAudio;

    /// <summary>
    /// Local position and Euler rotation of the shooter for each of positions 1–16; ChangePosition
    /// always applies a pair together.
    /// </summary>
    private Vector3 shootPosition1 = new Vector3(0f, 1.94f, 7.967996f);
    private Vector3 shootRotation1 = new Vector3(0f, 0f, 0f);

    private Vector3 shootPosition2 = new Vector3(-1.991175f, 1.94f, 8.409429f);
    private Vector3 shootRotation2 = new Vector3(0f, 24.83f, 0f);

    private Vector3 shootPosition3 = new Vector3(-3.609235f, 1.94f, 9.651010f);
    private Vector3 shootRotation3 = new Vector3(0f, 49.754f, 0f);

    private Vector3 shootPosition4 = new Vector3(3.609235f, 1.94f, 9.651010f);
    private Vector3 shootRotation4 = new Vector3(0f, -49.754f, 0f);

    private Vector3 shootPosition5 = new Vector3(1.991175f, 1.94f, 8.409429f);
    private Vector3 shootRotation5 = new Vector3(0f, -24.83f, 0f);

    private Vector3 shootPosition6 = new Vector3(5.490641f, 1.94f, 8.072323f);
    private Vector3 shootRotation6 = new Vector3(0f, -49.754f, 0f);

    private Vector3 shootPosition7 = new Vector3(3.029126f, 1.94f, 6.183536f);
    private Vector3 shootRotation7 = new Vector3(0f, -24.83f, 0f);

    private Vector3 shootPosition8 = new Vector3(0f, 1.94f, 5.511996f);
    private Vector3 shootRotation8 = new Vector3(0f, 0f, 0f);

    private Vector3 shootPosition9 = new Vector3(-3.029126f, 1.94f, 6.183536f);
    private Vector3 shootRotation9 = new Vector3(0f, 24.83f, 0f);

    private Vector3 shootPosition10 = new Vector3(-5.490641f, 1.94f, 8.072323f);
    private Vector3 shootRotation10 = new Vector3(0f, 49.754f, 0f);

    private Vector3 shootPosition11 = new Vector3(-6.659885f, 1.94f, 6.018615f);
    private Vector3 shootRotation11 = new Vector3(0f, 44.751f, 0f);

    private Vector3 shootPosition12 = new Vector3(0f, 1.94f, 3.26f);
    private Vector3 shootRotation12 = new Vector3(0f, 0f, 0f);

    private Vector3 shootPosition13 = new Vector3(6.659885f, 1.94f, 6.018615f);
    private Vector3 shootRotation13 = new Vector3(0f, -44.751f, 0f);

    private Vector3 shootPosition14 = new Vector3(6.044444f, 1.94f, 1.310549f);
    private Vector3 shootRotation14 = new Vector3(0f, -27.936f, 0f);

    private Vector3 shootPosition15 = new Vector3(-6.044446f, 1.94f, 1.310550f);
    private Vector3 shootRotation15 = new Vector3(0f, 27.936f, 0f);

    private Vector3 shootPosition16 = new Vector3(0f, 1.94f, -0.1964998f);
    private Vector3 shootRotation16 = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// RimScannerDown scores only while gameActive is true and reads currentPos to choose the
    /// points.
    /// </summary>
    public static bool gameActive = false;
    /// <summary>
    /// All touch input is ignored while this is false.
    /// </summary>
    public static bool ballReady = true;
    /// <summary>
    /// 1 or 2 for the ball last selected or reset; ReturnBall() uses it to pick which ball to
    /// reset.
    /// </summary>
    public static int activeBall = 1;
    public static int currentPos = 1;
    public static bool tiltOn = true;
    

    #region Inspector fields
    public Transform ball1; //Nota je za Playera 1
    /// <summary>
    /// Filled in Start from ball1 and ball2.
    /// </summary>
    private Rigidbody rb1;
    public Transform ball2; //Nota je za Playera 2
    private Rigidbody rb2;
    /// <summary>
    /// Rigidbody picked by the current touch; FixedUpdate launches this one.
    /// </summary>
    private Rigidbody rbActiveBall;
     public PowerMeter pMeter;
    #endregion

    #region Game variables
    //input handling
    private Ray touchRay;
    private RaycastHit hit;
    private Touch touch;

    /// <summary>
    /// Both balls are returned to this pose, which is captured from ball1 in Start.
    /// </summary>
    private Vector3 ballStartPos;
    private Quaternion ballStartRotation;

    #endregion

    #region input variables
    private Vector3 startPos;
    private Vector3 direction;
    /// <summary>
    /// Set by any upward frame step of more than 1 pixel; a release without it does not shoot.
    /// </summary>
    private bool moved;
    /// <summary>
    /// Highest screen y reached during the current touch. Power is recomputed only when the finger
    /// passes it, so dragging back down never lowers the shot.
    /// </summary>
    private float touchLenght;
    /// <summary>
    /// Set once a moved frame is slower than 1 pixel per second; power then stays frozen until the
    /// next touch begins.
    /// </summary>
    private bool slowTouch;
    /// <summary>
    /// Handoff from Update to FixedUpdate, so the force is applied in the physics step.
    /// </summary>
    private bool shoot;
    private float power;
    private bool ballSelected;
    #endregion


    // Use this for initialization
    void Start()
    {
        // Read before anything moves ball1; ReturnBall copies this pose to both balls.
        ballStartPos = ball1.localPosition;
        ballStartRotation = ball1.localRotation;
        rb1 = ball1.GetComponent<Rigidbody>();
        rb2 = ball2.GetComponent<Rigidbody>();
        // Lets the two balls pass through each other.
        Physics.IgnoreCollision(rb1.GetComponent<Collider>(), rb2.GetComponent<Collider>());
        gameActive = false;
    }

    //-------------------Event Manager-----------------------------
    void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a disabled Player receives no events.
        EventManager.onPositionChanged += EventManager_OnPositionChanged;
        EventManager.onGameEnd += EventManager_OnGameEnd;
        EventManager.onGameStart += EventManager_OnGameStart;
        EventManager.onSwitchPlayer += EventManager_OnSwitchPlayer;
        EventManager.onBallReady += EventManager_OnBallReady;
    }

    void EventManager_OnBallReady()
    {
        // Re-enables input after a shot; apart from a game start, nothing else in this class sets
        // ballReady back to true.
        ballReady = true;
    }

    /// <summary>
    /// Moves only the shooter; PowerMeter moves its mark line through its own handler for the same
    /// event.
    /// </summary>
    void EventManager_OnPositionChanged(int position)
    {
        currentPos = position;
        ChangePosition(currentPos);
    }

    void EventManager_OnGameEnd()
    {
       // Puts the shooter back at position 1 and clears input state, but leaves currentPos
       // unchanged.
       Reset(1);
    }

    void EventManager_OnGameStart()
    {
        if (rb1 != null)
        {
            // ReturnBall hides the ball and its sticker, so both are shown again after the call;
            // reversing the order would leave ball one invisible.
            ReturnBall(rb1);
            rb1.GetComponent<Renderer>().enabled = true;
            ballSticker1.GetComponent<Renderer>().enabled = true;
        }
        if (rb2 != null)
        {
            // Ball two is reset and then deactivated, so only ball one is in play at the start.
            ReturnBall(rb2);
            rb2.gameObject.SetActive(false);
        }
        // Reset does not touch currentPos, so it is set to 1 separately to match the shooter and
        // meter.
        Reset(1);
        currentPos = 1;
        gameActive = true;
        ballReady = true;      
    }

    void EventManager_OnSwitchPlayer(int activePlayer)
    {
        // Restores the saved position of the player whose turn begins and clears input state; any
        // value other than 1 is treated as player two.
        if (activePlayer == 1)
        {
            currentPos = PlayerOne.currentPos;
            Reset(currentPos);
        }
        else
        {
            currentPos = PlayerTwo.currentPos;
            Reset(currentPos);
        }
    }

    /// <summary>
    /// Waits until ballReady is true, then moves the shooter to currentPos.
    /// </summary>
    IEnumerator WaitForBallRady()
    {
        yield return new WaitUntil(() => ballReady == true);
        ChangePosition(currentPos);
    }

    void OnDisable()
    {
        EventManager.onPositionChanged -= EventManager_OnPositionChanged;
        EventManager.onGameEnd -= EventManager_OnGameEnd;
        EventManager.onGameStart -= EventManager_OnGameStart;
        EventManager.onSwitchPlayer -= EventManager_OnSwitchPlayer;
        EventManager.onBallReady -= EventManager_OnBallReady;
    }
    //-------------------Event Manager-----------------------------

    //--------------------Update----------------------------------
    void Update()
    {
        // Against the CPU, touches are ignored while the second player is active.
        if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
        {
            if (PlayersManager.ACTIVE_PLAYER == 2)
            {
                return;
            }
        }
        
        // Only the first touch is read, and only while a ball is ready and the game is not paused.
        if (Input.touchCount > 0 && ballReady == true && GameManager.gamePaused == false)
        {
            // Any exception thrown during input handling is caught and discarded, which ends that
            // frame's processing.
            try
            {
                touch = Input.GetTouch(0);
                // A touch that begins over a UI element neither selects a ball nor resets the
                // meter.
                if (touch.phase == TouchPhase.Began && !EventSystem.current.IsPointerOverGameObject(0))
                {
                    touchRay = Camera.main.ScreenPointToRay(touch.position);
                    // Cleared first, so a touch that hits nothing, or hits an untagged object,
                    // leaves no ball selected.
                    ballSelected = false;
                    if (Physics.Raycast(touchRay, out hit))
                    {
                        if (hit.transform.tag.Equals("Ball1"))
                        {
                            rbActiveBall = rb1;
                            activeAudio = sfx;
                            ballSelected = true;
                            activeBall = 1;
                            // The equipment and map buttons are hidden once a ball is picked;
                            // nothing in this class shows them again.
                            equButton.SetActive(false);
                            mapButton.SetActive(false);
                        }
                        else if (hit.transform.tag.Equals("Ball2"))
                        {
                            rbActiveBall = rb2;
                            activeAudio = sfx1;
                            ballSelected = true;
                            activeBall = 2;
                            equButton.SetActive(false);
                            mapButton.SetActive(false);
                        }
                        else
                        {
                            ballSelected = false;
                        }
                    }

                    //RESET OF VARIABLES
                    pMeter.ResetPowerMeter();
                    touchLenght = 0f;
                    slowTouch = false;
                }


#region Input
                if (ballSelected)
                {
                    if (touch.phase == TouchPhase.Moved)
                    {
                        // Only upward moves count, and only if the frame step exceeds 1 pixel.
                        // Mathf.Sign returns 1 for zero, and the second test rejects that case.
                        if (Mathf.Sign(touch.deltaPosition.y) == 1)
                        {
                            if (touch.deltaPosition.y > 1f)
                            {
                                moved = true;
                            }
                        }

                    }
                    
                    // A release after an upward swipe aims and arms the shot; a release without
                    // one leaves the ball in place.
                    if (touch.phase == TouchPhase.Ended && moved)
                    {
                        // Layer 2 is Unity's built-in Ignore Raycast layer, so the aiming raycast
                        // below and later touches pass through the ball; ReturnBall puts it back
                        // on layer 0.
                        rbActiveBall.gameObject.layer = 2;
                        //shoot direction
                        touchRay = Camera.main.ScreenPointToRay(touch.position);
                        Physics.Raycast(touchRay, out hit);
                        Vector3 dir = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                        // The ball looks at the surface point under the release, but only the
                        // resulting yaw is kept, with pitch fixed at -55 and roll at 90 degrees.
                        rbActiveBall.transform.LookAt(dir);
                        Quaternion currentRot = rbActiveBall.transform.rotation;
                        Vector3 ballDirection = new Vector3(-55f, currentRot.eulerAngles.y, 90f);
                        rbActiveBall.transform.eulerAngles = ballDirection;
                        moved = false;
                        shoot = true;
                    }

                    // Power tracking stops for the rest of the touch once slowTouch is set.
                    if (moved && !slowTouch)
                    {
                        // Speed test in pixels per second: a 5 pixel step over 0.016 s is about
                        // 312, well above 1.
                        if (touch.deltaPosition.magnitude / touch.deltaTime > 1)
                        {
                            if (Mathf.Sign(touch.deltaPosition.y) == 1)
                            {
                                if (touchLenght < touch.position.y)
                                {
                                    touchLenght = touch.position.y;
                                    
                                    // On a screen 1920 pixels tall, a finger at y 640 maps to 150
                                    // and one at y 320 to 75. The top edge, y 1920, maps to 450
                                    // and is clamped to 300. The meter shows this raw value before
                                    // the position offset below is removed.
                                    power = PowerMeter.Map(touchLenght, 0, Screen.height / 3f, 0f, 150f);
                                    power = Mathf.Clamp(power, 0f, 300f);
                                    pMeter.SetPowerMeter(power);

                                // Each offset equals the height that
                                // PowerMeter.SetPowerMarkPosition gives the mark line for the same
                                // position, so power becomes the distance from that line: a raw
                                // 175 at position 7 gives 25. Positions outside 1–17 get no
                                // offset.
                                switch (currentPos)
                                {
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                        power = power - 100f;
                                        break;
                                    case 6:
                                    case 7:
                                    case 8:
                                    case 9:
                                    case 10:
                                        power = power - 150f;
                                        break;
                                    case 11:
                                    case 12:
                                    case 13:
                                        power = power - 200f;
                                        break;
                                    case 14:
                                    case 15:
                                    case 16:
                                        power = power - 250f;
                                        break;
                                    case 17:
                                        power = power - 275f;
                                        break;
                                }


                                    // Rescales ±50 around the line to ±12.5 force units without
                                    // clamping: 25 becomes 6.25, while a raw 0 at position 1
                                    // becomes -100 and then -25.
                                    power = PowerMeter.Map(power, -50f, 50f, -12.5f, 12.5f);
                                }
                            }

                        }
                        else
                        {
                            slowTouch = true;
                        }
                    }
                }
#endregion
            }
            catch
            {
            }
        }
    }
    //-------------------Update----------------------------------
    //-----------------Fixed Update------------------------------
    private void FixedUpdate()
    {
        // Consumes the shot armed in Update; clearing ballReady blocks input until the onBallReady
        // event.
        if (shoot)
        {
            ballReady = false;
            ballSelected = false;
            // Base force per position band; positions outside 1–16 fall back to POWER_TYPE_1.
            switch (currentPos)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    multyplier = POWER_TYPE_1;
                    break;
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    multyplier = POWER_TYPE_2;
                    break;
                case 11:
                case 12:
                case 13:
                    multyplier = POWER_TYPE_3;
                    break;
                case 14:
                case 15:
                case 16:
                    multyplier = POWER_TYPE_4;
                    break;
                default:
                    multyplier = POWER_TYPE_1;
                    break;

            }         
            // The ball must leave kinematic mode before AddForce, or the force has no effect.
            rbActiveBall.isKinematic = false;
            // Both branches give multyplier + power, because Mathf.Sign is 1 for zero and for
            // positive values. At position 7 with power 6.25 the push along the ball's forward
            // axis is 295 + 6.25 = 301.25; with -25 at position 1 it is 252 - 25 = 227.
            if (Mathf.Sign(power) == 1)
            {
                rbActiveBall.AddForce(rbActiveBall.transform.forward * (multyplier + Mathf.Abs(power)));
            }
            else
            {
                rbActiveBall.AddForce(rbActiveBall.transform.forward * (multyplier - Mathf.Abs(power)));
            }
           if (GameManager.soundOn == 0)
            {
               activeAudio.PlayOneShot(ballFly, AudioManager.SFX_VOLUME);
            }
            
            // Adds a small spin about the ball's own y axis after the push.
            rbActiveBall.AddRelativeTorque(new Vector3(0f, 5f, 0f));
            shoot = false;
        }
    }
    //-----------------Fixed Update------------------------------


    public void Reset(int position)
	{
        ChangePosition(  position);
        pMeter.SetPowerMarkPosition(position);
        moved = false;
        touchLenght = 0f;
        slowTouch = false;
        shoot = false;
        power = 0f;
        ballSelected = false;
    }

    public void ReturnBall()
    {
        // Resets rb2 when activeBall equals BALL_TYPE.TYPE_ONE and rb1 otherwise.
        if(activeBall == BALL_TYPE.TYPE_ONE)
		{   
            ReturnBall(rb2);
		}
		else
		{
			ReturnBall(rb1);
		}
    }
    
    /// <summary>
    /// Returns a ball to the start pose, frozen as kinematic with no velocity and on layer 0. It is
    /// left active, but its renderer and sticker renderer are turned off. canTrigger is first
    /// cleared on whichever Basketball component exists, then set again only on the one matching
    /// the tag, and activeBall is set to that ball. Any tag other than Ball1 is treated as ball
    /// two.
    /// </summary>
    private void ReturnBall(Rigidbody rb)
    {
        rb.useGravity = false;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        rb.gameObject.transform.localPosition = ballStartPos;
        rb.gameObject.transform.localRotation = ballStartRotation;
        rb.gameObject.layer = 0;
        rb.isKinematic = true;
        rb.useGravity = true;
        if (rb.gameObject.GetComponent<BasketballOne>() != null)
        {
            rb.gameObject.GetComponent<BasketballOne>().canTrigger = false;
        }
        if (rb.gameObject.GetComponent<BasketballTwo>() != null)
        {
            rb.gameObject.GetComponent<BasketballTwo>().canTrigger = false;
        }
        rb.gameObject.SetActive(true);
        pMeter.ResetPowerMeter();
        if (rb.gameObject.tag.Equals("Ball1"))
        {
            rb.gameObject.GetComponent<BasketballOne>().canTrigger = true;
            ballSticker1.GetComponent<Renderer>().enabled = false;
            activeBall = 1;
        }
        else
        {
            rb.gameObject.GetComponent<BasketballTwo>().canTrigger = true;
            ballSticker2.GetComponent<Renderer>().enabled = false;
            activeBall = 2;
        }
        rb.gameObject.GetComponent<Renderer>().enabled = false;
    }


    /// <summary>
    /// Applies the pose for positions 1–16 to this object; any other value leaves it where it is.
    /// Position is set locally and rotation as world Euler angles.
    /// </summary>
    private void ChangePosition(int position)
    {

        switch (position)
        {
            case 1:
                transform.localPosition = shootPosition1;
                transform.eulerAngles = shootRotation1;
                break;
            case 2:
                transform.localPosition = shootPosition2;
                transform.eulerAngles = shootRotation2;
                break;
            case 3:
                transform.localPosition = shootPosition3;
                transform.eulerAngles = shootRotation3;
                break;
            case 4:
                transform.localPosition = shootPosition4;
                transform.eulerAngles = shootRotation4;
                break;
            case 5:
                transform.localPosition = shootPosition5;
                transform.eulerAngles = shootRotation5;
                break;
            case 6:
                transform.localPosition = shootPosition6;
                transform.eulerAngles = shootRotation6;
                break;
            case 7:
                transform.localPosition = shootPosition7;
                transform.eulerAngles = shootRotation7;
                break;
            case 8:
                transform.localPosition = shootPosition8;
                transform.eulerAngles = shootRotation8;
                break;
            case 9:
                transform.localPosition = shootPosition9;
                transform.eulerAngles = shootRotation9;
                break;
            case 10:
                transform.localPosition = shootPosition10;
                transform.eulerAngles = shootRotation10;
                break;
            case 11:
                transform.localPosition = shootPosition11;
                transform.eulerAngles = shootRotation11;
                break;
            case 12:
                transform.localPosition = shootPosition12;
                transform.eulerAngles = shootRotation12;
                break;
            case 13:
                transform.localPosition = shootPosition13;
                transform.eulerAngles = shootRotation13;
                break;
            case 14:
                transform.localPosition = shootPosition14;
                transform.eulerAngles = shootRotation14;
                break;
            case 15:
                transform.localPosition = shootPosition15;
                transform.eulerAngles = shootRotation15;
                break;
            case 16:
                transform.localPosition = shootPosition16;
                transform.eulerAngles = shootRotation16;
                break;
        }
    }
}
