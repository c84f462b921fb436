/*
 * Records whether a "sensor" object touched the rim during the current roll. It also plays a rim
 * sound once, with its volume based on the peak rotation of the touching object.
 */
using UnityEngine;

public class RimHit : MonoBehaviour {

    public AudioSource sfx;
    public AudioClip soundSfx;

	public static bool rimHited;

    public static float power;

    public static bool canPlay = true;


    void OnEnable()
    {
        EventManager.onRollStart += EventManager_OnRollStart;
    }

    void EventManager_OnRollStart()
    {
        rimHited = false;
    }

    void OnDisable()
    {
        EventManager.onRollStart -= EventManager_OnRollStart;
    }

    void OnTriggerEnter(Collider colider)
    {
        if (colider.tag.Equals("sensor"))
        {

            rimHited = true;

        }
    }

    /// <summary>
    /// Each frame the power value rises while |rotation.x| keeps increasing. The first frame it
    /// does not increase, the sound plays once and canPlay becomes false. Here rotation.x is a
    /// quaternion component, not an angle.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        
        if(canPlay)
        {
            if(Mathf.Abs(collision.gameObject.transform.rotation.x) > power )
            {
                power = Mathf.Abs(collision.gameObject.transform.rotation.x);
            }
            else
            {
                canPlay = false;
                if (GameManager.soundOn == 0)
				{
                    // Scales power in place. For example, 0.85 becomes 150, the middle of the
                    // 0–300 input range passed to PowerMeter.Map.
                    power = power * 1000 - 700;
                    if(sfx != null && soundSfx != null)
                    {
                        float volume = PowerMeter.Map(power, 0, 300, 0, AudioManager.SFX_VOLUME);
                        sfx.PlayOneShot(soundSfx, volume);
                    }
                       
                }
            }
        }
        
    }
}
