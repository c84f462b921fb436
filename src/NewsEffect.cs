/*
 * Shows a full-screen news presentation for a special shot and handles taps while it is up.
 * PlayNewsEffect runs directly or through EventManager.onShowNewsEffect. It swaps the texture,
 * hides the game panel, turns on a dedicated camera, plays the "news" animation and logs an
 * analytics event. When the animation ends, NewsEffectHelper calls OnAnimationEnd, which waits
 * five seconds and then calls Reset(1). A tap can dismiss it sooner. While it is not shown, taps
 * on the billboards start GameManager.Games.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class NewsEffect : MonoBehaviour
{

    public Animator animator;
    public Camera cam;
    UIManager uiManager;

    /// <summary>
    /// Static. It is true from PlayNewsEffect until Reset, and while it is true billboard taps are
    /// ignored.
    /// </summary>
    public static bool newsOn = false;
    
    Texture2D screenShot;
    public Texture2D newsTextureSwish, newsTextureAir;
    public Material newsMaterial ;

    /// <summary>
    /// Chooses the Update path: dismiss on tap while shown, billboard raycast while hidden.
    /// </summary>
    bool visible = false;
    public TextMesh playerName;

    Ray touchRay;
    RaycastHit hit;
    // Use this for initialization

   
	void Start ()
	{
		// Registers itself with GameManager, so GameManager.instance must already exist when this
		// Start runs.
		GameManager.instance.SetNewsEffect(this);
	    uiManager = GameManager.instance.GetUIManager();

	}

    void Update()
    {
        // Pointer id 0 is the first touch, so touches that land on UI elements are ignored.
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            if (visible)
            {
                // Only the Began phase counts, so holding a finger down does not reset over and
                // over.
                if( Input.touchCount > 0 &&  Input.GetTouch(0).phase == TouchPhase.Began )
                    Reset(1);
            }
            else
            {

                if (Input.touchCount > 0)
                {
                    var touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began && !newsOn)
                    {
                        touchRay = Camera.main.ScreenPointToRay(touch.position);
                        if (Physics.Raycast(touchRay, out hit))
                        {
                            if (hit.transform.tag.Equals("BillboardLeft"))
                            {
                                // The left billboard starts Games(1) and the right one starts
                                // Games(2).
                                GameManager.instance.Games(1);
                            }
                            if (hit.transform.tag.Equals("BillboardRight"))
                            {
                                GameManager.instance.Games(2);
                            }
                        }
                    }
                }
            }
        }
    }


    void OnEnable(){
        EventManager.onShowNewsEffect += EventManager_onShowNewsEffect;
        EventManager.onGameStart += EventManager_OnGameStart;
        EventManager.onRollStart += EventManager_OnRollStart;
    }

    void EventManager_OnGameStart()
    {
        // Type 0 hides the effect without showing the game panel again.
        Reset(0);
    }

    void EventManager_OnRollStart()
    {
        // Any active player other than 1 shows PlayerTwo's name.
        if (PlayersManager.ACTIVE_PLAYER == 1)
        {
            playerName.text = PlayerOne.playerName;
        }
        else
        {
            playerName.text = PlayerTwo.playerName;
        }
    }

    void EventManager_onShowNewsEffect(int specEventType)
    {
        PlayNewsEffect(specEventType);
    }

    void OnDisable(){
        EventManager.onShowNewsEffect -= EventManager_onShowNewsEffect;
        EventManager.onGameStart -= EventManager_OnGameStart;
        EventManager.onRollStart -= EventManager_OnRollStart;
    }

    public void PlayNewsEffect(int specEventType)
    {
        // Values other than 0 and 1 fall back to the swish texture. The log below still records
        // AIRBALL_EVENT for any nonzero type, so type 2 shows swish but logs an airball.
        switch (specEventType)
        {
            case 0:
                newsMaterial.SetTexture("_MainTex", newsTextureSwish);
                break;
            case 1:
                newsMaterial.SetTexture("_MainTex", newsTextureAir);
                break;
            default:
                newsMaterial.SetTexture("_MainTex", newsTextureSwish);
                break;
        }
        newsOn = true;
        visible = true;
        uiManager.ShowPanelGame(false);
        cam.gameObject.SetActive(true);
        animator.Play("news");
        if(GameManager.instance.GetFirebase()!=null)
        {
            if(specEventType==0)
            {
                GameManager.instance.GetFirebase().LogFirebaseEvent("SWISH_EVENT");
            }
            else
            {
                GameManager.instance.GetFirebase().LogFirebaseEvent("AIRBALL_EVENT");
            }
        }
	}


    public void Reset(int type)
    {
        // Stops any pending five-second timer, so a tap dismissal is not followed by a second
        // Reset later.
        StopCoroutine("returnToGame");
        cam.gameObject.SetActive(false);
        animator.Play("idle");
        visible = false;

        newsOn = false;
        // Only type 1 brings the game panel back, and not after the game was left.
        if (type == 1 && !GameManager.GAME_LEAVED)
            uiManager.ShowPanelGame(true);
    }
    // Method for animation transition
    public void OnAnimationEnd()
    {
        // Reached through NewsEffectHelper from the animation's end event.
        StartCoroutine("returnToGame");
    }

    System.Collections.IEnumerator returnToGame()
    {
        yield return new WaitForSeconds(5f);
        Reset(1);
    }
}
