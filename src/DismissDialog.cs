/*
 * Lets the Escape key dismiss the panel this component sits on: each frame Update checks for the
 * key's release and, by the GameObject's tag, calls one back or cancel method on the UIManager
 * reached through the GameManager singleton cached in Start.
 */
using UnityEngine;

public class DismissDialog : MonoBehaviour {
	
	private GameManager gManager;
	
	// Use this for initialization
	void Start () {
		gManager = GameManager.instance;
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyUp is true only on the frame the key is released, so one press triggers one
		// action.
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Only the first matching tag runs, and a tag not listed here makes Escape do nothing.
			if(this.gameObject.tag.Equals("PanelLocalStats")){
				gManager.GetUIManager().BackFromLocalStats();
			}
			else if(this.gameObject.tag.Equals("PanelFlags")){
				gManager.GetUIManager().BackFromPanelFlags();
			}
			else if(this.gameObject.tag.Equals("PanelPlayers")){
				gManager.GetUIManager().BackFromPlayers();
			}
			else if(this.gameObject.tag.Equals("PanelInfo")){
				gManager.GetUIManager().BackFromInfo();
			}
			else if(this.gameObject.tag.Equals("PanelShop")){
				gManager.GetUIManager().BackFromShop();
			}
			else if(this.gameObject.tag.Equals("PanelMap")){
				gManager.GetUIManager().BackFromMap();
			}
			else if(this.gameObject.tag.Equals("PanelEquipment")){
				gManager.GetUIManager().BackFromEquipment();
			}
			else if(this.gameObject.tag.Equals("WinLose")){
				gManager.GetUIManager().BackFromWinLose();
			}
			else if(this.gameObject.tag.Equals("PanelGame")){
				gManager.GetUIManager().GetButtonAnimation().ShowButtons();
			}
			else if(this.gameObject.tag.Equals("PanelMain")){
				// Quit is skipped while the notification panel is active, so Escape does nothing
				// on the main panel then.
				if(!gManager.GetFirebase().panelNotification.activeSelf)
					gManager.GetUIManager().Quit();
			}
			else if(this.gameObject.tag.Equals("PanelQuit")){
				gManager.GetUIManager().QuitCanceled();
			}
			else if(this.gameObject.tag.Equals("PanelLeave")){
				gManager.GetUIManager().CancelLeaveGame();
			}
			else if(this.gameObject.tag.Equals("PanelOptions")){
				gManager.GetUIManager().BackFromOptions();
			}
			else if(this.gameObject.tag.Equals("PanelChooser")){
				gManager.GetUIManager().BackFromChooser();
			}
		}
	}
}
