/*
 * Scrolls two billboard materials vertically in twelve notches about 0.083 apart, pausing between
 * notches. A repeating timer opens a gate. While the gate is open, Update moves the texture offset
 * until the next notch is passed, then shuts the gate. The left material gets +offsetY and the
 * right one -offsetY, so the two always move in opposite directions by the same amount. After the
 * twelfth notch both offsets return to zero and the cycle repeats.
 */
using UnityEngine;

public class BillboardScroll : MonoBehaviour
{
    public Material billboardMaterialLeft;
    public Material billboardMaterialRight;

    /// <summary>
    /// Offset units per second while a notch is moving; at 0.05, one notch of about 0.083 takes
    /// roughly 1.7 seconds.
    /// </summary>
    public float scrollSpeed_Y = 0.05f;
    /// <summary>
    /// Seconds between timer ticks that release the next notch. Ticks are counted from the start of
    /// play, not from the end of the previous notch.
    /// </summary>
    public float changeRate = 5f; 

    float offsetY;
    float microStep;

    /// <summary>
    /// Notch being scrolled toward, from 1 to 12. It is static, so every instance shares it, and
    /// Start puts it back to 1.
    /// </summary>
    public static int currentStep = 1;
    private bool canChange;

    private void Start()
    {
        canChange = false;

        currentStep = 1;
        microStep = 0;
        offsetY = 0;

        // Fires at once and then every changeRate seconds; with the defaults, a 5 second tick and
        // a 1.7 second scroll leave about 3.3 seconds of stillness per notch.
        InvokeRepeating("ChangeBillboardAd", 0f, changeRate);           
    }

    private void ChangeBillboardAd()
    {
        canChange = true;
    }

    void Update()
    {
        if (canChange)
        {
            // Scaled by frame time, so a notch takes the same time at any frame rate.
            microStep = scrollSpeed_Y * Time.deltaTime;
            offsetY += microStep;

            // Each branch fires once the offset passes its notch: it clamps the overshoot back
            // onto the notch, advances the step and closes the gate until the next tick. Example:
            // at step 1 with offsetY 0.085, offsetY is set to 0.0833 and the step becomes 2.
            if (currentStep == 1 && offsetY > 0.0833f)
            {
                offsetY = 0.0833f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 2 && offsetY > 0.166f)
            {
                offsetY = 0.166f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 3 && offsetY > 0.249f)
            {
                offsetY = 0.249f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 4 && offsetY > 0.333f)
            {
                offsetY = 0.333f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 5 && offsetY > 0.416f)
            {
                offsetY = 0.416f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 6 && offsetY > 0.499f)
            {
                offsetY = 0.499f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 7 && offsetY > 0.583f)
            {
                offsetY = 0.583f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 8 && offsetY > 0.666f)
            {
                offsetY = 0.666f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 9 && offsetY > 0.749f)
            {
                offsetY = 0.749f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 10 && offsetY > 0.833f)
            {
                offsetY = 0.833f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 11 && offsetY > 0.916f)
            {
                offsetY = 0.916f;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep++;
                canChange = false;
            }
            else if (currentStep == 12 && offsetY > 0.999f)
            {
                // Past the last notch the offset wraps to 0 instead of being clamped, and the step
                // count starts over at 1.
                offsetY = 0;
                billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
                billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
                currentStep = 1;
                canChange = false;
            }

            // Applies the offset on every moving frame, so the scroll is smooth between notches;
            // after a clamp this just writes the same values again.
            billboardMaterialLeft.mainTextureOffset = new Vector2(0, offsetY);
            billboardMaterialRight.mainTextureOffset = new Vector2(0, -offsetY);
        }
    }
}
