/*
 * Sets a static flag when either ball enters this second upper rim trigger, and stops the camera
 * from following.
 */
using UnityEngine;

public class RimScannerUpTwo : MonoBehaviour
{
    public static bool upTwo = false;

    void OnEnable()
    {
        upTwo = false;
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag.Equals("Ball1") || obj.tag.Equals("Ball2"))
        {
            upTwo = true;
            CameraFollowTarget.follow = false;
        }
    }
}
