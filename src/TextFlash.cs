using UnityEngine;

/// <summary>
/// Bu class da ismin active ve deactive's colorlarının animasyonu yapılır.
/// </summary>
public class TextFlash : MonoBehaviour {

    public Animator animator;


    public void PlayColorChange()
    {
        // Only two-player and vs-CPU games flash; there any player other than 1 plays textTwo.
        if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS)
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
