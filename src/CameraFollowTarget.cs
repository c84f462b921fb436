/*
 * Each frame, while the static follow flag is set, turns the attached camera toward the object
 * matching Player.activeBall.
 */
using UnityEngine;

public class CameraFollowTarget : MonoBehaviour
{
    private Camera cam;    
    public GameObject objectToFollow;
    public GameObject objectToFollow2;    

    /// <summary>
    /// Static, so one value is shared by every instance of this component.
    /// </summary>
    public static bool follow = true;

    void OnEnable()
    {
        cam = GetComponent<Camera>();
        // Enabling the component again always turns following back on.
        follow = true;
    }

    void Update()
    {
        if (follow)
        {
            if (Player.activeBall == BALL_TYPE.TYPE_ONE)
            {
                cam.transform.LookAt(objectToFollow.transform);
            }
            else
            {
                cam.transform.LookAt(objectToFollow2.transform);
            }     
        }                
    }
}
