using UnityEngine;

/// <summary>
/// Bu class da ismin active ve deactive's colorlarının animasyonu yapılır.
/// </summary>
public class TextFlash : MonoBehaviour {

    public Animator animator;


    public void PlayColorChange()
    {
        // Mode 0 gets no flash; in modes 1 and 2 any player other than 1 plays textTwo.
        if (PlayersManager.CURRENT_GAME_MODE == 2 || PlayersManager.CURRENT_GAME_MODE == 1)
        {
            if (PlayersManager.ACTIVE_PLAYER == 1)
                animator.Play("textOne");
            else
                animator.Play("textTwo");
        }
    }

    public void StopTextFlash()
    {
        animator.Play("idle");
    }
}
