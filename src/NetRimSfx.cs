using UnityEngine;
using System;


/// <summary>
/// Bu class da küçük çemberdeki ses ayarlanmaktadır.
/// Isabet eden top Ball1 veya Ball2 ise ses calmaktadır. Sesler ayarlar bölümünden kapatılabilmektedir. (soundOn variable)
/// </summary>
public class NetRimSfx : MonoBehaviour {


    AudioSource sfx;//ses objesi
    public AudioClip soundSfx;//calan ses



    void Start()
    {
        sfx =
       GetComponentInChildren<AudioSource>();//inspectorden atama yapmadim cunku her objede mevcut ise bu sekilde almak isledi. 
    }


    void OnTriggerEnter(Collider obj){



        // Only balls tagged Ball1 or Ball2 make the net sound; other colliders passing through are
        // ignored.
        if (obj.tag.Equals("Ball1") || obj.tag.Equals("Ball2")) {
			// A soundOn value of 0 means sound is enabled; any other value keeps this clip silent.
			if(GameManager.soundOn==0)
            sfx.PlayOneShot(soundSfx, AudioManager.SFX_VOLUME);////////SES CAL PLAY!!

        }
     
    }


}
