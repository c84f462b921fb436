/*
 * Each late frame, after Update-driven movement, turns this object toward targetOne or targetTwo,
 * depending on which ball type Player.activeBall holds.
 */
using UnityEngine;

public class AudienceLookAtTarget : MonoBehaviour
{
    public GameObject targetOne;
    public GameObject targetTwo;
    private Vector3 targetPos;

    private void Start()
    {
        transform.forward = -transform.forward;
    }

    void LateUpdate()
    {
        if(Player.activeBall == BALL_TYPE.TYPE_ONE)
        {
            transform.LookAt(targetOne.transform);
        }
        else
        {
            transform.LookAt(targetTwo.transform);
        }
    }
}
