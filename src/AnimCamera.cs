/*
 * Each frame, after Update-driven movement, turns this object to face whichever target ball
 * Player.activeBall selects.
 */
using UnityEngine;

public class AnimCamera : MonoBehaviour
{
    public GameObject targetBall1;
    public GameObject targetBall2;

    void LateUpdate()
    {
        if (Player.activeBall == BALL_TYPE.TYPE_ONE)
        {
            transform.LookAt(targetBall1.transform);
        }
        else
        {
            transform.LookAt(targetBall2.transform);
        }
    }
}
