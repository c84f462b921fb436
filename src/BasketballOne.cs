/*
 * Plays an impact sound for ball one, scaled by collision speed, and raises camera events when the
 * ball enters tagged trigger zones. Leaving the game mutes it until the component is disabled.
 */
using UnityEngine;

public class BasketballOne : MonoBehaviour
{
    AudioSource source;
    public AudioClip clip;

    public bool canTrigger = true;
    bool canPlay = true;

    void EventManager_OnGameLeaved()
    {
        canPlay = false;
    }

    void OnEnable()
    {
        source = GetComponentInChildren<AudioSource>();
        EventManager.onGameLeaved += EventManager_OnGameLeaved;
    }

    void OnDisable()
    {
        canPlay = true;
        EventManager.onGameLeaved -= EventManager_OnGameLeaved;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Sounds only while GameManager.soundOn is 0 and both the source and clip exist.
        if (canPlay && GameManager.soundOn == 0 && source != null && clip != null)
        {
            // Passes the impact speed to PowerMeter.Map with an input range of 0 to 15 and an
            // output range of 0 to SFX_VOLUME.
            float value = PowerMeter.Map(collision.relativeVelocity.magnitude, 0.0f, 15.0f, 0.0f, AudioManager.SFX_VOLUME);
            source.PlayOneShot(clip, value);
        }
    }

    void OnTriggerEnter(Collider colider)
    {
        // canTrigger lets StartRoll fire only once until something sets the flag back.
        if(canTrigger && colider.tag.Equals("CameraFollow"))
        {
            EventManager.TriggerStartRoll();
            canTrigger = false;
        }

        if (colider.tag.Equals("CameraFollowStop"))
        {
            EventManager.TriggerStopCamera();
        }
    }
}
