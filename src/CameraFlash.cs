/*
 * Enabling the object plays a shutter sound and the flash animation, and SelfClose deactivates it,
 * so enabling it again replays both.
 */
using UnityEngine;

public class CameraFlash : MonoBehaviour {

    public AudioManager aManager;
    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        // A missing reference only skips its own step, so the flash can still animate without
        // sound.
        if (aManager != null)
        {
            aManager.Play(AudioManager.SOUND_SHUTTER);
        }
        if (animator != null)
        {
            animator.Play("cameraFlash");
        }
    }

    void SelfClose()
    {
        this.gameObject.SetActive(false);
    }
}
