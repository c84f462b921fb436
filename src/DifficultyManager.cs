/*
 * Keeps a static difficulty level between 2 and 4. It loads the level from PlayerPrefs when
 * enabled and mirrors it in a slider, whose changes update the UI and save the level back.
 * OnEnable reads the stored value, pushes it into the slider, then calls SliderChanged directly so
 * the visuals and saved value match the loaded level.
 */
using UnityEngine.UI;
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    public static int DIFFICULTY = 2;

    void Start()
    {
    }

    private void OnEnable()
    {
        // A missing key reads as 0, which the next check raises to 2.
        DIFFICULTY = PlayerPrefs.GetInt("Difficulty");

        if (DIFFICULTY < 2)
        {
            DIFFICULTY = 2;
        }

        slider.value = DIFFICULTY;

        SliderChanged(DIFFICULTY);
    }

    public GameObject powerBar;
    public GameObject powerBarMark;
    public Text text;
    public Sprite sliderMarkCenter;
    public Sprite sliderMarkLeft;
    public Sprite sliderMarkRight;
    public GameObject yellowAddon;
    public Image sliderMark;
    public Slider slider;

    public void SliderChanged(float value)
    {
        int v = (int)value;
        // Out-of-range values are clamped and written back to the slider. Fractions are truncated
        // by the cast, so 3.7 becomes 3.
        if (value < 2)
        {
            slider.value = 2;
            v = 2;
        }
        else if (value > 4)
        {
            slider.value = 4;
            v = 4;
        }

        // Level 2 shows the power bar and its mark, 3 shows the bar only, and 4 hides both and
        // shows the yellow addon.
        switch (v)
        {
            case 2:
                sliderMark.sprite = sliderMarkRight;
                yellowAddon.SetActive(false);
                DIFFICULTY = 2;
                powerBar.SetActive(true);
                powerBarMark.SetActive(true);

                break;
            case 3:
                sliderMark.sprite = sliderMarkCenter;
                yellowAddon.SetActive(false);
                DIFFICULTY = 3;
                powerBar.SetActive(true);
                powerBarMark.SetActive(false);
                break;
            case 4:
                sliderMark.sprite = sliderMarkLeft;
                yellowAddon.SetActive(true);
                DIFFICULTY = 4;
                powerBar.SetActive(false);
                powerBarMark.SetActive(false);
                break;
            default:
                break;
        }
        // Saves on every call, including the one from OnEnable.
        PlayerPrefs.SetInt("Difficulty", DIFFICULTY);
    }
}
