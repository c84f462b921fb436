/*
 * Scores a shot when a ball enters this lower rim trigger after passing both upper scanners, whose
 * static flags RimScannerUpOne and RimScannerUpTwo set. Points come from Player.currentPos. The
 * crowd reaction depends on which player was active when the roll started and on the game mode.
 * The result is sent through EventManager.TriggerPinDownCalculated. The roll-start event clears
 * points and both upper flags, so a ball scores only if it passes through the top of the rim after
 * that roll began. Every trigger entry, scored or not, also resets RimHit's static power and
 * canPlay.
 */
using UnityEngine;

public class RimScannerDown : MonoBehaviour
{

    public AudienceManager audienceManager;
    /// <summary>
    /// Per-ball guards: a ball is counted once while its flag is true, and only the other ball
    /// entering this trigger clears it.
    /// </summary>
    public static bool downOne = false;
    public static bool downTwo = false;
    /// <summary>
    /// Result of the latest count; reset to 0 on enable and at each roll start.
    /// </summary>
    public static int points = 0;

    /// <summary>
    /// Set only by IsSpecialEvent.
    /// </summary>
    public static bool isSpecialEventDetected = false;
    public static int specialEventType = 0;
    /// <summary>
    /// Whose crowd reaction to use. It is captured from PlayersManager.ACTIVE_PLAYER at roll start,
    /// so a turn switch while the ball is in flight does not change it, and it starts as player 1.
    /// </summary>
    private int playerSoundType = 1;

    void OnEnable()
    {
        EventManager.onRollStart += EventManager_OnRollStart;
        // Enabling also clears the upper flags, so passes through the rim before this point cannot
        // count.
        points = 0;
        RimScannerUpOne.upOne = false;
        RimScannerUpTwo.upTwo = false;
    }

    void EventManager_OnRollStart()
    {
        playerSoundType = PlayersManager.ACTIVE_PLAYER;
        points = 0;
        RimScannerUpOne.upOne = false;
        RimScannerUpTwo.upTwo = false;
    }

    void OnDisable()
    {
        EventManager.onRollStart -= EventManager_OnRollStart;
    }

    void OnTriggerEnter(Collider obj)
    {
        // Outside an active game nothing is scored, but the RimHit reset at the end still runs.
        if (Player.gameActive)
        {
            if (obj.tag.Equals("Ball1"))
            {
                // Entry by ball one re-arms ball two's guard.
                downTwo = false;
                if (downOne == false)
                {
                    downOne = true;
                    // A basket needs both upper scanners hit since the roll began; otherwise the
                    // crowd reacts to a miss.
                    if (RimScannerUpOne.upOne && RimScannerUpTwo.upTwo)
                    {
                        // Position 1 scores 1, positions 2–5 score 2, and 6–16 score 3; any other
                        // position leaves points unchanged. The first player always gets applause
                        // or cheering, and the second gets the same unless playing against the
                        // CPU.
                        switch (Player.currentPos)
                        {
                            case 1:
                                points = 1;
                                if (playerSoundType == 1)
                                {
                                    audienceManager.Applause();
                                }
                                else
                                {
                                    // Against the CPU, a basket by the second player draws boos
                                    // instead of applause.
                                    if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
                                    {
                                        audienceManager.Booing();
                                    }
                                    else
                                    {
                                        audienceManager.Applause();
                                    }
                                }
                                break;
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                                points = 2;
                                if (playerSoundType == 1)
                                {
                                    audienceManager.Applause();
                                }
                                else
                                {
                                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
                                    {
                                        audienceManager.Booing();
                                    }
                                    else
                                    {
                                        audienceManager.Applause();
                                    }
                                }
                                break;
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                            case 14:
                            case 15:
                            case 16:
                                points = 3;
                                if (playerSoundType == 1)
                                {
                                    audienceManager.Cheer();
                                } 
                                else 
                                {
                                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
                                    {
                                        audienceManager.Booing();
                                    }
                                    else
                                    {
                                        audienceManager.Cheer();
                                    }
                                }
                                break;
                           

                        }
                    }
                    else
                    {
                        // On a miss points is not assigned, so the value sent is whatever was left
                        // since roll start, normally 0.
                        audienceManager.Missed();
                    }

                    // Skipped once the game has been left, so no result is reported.
                    if (!GameManager.GAME_LEAVED)
                    {
                        EventManager.TriggerPinDownCalculated(points);
                    }
                }
            }

            if (obj.tag.Equals("Ball2"))
            {
                // Same flow for ball two, with the guards swapped.
                downOne = false;
                if (downTwo == false)
                {
                    downTwo = true;

                    if (RimScannerUpOne.upOne && RimScannerUpTwo.upTwo)
                    {
                        switch (Player.currentPos)
                        {
                            case 1:
                                points = 1;
                                if (playerSoundType == 1)
                                {
                                    audienceManager.Applause();
                                }
                                else
                                {
                                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
                                    {
                                        audienceManager.Booing();
                                    }
                                    else
                                    {
                                        audienceManager.Applause();
                                    }
                                }
                                break;
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                                points = 2;
                                if (playerSoundType == 1)
                                {
                                    audienceManager.Applause();
                                }
                                else
                                {
                                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
                                    {
                                        audienceManager.Booing();
                                    }
                                    else
                                    {
                                        audienceManager.Applause();
                                    }
                                }
                                break;
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                            case 12:
                            case 13:
                            case 14:
                            case 15:
                            case 16:
                                points = 3;
                                if (playerSoundType == 1)
                                {
                                    audienceManager.Cheer();
                                }
                                else
                                {
                                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU)
                                    {
                                        audienceManager.Booing();
                                    }
                                    else
                                    {
                                        audienceManager.Cheer();
                                    }
                                }
                                break;

                        }
                    }
                    else
                    {
                        audienceManager.Missed();
                    }

                    if (!GameManager.GAME_LEAVED)
                    {
                        EventManager.TriggerPinDownCalculated(points);
                    }
                }
            }
        }
        
        // Runs for any collider entering, inside or outside an active game.
        RimHit.power = 0f;
        RimHit.canPlay = true;
    }

    /// <summary>
    /// The parameter points hides the static field of the same name. Only a zero score with no rim
    /// contact sets the airball flag. specialEventType is 1 either way, so isSpecialEventDetected
    /// is what tells the two cases apart.
    /// </summary>
    public void IsSpecialEvent(int points, bool rimHited)
    {
        if (points == 0 && rimHited == false)
        {
            isSpecialEventDetected = true;
            specialEventType = 1;
            Debug.Log("AIRBALL DETECTED!");
        }
        else
        {
            isSpecialEventDetected = false;
            specialEventType = 1;
        }
    }
}
