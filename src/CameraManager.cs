/*
 * Switches between the scene's cameras and moves the main camera during and after a roll.
 * EventManager drives it: game start resets the camera to its recorded start pose, roll start
 * activates the chosen camera type and turns on following, and the stop event ends following.
 * While following, the main camera tracks the active ball along z; while returnCamera is set, it
 * eases back to its start pose, then shows the ball again and raises the ball-ready event. Start
 * records the pose and offset that Reset and Update rely on.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public const int FOLLOW_CAMERA = 1;
    public const int SIDE_CAMERA = 2;
    public const int TOP_CAMERA = 3;
    public const int BALL_CAMERA = 4;
    public const int TOP_SIDE_CAMERA = 5;
    public const int TV_CAMERA = 6;

    public GameObject ballSticker1;
    public GameObject ballSticker2;

    public Camera mainCamera;
    public Camera sideCamera;
    public Camera topCamera;
    public Camera ballCamera;
    public Camera topSideCamera;

    public GameObject animCamera;

    /// <summary>
    /// Static so other code can pick the camera; it takes effect at the next roll start, when
    /// SetActiveCamera reads it, and Reset puts it back to FOLLOW_CAMERA.
    /// </summary>
    public static int activeCameraType = FOLLOW_CAMERA;

    public static bool camFollow = false;
    private Vector3 camStartPos;
    private Quaternion camStartRotation;
    private Vector3 offset;

    public static bool returnCamera = false;

    /// <summary>
    /// Lerp fraction for the return; it grows each frame and goes back to 0.1 when the return
    /// finishes.
    /// </summary>
    private float cameraBackspeed = 0.1f;

    public Material screenShot;

    public GameObject targetToFollow;
    public GameObject targetToFollow2;

    public static bool takeScreenShotSpecialEvent = false;

    public GameObject target;

    void Start()
    {
        GameManager.instance.SetCameraManager(this);

        camStartPos = mainCamera.transform.localPosition;
        camStartRotation = mainCamera.transform.localRotation;

        // Only offset.z is used, taken from the first ball and applied to both. Example: ball at z
        // 2 and camera at z -3 give offset.z 5, so with the ball at z 10 the camera sits at z 5.
        offset = targetToFollow.transform.localPosition - camStartPos;
    }

    public void Reset()
    {
        camFollow = false;

        returnCamera = false;

        mainCamera.transform.localPosition = camStartPos;
        mainCamera.transform.localRotation = camStartRotation;

        // Reset always ends with the main camera alone active, whatever type was chosen before.
        activeCameraType = FOLLOW_CAMERA;

        ForceFollowCamera();
    }

    private void OnEnable()
    {
        EventManager.onRollStart += EventManager_onRollStart;
        EventManager.onStopCamera += EventManager_onStopCamera;
        EventManager.onGameStart += EventManager_OnGameStart;
    }

    

    private void OnDisable()
    {
        EventManager.onRollStart -= EventManager_onRollStart;
        EventManager.onStopCamera -= EventManager_onStopCamera;
        EventManager.onGameStart -= EventManager_OnGameStart;
    }

    private void EventManager_OnGameStart()
    {
        Reset();
    }

    private void EventManager_onRollStart()
    {
        SetActiveCamera();

        camFollow = true;
    }

    private void EventManager_onStopCamera()
    {
        camFollow = false;
    }

    void Update()
    {
        // The cast truncates, so any timeScale below 1, such as 0.5, also counts as 0 and freezes
        // both the return and the follow.
        if ((int)Time.timeScale == 0)
        {
            return;
        }

        if (returnCamera)
        {
            // With a growing fraction each step covers more of the gap: 0.1 on the first frame,
            // 0.11 on the next, and around the 91st frame the fraction reaches 1, landing on the
            // start pose.
            mainCamera.transform.localPosition = Vector3.Lerp(mainCamera.transform.localPosition, camStartPos, cameraBackspeed);
            mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, camStartRotation, cameraBackspeed);

            cameraBackspeed += 0.01f;

            // Unity's Vector3 equality is approximate, so this finishes once the camera is within
            // a tiny distance of the start position; rotation is not checked.
            if (mainCamera.transform.localPosition == camStartPos)
            {
                // Only the active ball and its sticker have their renderers turned back on.
                if (Player.activeBall == BALL_TYPE.TYPE_ONE)
                {
                    targetToFollow.transform.gameObject.GetComponent<Renderer>().enabled = true;
                    ballSticker1.GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    targetToFollow2.transform.gameObject.GetComponent<Renderer>().enabled = true;
                    ballSticker2.GetComponent<Renderer>().enabled = true;
                }

                cameraBackspeed = 0.1f;

                // Raised once per return, since returnCamera is cleared right after in the same
                // block.
                EventManager.TriggerBallReady();

                returnCamera = false;
            }


        }

        if (camFollow)
        {
            if (Player.activeBall == BALL_TYPE.TYPE_ONE)
            {
                // Keeps the camera's x and y and moves z to the ball's z minus offset.z.
                Vector3 pos = new Vector3(mainCamera.transform.localPosition.x, mainCamera.transform.localPosition.y, targetToFollow.transform.localPosition.z - offset.z);
                // Added to the current height every frame, so the camera climbs while following:
                // 30 frames raise it by 3 units.
                pos.y += 0.1f;

                mainCamera.transform.localPosition = pos;
            }
            else
            {
                Vector3 pos = new Vector3(mainCamera.transform.localPosition.x, mainCamera.transform.localPosition.y, targetToFollow2.transform.localPosition.z - offset.z);
                pos.y += 0.1f;

                mainCamera.transform.localPosition = pos;
            }


            // The camera only turns toward target once it is at or above target's world height;
            // below that its rotation is left unchanged.
            if (mainCamera.transform.position.y >= target.transform.position.y)
            {
                mainCamera.transform.LookAt(target.transform);
            }




        }
    }

    private void SmoothLook(Transform obj, Vector3 newDirection)
    {
        // Moves 10% of the remaining rotation toward the given direction per call, so repeated
        // calls ease in.
        obj.localRotation = Quaternion.Lerp(obj.localRotation, Quaternion.LookRotation(newDirection), 0.1f);
    }

    public void ForceFollowCamera()
    {
        // Activates the main camera and deactivates the rest regardless of activeCameraType.
        mainCamera.gameObject.SetActive(true);
        animCamera.SetActive(false);
        sideCamera.gameObject.SetActive(false);
        topCamera.gameObject.SetActive(false);
        ballCamera.gameObject.SetActive(false);
        topSideCamera.gameObject.SetActive(false);
    }

    public void SetActiveCamera()
    {
        // Each case leaves exactly one camera object active; an unknown type falls back to the
        // main camera, as FOLLOW_CAMERA does.
        switch (activeCameraType)
        {
            case FOLLOW_CAMERA:
                mainCamera.gameObject.SetActive(true);
                sideCamera.gameObject.SetActive(false);
                topCamera.gameObject.SetActive(false);
                ballCamera.gameObject.SetActive(false);
                topSideCamera.gameObject.SetActive(false);
                animCamera.SetActive(false);
                break;

            case SIDE_CAMERA:
                sideCamera.gameObject.SetActive(true);
                mainCamera.gameObject.SetActive(false);
                ballCamera.gameObject.SetActive(false);
                topCamera.gameObject.SetActive(false);
                topSideCamera.gameObject.SetActive(false);
                animCamera.SetActive(false);
                break;

            case TOP_CAMERA:
                topCamera.gameObject.SetActive(true);
                mainCamera.gameObject.SetActive(false);
                ballCamera.gameObject.SetActive(false);
                sideCamera.gameObject.SetActive(false);
                topSideCamera.gameObject.SetActive(false);
                animCamera.SetActive(false);
                break;

            case BALL_CAMERA:
                ballCamera.gameObject.SetActive(true);
                mainCamera.gameObject.SetActive(false);
                sideCamera.gameObject.SetActive(false);
                topCamera.gameObject.SetActive(false);
                topSideCamera.gameObject.SetActive(false);
                animCamera.SetActive(false);
                break;
            case TOP_SIDE_CAMERA:
                topSideCamera.gameObject.SetActive(true);
                mainCamera.gameObject.SetActive(false);
                sideCamera.gameObject.SetActive(false);
                topCamera.gameObject.SetActive(false);
                ballCamera.gameObject.SetActive(false);
                animCamera.SetActive(false);
                break;
            case TV_CAMERA:
                animCamera.SetActive(true);
                topSideCamera.gameObject.SetActive(false);
                mainCamera.gameObject.SetActive(false);
                sideCamera.gameObject.SetActive(false);
                topCamera.gameObject.SetActive(false);
                ballCamera.gameObject.SetActive(false);
                break;

            default:
                mainCamera.gameObject.SetActive(true);
                sideCamera.gameObject.SetActive(false);
                topCamera.gameObject.SetActive(false);
                ballCamera.gameObject.SetActive(false);
                topSideCamera.gameObject.SetActive(false);
                animCamera.SetActive(false);
                break;
        }
    }

}
