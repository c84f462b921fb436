/*
 * Detects a special shot when a ball tagged Ball1 or Ball2 enters this trigger, using static flags
 * set by the rim scanners, RimHit and TableHit. The result goes into the static fields
 * isSpecialEventDetected and specialEventType for other code to read. For a human shooter still in
 * play, it also captures the screen into the screenShot material and turns on the flash object.
 * Each EventManager.onRollStart clears the per-roll flags, so there is at most one detection per
 * roll.
 */
using UnityEngine;
using System.Collections;

public class NewsDetector : MonoBehaviour {
    /// <summary>
    /// Static, so all instances share it; it is cleared at every roll start and set only when a
    /// trigger entry qualifies.
    /// </summary>
    public static bool isSpecialEventDetected = false;
    /// <summary>
    /// Set to 0 when both upper rim scanners are flagged and to 1 otherwise.
    /// </summary>
    public static int specialEventType;

    /// <summary>
    /// Allocated once at the screen size in Awake and reused, so each capture overwrites the
    /// previous one.
    /// </summary>
    Texture2D tex;

    public TextMesh playerNameBoard;
    public Material screenShot;
    public GameObject panelGame;
    public GameObject cameraFlash;
    /// <summary>
    /// Stops a second trigger entry in the same roll from detecting and capturing again; only
    /// onRollStart clears it.
    /// </summary>
    private bool screenShotTaken = false;
    void Awake()
    {
        tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
    }
    /// <summary>
    /// Hides the game panel and the name board so they are left out of the capture. Only the name
    /// board is shown again here; panelGame stays inactive.
    /// </summary>
    IEnumerator TakeScreenshot()
    {
        panelGame.SetActive(false);
        playerNameBoard.gameObject.SetActive(false);
        // ReadPixels has to wait for the end of the frame, after rendering has finished, to read a
        // complete image.
        yield return new WaitForEndOfFrame();
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        screenShot.SetTexture("_MainTex", tex);
        playerNameBoard.gameObject.SetActive(true);
        Resources.UnloadUnusedAssets();
    }

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable so a disabled detector gets no roll events.
        EventManager.onRollStart += EventManager_onRollStart;
    }

    void OnDisable()
    {
        EventManager.onRollStart -= EventManager_onRollStart;
    }

    void EventManager_onRollStart()
    {
        screenShotTaken = false;
        isSpecialEventDetected = false;
    }

    void OnTriggerEnter(Collider obj)
    {
        // Against the CPU, player two never raises a news event.
        if(PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU && PlayersManager.ACTIVE_PLAYER == 2)
        {
            return;
        }
        if (obj.tag.Equals("Ball1") || obj.tag.Equals("Ball2"))
        {
            // When both upper scanners are flagged the shot is classed as type 0; otherwise the
            // else branch classes it as type 1.
            if (RimScannerUpOne.upOne && RimScannerUpTwo.upTwo)
            {
                // The shot qualifies only if neither the rim nor the table was touched this roll
                // and nothing was captured yet.
                if (!RimHit.rimHited && !TableHit.TABLE_HITED && !screenShotTaken)
                {
                    specialEventType = 0;
                    isSpecialEventDetected = true;
                    screenShotTaken = true;
                    // In one-player and two-player modes either player can trigger a capture.
                    // Against the CPU only player one can, since player two already returned
                    // earlier.
                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_ONE_PLAYER || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS)
                    {
                        // No capture at position 16 or once the active player has finished.
                        if (
                            (PlayersManager.ACTIVE_PLAYER == 1 && PlayerOne.currentPos != 16 && !PlayerOne.PLAYER_ONE_FINISHED) ||
                            (PlayersManager.ACTIVE_PLAYER == 2 && PlayerTwo.currentPos != 16 && !PlayerTwo.PLAYER_TWO_FINISHED)
                            )
                        {
                            StartCoroutine("TakeScreenshot");
                            cameraFlash.SetActive(true);
                        }
                    }
                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU && PlayersManager.ACTIVE_PLAYER == 1  && PlayerOne.currentPos != 16 && !PlayerOne.PLAYER_ONE_FINISHED)
                    {
                        StartCoroutine("TakeScreenshot");
                        cameraFlash.SetActive(true);
                    }
                }
                else
                {
                    // Reached when the rim or table was hit or a capture already happened this
                    // roll. It clears the detection and resets the shared table-hit flag.
                    isSpecialEventDetected = false;
                    TableHit.TABLE_HITED = false;
                }
            }
            else
            {
                if (!RimHit.rimHited && !TableHit.TABLE_HITED && !screenShotTaken)
                {
                    specialEventType = 1;
                    isSpecialEventDetected = true;
                    screenShotTaken = true;
                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_ONE_PLAYER || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS)
                    {
                        // In this branch the one- and two-player check uses position 16 only.
                        if (
                            (PlayersManager.ACTIVE_PLAYER == 1 && PlayerOne.currentPos != 16) ||
                            (PlayersManager.ACTIVE_PLAYER == 2 && PlayerTwo.currentPos != 16)
                            )
                        {
                            StartCoroutine("TakeScreenshot");
                            cameraFlash.SetActive(true);
                        }
                    }
                    if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU && PlayersManager.ACTIVE_PLAYER == 1 && PlayerOne.currentPos != 16 && !PlayerOne.PLAYER_ONE_FINISHED)
                    {
                        StartCoroutine("TakeScreenshot");
                        cameraFlash.SetActive(true);
                    }
                }
                else
                {
                    isSpecialEventDetected = false;
                    TableHit.TABLE_HITED = false;
                }
            }
        }        
    }
}
