/*
 * Keeps this object half a unit above and two units behind, on local z, whichever ball
 * Player.activeBall selects, and aims at it. It stops moving when EventManager's stop-camera event
 * arrives and stays where it was.
 */
using UnityEngine;

public class CameraMoveWithObject : MonoBehaviour
{
    public GameObject objectToMoveWith;
    public GameObject objectToMoveWith2;    
    public bool moveWithObject = true;

    void OnEnable()
    {
        moveWithObject = true;
        // Subscribed here and removed in OnDisable, so a disabled component gets no events;
        // enabling it again also resumes following.
        EventManager.onStopCamera += EventManager_onStopCamera;
    }

    void OnDisable()
    {
        EventManager.onStopCamera -= EventManager_onStopCamera;
    }

    private void EventManager_onStopCamera()
    {
        moveWithObject = false;
    }

    void Update()
    {
        if (moveWithObject)
        {
            if (Player.activeBall == BALL_TYPE.TYPE_ONE)
            {
                // Offsets are applied to local positions, that is, relative to each object's own
                // parent.
                float newZ = objectToMoveWith.transform.localPosition.z - 2; ;
                float newY = objectToMoveWith.transform.localPosition.y + 0.5f;

                transform.localPosition = new Vector3(objectToMoveWith.transform.localPosition.x, newY, newZ);

                transform.LookAt(objectToMoveWith.transform);
            }
            else
            {
                float newZ = objectToMoveWith2.transform.localPosition.z - 2; ;
                float newY = objectToMoveWith2.transform.localPosition.y + 0.5f;

                transform.localPosition = new Vector3(objectToMoveWith2.transform.localPosition.x, newY, newZ);

                transform.LookAt(objectToMoveWith2.transform);
            }
        }
    }
}
