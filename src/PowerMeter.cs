/*
 * Drives a power bar with two markers. A moving mark shows the raw swipe value from Player, and a
 * fixed line shows the target height for the current shooting position. Player calls SetPowerMeter
 * and ResetPowerMeter during a touch and SetPowerMarkPosition on reset. The position-changed and
 * game-start events also move the line on their own. Map is the shared linear rescale used in
 * Player's power math.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerMeter : MonoBehaviour
{
    public GameObject powerMark;
    public GameObject powerMarkPosition;

    /// <summary>
    /// Last value passed to SetPowerMeter; ResetPowerMeter moves the mark but leaves this
    /// unchanged.
    /// </summary>
    private float currentValue;
    private int currentMarkPos = 1;

    float[] startHSB = new float[3];
    float[] endHSB = new float[3];

    

    void Start()
	{
        currentMarkPos = 1;
        SetPowerMarkPosition(currentMarkPos);
    }
    //-------------------Event Manager-----------------------------
    void OnEnable()
    {
        EventManager.onPositionChanged += EventManager_OnPositionChanged;
        EventManager.onGameStart += EventManager_OnGameStart;
    }

    void EventManager_OnPositionChanged(int position)
    {
        currentMarkPos = position;
        SetPowerMarkPosition(currentMarkPos);
    }

    /// <summary>
    /// Waits until Player.ballReady is true, then moves the line for the stored position.
    /// </summary>
    IEnumerator WaitForBallRady()
    {
        yield return new WaitUntil(() => Player.ballReady == true);
        SetPowerMarkPosition(currentMarkPos);
    }

    void EventManager_OnGameStart()
    {
        currentMarkPos = 1;
        ResetPowerMeter();
        SetPowerMarkPosition(currentMarkPos);
    }

    void OnDisable()
    {
        EventManager.onPositionChanged -= EventManager_OnPositionChanged;
        EventManager.onGameStart -= EventManager_OnGameStart;
    }
    //-------------------Event Manager-----------------------------
    public void SetPowerMarkPosition (int pos)
	{
        switch (pos)
		{
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                powerMarkPosition.transform.localPosition = new Vector3(powerMarkPosition.transform.localPosition.x, 100f, powerMarkPosition.transform.localPosition.z);
                break;
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                powerMarkPosition.transform.localPosition = new Vector3(powerMarkPosition.transform.localPosition.x, 150f, powerMarkPosition.transform.localPosition.z);
                break;
            case 11:
            case 12:
            case 13:
                powerMarkPosition.transform.localPosition = new Vector3(powerMarkPosition.transform.localPosition.x, 200f, powerMarkPosition.transform.localPosition.z);
                break;
            case 14:
            case 15:
            case 16:
                powerMarkPosition.transform.localPosition = new Vector3(powerMarkPosition.transform.localPosition.x, 250f, powerMarkPosition.transform.localPosition.z);
                break;
            case 17:
                powerMarkPosition.transform.localPosition = new Vector3(powerMarkPosition.transform.localPosition.x, 275f, powerMarkPosition.transform.localPosition.z);
                break;
        }
    }

    /// <summary>
    /// Blends from the smaller hue at p = 0 to the larger at p = 1, whichever array holds it: hues
    /// 0.2 and 0.6 with p = 0.5 give 0.4. Saturation and brightness are the averages of the two
    /// arrays.
    /// </summary>
    public Color interpolate(float p)
    {
        float s = (startHSB[1] + endHSB[1]) / 2f;
        float b = (startHSB[2] + endHSB[2]) / 2f;



        float minHue = 0f;
        float maxHue = 0f;


        if (startHSB[0] > endHSB[0])
        {
            minHue = startHSB[0];
            maxHue = endHSB[0];
        }
        else
        {
            maxHue = startHSB[0];
            minHue = endHSB[0];
        }


        float hue = (minHue - maxHue) * p + maxHue;
        return Color.HSVToRGB(hue, s, b);
    }


    public Color getColor(float power)
    {
        // Example: a power of 0.5 gives hue 0.2.
        float newPower = power * 0.4f; // Reduce HSV Hue to produce RYB
        float saturation = 0.9f;
        float brightness = 0.9f;

        return Color.HSVToRGB(newPower, saturation, brightness); // Return the resulting RGB values
    }


    public void ResetPowerMeter()
	{
        // Parks the mark near the bottom of the bar.
        powerMark.transform.localPosition = new Vector3(25f, 5f, 0f);
    }

    public void SetPowerMeter(float value)
    {
        currentValue = value;
        powerMark.transform.localPosition = new Vector3(25f, value, 0f);
    }

    public float GetValue()
	{
        return currentValue;
    }



    /// <summary>
    /// Unclamped linear remap: Map(25, -50, 50, -12.5, 12.5) is 75 * 25 / 100 - 12.5 = 6.25. Equal
    /// in_min and in_max divide by zero, which gives infinity or NaN.
    /// </summary>
    public static float Map(float x, float in_min, float in_max, float out_min, float out_max)
    {
        return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
    }
}
