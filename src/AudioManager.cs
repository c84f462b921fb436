/*
 * Plays the game's background music and one-shot sound effects, and does nothing while
 * GameManager.soundOn is not 0. Music is switched by SetBackgroundClip, which also runs with type
 * 0 when EventManager raises onGameLeaved, returning to the intro clip. Effects go through Play by
 * id or PlayScoreSound by pin count, always at the shared SFX_VOLUME; the whistle uses its own
 * source, every other effect uses sfxAudio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Ids for Play; SOUND_WISTLE goes to the separate whistle source, all others to sfxAudio.
    /// </summary>
    public const int SOUND_APPLAUSE = 0;
    public const int SOUND_CHEERING = 1;
    public const int SOUND_WISTLE = 2;
    public const int SOUND_BOOING = 3;
    public const int SOUND_SHUTTER = 4;
    public const int SOUND_MISSED = 5;

    /// <summary>
    /// Last music type passed to SetBackgroundClip while sound was on; static, so it outlives this
    /// component.
    /// </summary>
    public static int PLAYING_CLIP = 0;

    public AudioSource backgroundMusic;
    public AudioClip introSoundClip;
    public AudioClip easySoundClip;
    public AudioClip mediumSoundClip;
    public AudioClip hardSoundClip;

    /// <summary>
    /// SFX_VOLUME is read on each PlayOneShot call, so changing it affects the next effect played.
    /// </summary>
    public static float SFX_VOLUME = 0.5f;
    public static float MUSIC_VOLUME = 0.5f;

    public AudioSource sfxAudio;
    public AudioSource whistle;
    public AudioClip dialogSoundClip;


    public AudioClip point1Clip;
    public AudioClip point2Clip;
    public AudioClip point3Clip;




    public AudioClip booingClip;
    public AudioClip booingClip1;

    public AudioClip wistleClip;

    public AudioClip applauseClip;
    public AudioClip applauseClip1;

    public AudioClip cheeringClip;
    public AudioClip cheeringClip1;

    public AudioClip cameraShutter;

    public AudioClip missedClip;
    public AudioClip missedClip1;

    void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so a disabled or destroyed
        // manager is not called.
        EventManager.onGameLeaved += EventManager_OnGameLeaved;
    }


    void OnDisable()
    {
        EventManager.onGameLeaved -= EventManager_OnGameLeaved;
    }


    private void EventManager_OnGameLeaved()
    {
        SetBackgroundClip(0);
    }


    public void SetBackgroundClip(int type)
    {
        // With sound off neither the clip nor PLAYING_CLIP changes, so a music type chosen while
        // muted is not remembered.
        if (GameManager.soundOn == 0)
        {
            PLAYING_CLIP = type;

            // Stopping first means the new clip starts from its beginning on Play below, even when
            // it is the same clip.
            backgroundMusic.Stop();

            switch (type)
            {
                case 2:
                    backgroundMusic.clip = easySoundClip;
                    break;

                case 3:
                    backgroundMusic.clip = mediumSoundClip;
                    break;

                case 4:
                    backgroundMusic.clip = hardSoundClip;
                    break;

                // Type 0, 1 and any value other than 2, 3 or 4 all play the intro clip; for
                // example SetBackgroundClip(7) plays introSoundClip.
                case 0:
                    backgroundMusic.clip = introSoundClip;
                    break;

                default:
                    backgroundMusic.clip = introSoundClip;
                    break;
            }

            backgroundMusic.Play();
        }
    }


    public void PlayScoreSound(int pinsDown)
    {
        if(GameManager.soundOn == 0)
        {
            if (sfxAudio != null)
            {
                // Only 1 to 3 pins have a clip; 0 and any count above 3 stay silent.
                switch (pinsDown)
                {
                    case 0:
                        break;
                    case 1:
                        sfxAudio.PlayOneShot(point1Clip, SFX_VOLUME);
                        break;

                    case 2:
                        sfxAudio.PlayOneShot(point2Clip, SFX_VOLUME);
                        break;

                    case 3:
                        sfxAudio.PlayOneShot(point3Clip, SFX_VOLUME);
                        break;

                    default:
                        break;
                }
            }
        }
    }




    public void StopAll()
    {
        // Leaves sfxAudio playing while NewsEffect.newsOn is set; background music and the whistle
        // source are never stopped here.
        if (!NewsEffect.newsOn)
        {
            sfxAudio.Stop();
        }
    }



    public AudioSource GetBackgroundAudio()
    {
        return backgroundMusic;
    }

    public AudioSource GetSfxAudio()
    {
        return sfxAudio;
    }

    public void Play(int sound)
    {
        if (GameManager.soundOn == 0)
        {
            int random = 0;

            switch (sound)
            {
                case SOUND_APPLAUSE:

                    // The integer Random.Range excludes its upper bound, so this returns 1 or 2,
                    // picking each of the two clips about half the time.
                    random = Random.Range(1, 3);

                    if (random == 1)
                    {
                        sfxAudio.PlayOneShot(applauseClip, SFX_VOLUME);
                    }
                    else
                    {
                        sfxAudio.PlayOneShot(applauseClip1, SFX_VOLUME);
                    }

                    break;

                case SOUND_CHEERING:

                    random = Random.Range(1, 3);

                    if (random == 1)
                    {
                        sfxAudio.PlayOneShot(cheeringClip, SFX_VOLUME);
                    }
                    else
                    {
                        sfxAudio.PlayOneShot(cheeringClip1, SFX_VOLUME);
                    }
                    break;

                case SOUND_WISTLE:
                    // A separate source, so StopAll does not cut the whistle off.
                    whistle.PlayOneShot(wistleClip, SFX_VOLUME);
                    break;

                case SOUND_BOOING:

                    random = Random.Range(1, 3);

                    if (random == 1)
                    {
                        sfxAudio.PlayOneShot(booingClip, SFX_VOLUME);
                    }
                    else
                    {
                        sfxAudio.PlayOneShot(booingClip1, SFX_VOLUME);
                    }
                    break;

                case SOUND_SHUTTER:
                    sfxAudio.PlayOneShot(cameraShutter, SFX_VOLUME);
                    break;

                case SOUND_MISSED:

                    random = Random.Range(1, 3);

                    if (random == 1)
                    {
                        sfxAudio.PlayOneShot(missedClip, SFX_VOLUME);
                    }
                    else
                    {
                        sfxAudio.PlayOneShot(missedClip1, SFX_VOLUME);
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
