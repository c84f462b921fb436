/*
 * Saves a screenshot at twice the screen resolution each time the space key goes down.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour {

    private int screenshotCount;

    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            Application.CaptureScreenshot("Screenshot" + screenshotCount + ".png", 2);
            // The counter starts at 0 on every run, so files from an earlier session get the same
            // names.
            screenshotCount++;
        }
    }
}
