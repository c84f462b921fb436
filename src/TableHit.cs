/*
 * Sets a static flag when either ball collides with this object; nothing here clears it.
 */
using UnityEngine;

public class TableHit : MonoBehaviour
{
    public static bool TABLE_HITED = false;

    void OnCollisionEnter(Collision obj)
    {
        if (obj.gameObject.tag.Equals("Ball1") || obj.gameObject.tag.Equals("Ball2"))
        {
            TABLE_HITED = true;
        }
    }
}
