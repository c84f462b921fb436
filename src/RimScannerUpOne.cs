/*
 * Marks, through a static flag, that a ball crossed this upper rim trigger, and stops the camera
 * from following.
 */
using UnityEngine;

public class RimScannerUpOne : MonoBehaviour
{
    public static bool upOne = false;

	void OnEnable()
    {
        upOne = false;
    }

    void OnTriggerEnter(Collider obj)
    {
        if(obj.tag.Equals("Ball1") || obj.tag.Equals("Ball2"))
        {
            upOne = true;
            CameraFollowTarget.follow = false;
        }
    }
}
