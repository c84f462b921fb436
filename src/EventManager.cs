/*
 * Acts as a static event hub. Each game moment has a delegate type, a static event and a Trigger
 * method that raises it only when a handler is subscribed. Because the events are static, callers
 * need no instance, and handlers stay attached until they remove themselves. Four triggers (ball
 * ready, pins down, player switch and news effect) are suppressed once GameManager.GAME_LEAVED is
 * set. The pause, unpause, leave and start triggers also change the screen sleep timeout.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public delegate void PositionChanged(int position);
    public static event PositionChanged onPositionChanged;

    public delegate void CounterEnd(int activePlayer);
    public static event CounterEnd onCounterEnd;

    public delegate void GamePaused();
    public static event GamePaused onGamePaused;

    public delegate void GameUnPaused();
    public static event GameUnPaused onGameUnPaused;

    public delegate void GameLeaved();
    public static event GameLeaved onGameLeaved;

    public delegate void PinSet();
    public static event PinSet onPinSet;

    public delegate void BallReady();
    public static event BallReady onBallReady;

    public delegate void StartRoll();
    public static event StartRoll onRollStart;

    public delegate void PinDownCalculated(int pinsDownCount);
    public static event PinDownCalculated onPinDownCalculated;

    public delegate void SwitchPlayer(int activePlayer);
    public static event SwitchPlayer onSwitchPlayer;

    public delegate void StopCamera();
    public static event StopCamera onStopCamera;

    public delegate void ShowNewsEffect(int specEventType);
    public static event ShowNewsEffect onShowNewsEffect;

    public delegate void EndTurn(int activePlayer);
    public static event EndTurn onEndTurn;

    public delegate void Tidy();
    public static event Tidy onTidy;

    public delegate void Reset();
    public static event Reset onReset;

    public delegate void GameStart();
    public static event GameStart onGameStart;

    public delegate void GameEnd();
    public static event GameEnd onGameEnd;

    public static void TriggerPositionChanged(int position)
    {
        // The null check is needed because invoking an event with no subscribers throws a
        // NullReferenceException.
        if (onPositionChanged != null)
            onPositionChanged(position);
    }

    public static void TriggerCounterEnd(int activePlayer)
    {
        if (onCounterEnd != null)
            onCounterEnd(activePlayer);
    }

    /// <summary>
    /// The sleep timeout is restored to the system setting only when a handler exists. With no
    /// subscribers, the screen setting is left unchanged.
    /// </summary>
    public static void TriggerGamePaused()
    {
        if (onGamePaused != null)
        {
            onGamePaused();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    /// <summary>
    /// Keeps the screen awake again after a pause, but only when the event has subscribers.
    /// </summary>
    public static void TriggerGameUnPaused()
    {
        if (onGameUnPaused != null)
        {
            onGameUnPaused();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }

    /// <summary>
    /// Leaving restores normal screen sleep after the handlers run.
    /// </summary>
    public static void TriggerGameLeaved()
    {
        if (onGameLeaved != null)
        {
            onGameLeaved();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static void TriggerPinSet()
    {
        if (onPinSet != null)
            onPinSet();
    }

    /// <summary>
    /// Nothing is raised after GameManager.GAME_LEAVED is set, so handlers do not react to a ball
    /// becoming ready once the game has been left.
    /// </summary>
    public static void TriggerBallReady()
    {
        if(onBallReady != null && !GameManager.GAME_LEAVED)
        {
            onBallReady();
        }
    }

    public static void TriggerStartRoll()
    {
        if (onRollStart != null)
            onRollStart();
    }

    /// <summary>
    /// Pin counts reported after leaving the game are dropped.
    /// </summary>
    public static void TriggerPinDownCalculated(int pinsDownCount)
    {
        if (onPinDownCalculated != null && !GameManager.GAME_LEAVED) {
            onPinDownCalculated(pinsDownCount);        
        } 
    }

    /// <summary>
    /// Player switches are dropped after leaving the game.
    /// </summary>
    public static void TriggerSwitchPlayer(int activePlayer)
    {
        if (onSwitchPlayer != null && !GameManager.GAME_LEAVED)
        { 
            onSwitchPlayer(activePlayer);
        }
    }

    public static void TriggerStopCamera()
    {
        if (onStopCamera != null)
            onStopCamera();
    }

    /// <summary>
    /// Special-event effects are suppressed after leaving the game.
    /// </summary>
    public static void TriggerShowNewsEffect(int specEventType)
    {
        if(onShowNewsEffect != null && !GameManager.GAME_LEAVED)
        {
            onShowNewsEffect(specEventType);
        }
    }

    public static void TriggerEndTurn(int activePlayer)
    {
        if (onEndTurn != null)
            onEndTurn(activePlayer);
    }

    public static void TriggerTidy()
    {
        if (onTidy != null)
            onTidy();
    }

    public static void TriggerReset()
    {
        if (onReset != null)
            onReset();
    }

    /// <summary>
    /// Handlers run first, then the screen is kept awake for play. With no subscribers, the sleep
    /// setting is not changed.
    /// </summary>
    public static void TriggerGameStart()
    {
        if (onGameStart != null)
        {
            onGameStart();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }

    public static void TriggerGameEnd()
    {
        if (onGameEnd != null)
            onGameEnd();
    }
}
