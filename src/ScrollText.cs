/*
 * Scrolls a material's texture to the left by setting its horizontal offset from the accumulated
 * smoothed frame time.
 */
using UnityEngine;

public class ScrollText : MonoBehaviour
{

    //Public variables
    public Material textMaterial;
    public float scrollSpeed_X = 0.05f;


    //Private
    private float offsetX = 0f;
    private float time = 0f;


    void Update()
    {
        time += Time.smoothDeltaTime;
        // Once the offset reaches 1, a full width has scrolled. The time restarts and the offset
        // drops by one, and no new offset is applied on that frame.
        if (offsetX < 1f)
        {
            offsetX = time * scrollSpeed_X;
            textMaterial.mainTextureOffset = new Vector2(-offsetX, 0);
        }
        else
        {
            offsetX = offsetX - 1;
            time = 0f;
        }
    }
}
