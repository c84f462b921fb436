using UnityEngine;

/// <summary>
/// Shows the game panel's small buttons (leave, options, sound, shop), which ShowMenu hides again.
/// </summary>
public class ButtonsAnimation : MonoBehaviour
{
	public void ShowButtons()
	{
		GameManager.instance.GetUIManager().panelSmallButtons.SetActive(true);
	}
}
