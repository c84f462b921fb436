/*
 * Central persistent manager that other components reach through the static instance. Awake claims
 * the singleton, collects sibling components and the tagged UIManager, and loads PlayerPrefs,
 * writing defaults on a first run. Managers created later, such as ads, game services, camera and
 * news effect, register themselves through the Set methods. It also routes the pause, unpause and
 * leave events and the scene loads into background music control, and it opens the cross-promotion
 * links.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to wake; other managers read it in their own Start.
	/// </summary>
	public static GameManager instance;

	public GameObject player;

	private int firstRun = 0;

	public static int soundOn = 1;
	public static int panelType = 0;

	public bool gameQuit = false;
	public int NO_ADS = 0;
	public int PREMIUM = 0;
	public static bool gamePaused = false;

	private AudioManager audioManager;
	private UIManager uiManager;
	private AdMobManager adMobManager;
	private FirebaseManager firebaseManager;
	private GameServicesManager servicesManager;
	private IAPManager iap;
	private CameraManager cameraManager;
	private NewsEffect newsEffect;

	public static bool GAME_LEAVED = false;

	public int coins = 100;
	public int adMobReward = 10;


	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);

		// Init must run before LoadSettings, which writes sprites and values to the UIManager that
		// Init finds.
		Init();
		
		LoadSettings();

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install reads firstRun 0 and
		// gets these defaults. They are saved at once so the next launch loads them instead.
		if (firstRun == 0)
		{
			firstRun = 1;
			coins = 100;
			adMobReward = 10;
			AudioManager.MUSIC_VOLUME = 0.75f;
			AudioManager.SFX_VOLUME = 0.75f;
			UIManager.autoScrollOn = 1;
			UIManager.accelerometer = 1;
			SaveSettings();
		}
		
		Application.targetFrameRate = 30;
	}

	public int GetSDKLevel()
	{
		// Reads Build.VERSION.SDK_INT through JNI, so this only works when running on Android.
		var clazz = AndroidJNI.FindClass("android.os.Build$VERSION");
		var fieldID = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
		var sdkLevel = AndroidJNI.GetStaticIntField(clazz, fieldID);
		return sdkLevel;
	}

	private void Init()
	{
		audioManager = GetComponent<AudioManager>();
		uiManager = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIManager>();
		iap = GetComponent<IAPManager>();
		firebaseManager = GetComponent<FirebaseManager>();
	}

	private void Start()
	{
		// A build that Unity reports as not genuine asks to quit before the UI is set up.
		if (!Application.genuine)
		{
			Application.Quit();
		}
		
		uiManager.textReward.text = "+" + adMobReward;

		if (NO_ADS == 1)
		{
			uiManager.buttonNoAds.transition = Selectable.Transition.None;
			uiManager.buttonNoAds.interactable = false;
			uiManager.buttonNoAds.image.sprite = Resources.Load<Sprite>("Sprites/adsFree");
		}

		StartCoroutine(ShowStartInterstitial());
	}

	public void SetCameraManager(CameraManager cManager)
	{
		cameraManager = cManager;
	}

	public CameraManager GetCameraManager()
	{
		return cameraManager;
	}

	public void SetNewsEffect(NewsEffect reference)
	{
		newsEffect = reference;
	}

	private IEnumerator ShowStartInterstitial()
	{
		// Checks each frame until the ad manager reports its start interstitial as ready. The ad
		// is shown only if the main panel is still open, the player has not quit and an ad manager
		// has registered.
		yield return new WaitUntil(() => AdMobManager.interstitialStartReady == true);

		if (uiManager.panelMain.activeSelf && !gameQuit && GetAdMob() != null)
		{
			GetAdMob().ShowStartInterstitial();
		}
	}
	
	// IAP, GAME SERVICES, FIREBASE
	public void SetAdMob(AdMobManager adMob)
	{
		adMobManager = adMob;
	}
	
	public AdMobManager GetAdMob()
	{
		return adMobManager;
	}
	
	public void SetGameServices(GameServicesManager sManager)
	{
		servicesManager = sManager;
	}
	
	public IAPManager GetIAP()
	{
		return iap;
	}
	
	public FirebaseManager GetFirebase()
	{
		return firebaseManager;
	}
	
	public GameServicesManager GetGameServices()
	{
		return servicesManager;
	}

	public UIManager GetUIManager()
	{
		return uiManager;
	}

	public AudioManager GetAudioManager()
	{
		return audioManager;
	}

	public NewsEffect GetNewsEffect()
	{
		return newsEffect;
	}

	public void ReleaseMemory()
	{
		Resources.UnloadUnusedAssets();
	}
	
	// SAVE & LOAD
	public void LoadSettings()
	{
		// Every key reads as 0 or 0f when absent; the first-run branch in Awake replaces these
		// zeros with defaults.
		soundOn = PlayerPrefs.GetInt("SoundState");
		firstRun = PlayerPrefs.GetInt("FirstRun");
		NO_ADS = PlayerPrefs.GetInt("NoAds");
		PREMIUM = PlayerPrefs.GetInt("Premium");
		coins = PlayerPrefs.GetInt("Coins");
		adMobReward = PlayerPrefs.GetInt("AdMobReward");
		PlayersManager.TOTAL_SCORE = PlayerPrefs.GetInt("TotalScore");

		// soundOn 0 is the state in which background music plays (see PauseBackgroundMusic and
		// OnSceneLoaded), and the sprite is chosen to match.
		if (soundOn == 0)
		{
			uiManager.buttonSoundGame.image.sprite = Resources.Load<Sprite>("Sprites/soundOn");
			uiManager.buttonSoundStart.image.sprite = Resources.Load<Sprite>("Sprites/soundOn");
		}
		else
		{
			uiManager.buttonSoundGame.image.sprite = Resources.Load<Sprite>("Sprites/soundOff");
			uiManager.buttonSoundStart.image.sprite = Resources.Load<Sprite>("Sprites/soundOff");
		}

		AudioManager.MUSIC_VOLUME = PlayerPrefs.GetFloat("MusicVolume");
		AudioManager.SFX_VOLUME = PlayerPrefs.GetFloat("SFXVolume");

		UIManager.autoScrollOn = PlayerPrefs.GetInt("AutoScroll");
		UIManager.accelerometer = PlayerPrefs.GetInt("Accelerometer");

		UpdateUIValues();
		
		// These keys are written by LocalStats.SaveLocalStats rather than by SaveSettings, so the
		// key names in both places must stay the same.
		LocalStats.THREES = PlayerPrefs.GetInt("Threes");
		LocalStats.TWOS = PlayerPrefs.GetInt("Twos");
		LocalStats.ONES = PlayerPrefs.GetInt("Ones");
		LocalStats.MISSED = PlayerPrefs.GetInt("Missed");
		LocalStats.WIN = PlayerPrefs.GetInt("Win");
		LocalStats.LOSE = PlayerPrefs.GetInt("Lose");
	}

	public void SaveSettings()
	{
		PlayerPrefs.SetInt("SoundState", soundOn);
		PlayerPrefs.SetInt("FirstRun", firstRun);
		PlayerPrefs.SetInt("NoAds", NO_ADS);
		PlayerPrefs.SetInt("Premium", PREMIUM);
		PlayerPrefs.SetInt("Coins", coins);
		PlayerPrefs.SetInt("AdMobReward", adMobReward);
		PlayerPrefs.SetFloat("MusicVolume", AudioManager.MUSIC_VOLUME);
		PlayerPrefs.SetFloat("SFXVolume", AudioManager.SFX_VOLUME);
		PlayerPrefs.SetInt("AutoScroll", UIManager.autoScrollOn);
		PlayerPrefs.SetInt("Accelerometer", UIManager.accelerometer);
		
		// Save flushes to storage at once; the UI is then refreshed so the coin display matches
		// the stored value.
		PlayerPrefs.Save();

		UpdateUIValues();
	}

	public void UpdateUIValues()
	{
		uiManager.UpdateUIValues(coins);
	}

	public void GameSelect(int type)
	{
		// PlayersManager is looked up on this object or a parent on each call.
		GetComponentInParent<PlayersManager>().SetPlayers(type);
		LoadGameMode();
	}

	public void LoadGameMode()
	{
		uiManager.ShowPanelPlayers(false);
		uiManager.ShowPanelGame(true);
	}

	public void EnablePlayer(bool enable)
	{
		player.SetActive(enable);
	}

	public void Games(int side)
	{
		// Steps seen from side 1 are mirrored with 14 - step, so step 3 becomes 11 and step 13
		// becomes 1, while step 1 stays 1. Resulting steps 6 to 12 and any other value all open
		// the same web page.
		int step = BillboardScroll.currentStep;
		
		if (side == 1 && step != 1)
		{
			step = 14 - step;
		}

		switch (step)
		{
			case 1:
				Application.OpenURL("market://details?id=com.elvofen.bowling3d.android");
				break;
			case 2:
				Application.OpenURL("market://details?id=com.sellavan.finddifference");
				break;
			case 3:
				Application.OpenURL("market://details?id=com.elvofen.findthedifferencehouses");
				break;
			case 4:
				Application.OpenURL("market://details?id=com.elvofen.fd.scandinavia");
				break;
			case 5:
				Application.OpenURL("market://details?id=com.elvofen.fd.asia");
				break;
			case 6:
				Application.OpenURL("http://www.more-games.example/");
				break;
			case 7:
				Application.OpenURL("http://www.more-games.example/");
				break;
			case 8:
				Application.OpenURL("http://www.more-games.example/");
				break;
			case 9:
				Application.OpenURL("http://www.more-games.example/");
				break;
			case 10:
				Application.OpenURL("http://www.more-games.example/");
				break;
			case 11:
				Application.OpenURL("http://www.more-games.example/");
				break;
			case 12:
				Application.OpenURL("http://www.more-games.example/");
				break;
			default:
				Application.OpenURL("http://www.more-games.example/");
				break;
		}

		// The event is logged only when a FirebaseManager sits on this object.
		if (firebaseManager != null)
		{
			firebaseManager.LogFirebaseEvent("GAMES_LINK_OPEN");
		}
	}

	public void PauseBackgroundMusic(bool pause)
	{
		// Resuming requires music on (soundOn 0), no in-game pause and an enabled audio source;
		// pausing always pauses.
		if (!pause)
		{
			if (soundOn == 0 && !gamePaused && audioManager.GetBackgroundAudio().enabled)
			{
				audioManager.GetBackgroundAudio().Play();
			}
		}
		else
		{
			audioManager.GetBackgroundAudio().Pause();
		}
	}

	/// <summary>
	/// Unity calls this when the app goes to the background or returns, so music follows the app
	/// state.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		PauseBackgroundMusic(paused);
	}

	public void ResetUserSettings()
	{
		// Removes every key, including the ones LocalStats writes. Values already in memory stay
		// until the next LoadSettings.
		PlayerPrefs.DeleteAll();
	}

	public static float Map(float x, float in_min, float in_max, float out_min, float out_max)
	{
		// Linear remap, for example Map(5, 0, 10, 0, 100) = (5 - 0) * 100 / 10 + 0 = 50. Inputs
		// outside the range extrapolate, and an equal in_min and in_max divide by zero.
		return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
	}

	private void EventManager_OnGamePaused()
	{
		gamePaused = true;
		PauseBackgroundMusic(true);
	}

	private void EventManager_OnGameUnPaused()
	{
		gamePaused = false;
		PauseBackgroundMusic(false);
	}

	private void EventManager_OnGameLeaved()
	{
		// Clears the pause flag without resuming music.
		gamePaused = false;
	}
	private void OnDisable()
	{
		// Each handler added in OnEnable is removed here, so the static events and sceneLoaded
		// stop calling a disabled manager.
		SceneManager.sceneLoaded -= OnSceneLoaded;
		EventManager.onGamePaused -= EventManager_OnGamePaused;
		EventManager.onGameUnPaused -= EventManager_OnGameUnPaused;
		EventManager.onGameLeaved -= EventManager_OnGameLeaved;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// While sound is on, every scene load restarts background music from the beginning.
		if (GameManager.soundOn == 0)
		{
			GetAudioManager().GetBackgroundAudio().gameObject.SetActive(true);
			GetAudioManager().GetBackgroundAudio().time = 0f;
			GetAudioManager().GetBackgroundAudio().Play();
		}
	}

	private void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
		EventManager.onGamePaused += EventManager_OnGamePaused;
		EventManager.onGameUnPaused += EventManager_OnGameUnPaused;
		EventManager.onGameLeaved += EventManager_OnGameLeaved;
	}
}
