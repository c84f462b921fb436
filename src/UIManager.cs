/*
 * Drives the menu and in-game UI of a board game by switching a set of panels on and off from
 * button handlers. Screens that can be reached from several places (shop, equipment, options,
 * info, local stats) store an integer "from" code when opened, and the matching Back method reads
 * that code to choose which panel and player state to restore. Player names come from PlayerPrefs
 * into the name input fields when a game mode is picked, and go back from the fields into
 * PlayerPrefs when LetsPlay starts the game through GameManager. Static flags such as gameQuit,
 * autoScrollOn and accelerometer are shared with other code, and gameQuit blocks most navigation
 * while the quit confirmation is open. Most actions also log a Firebase event when GameManager
 * returns a Firebase object, and many Back actions ask the AdMob wrapper for an interstitial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using Firebase.Analytics;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

public class UIManager : MonoBehaviour
{
    public DifficultyManager diffManager;
    public ButtonsAnimation bAnimation;
    public GameObject mainButtonsHolder;

    public string defaultPlayerOneName;             //Store the default Player One name 
    public string defaultPlayerTwoName;             //Store the default Player Two name

    public InputField playerOneName;                      //Player One name input form
    public InputField playerTwoName;                      //Player Two name input form
    public TextMesh welcomeMessage;
    public Text playerPosition;
    public Text textCoinsPlayers;

    public Text textCoinsStart;
    public Text textCoinsInfo;
    public Text textCoinsShop;
    public Text textCoinsEquipment;
    public Text textCoinsChooser;

    public Text buttonCameraText;
    public Text onePlayerText;
    public Text twoPlayersText;
    public Text modeTextPlayers;

    public GameObject panelMain;
    public GameObject panelGame;
    public GameObject panelChooser;
    public GameObject panelConfirmQuit;
    public GameObject panelShop;
    public GameObject panelEquipment;
    public GameObject panelInfo;
    public GameObject panelFlags;
    public GameObject panelOptions;
    public GameObject panelPlayers;
    public GameObject panelWinLose;
    public GameObject panelWin;
    public GameObject panelLose;
    public GameObject panelFirstScore;
    public GameObject panelSecondScore;
    public GameObject panelLeave;
    public GameObject panelSmallButtons;
    public GameObject panelLocalStats;
    public GameObject panelMap;

    public Text textTrophyScore;
    public Text textScoreNameOne;
    public Text textScoreNameTwo;

    /// <summary>
    /// Each field holds the caller code passed to Shop, Options, Equipment or Info. A value means
    /// something only to the switch in the matching Back method, and each field stays 0 until its
    /// screen is first opened.
    /// </summary>
    private int optionsScreenFrom;
    private int shopScreenFrom;
    private int equipmentScreenFrom;
    private int infoScreenFrom;

    public Button buttonSoundGame;
    public Button buttonSoundStart;
    public Button premiumButton;
    public Slider musicVolume;
    public Slider sfxVolume;
    public Button buttonWatchAd;
    public Button buttonRestorePurchase;
    public Button buttonNoAds;

    public GameObject handImage;

    public Button buttonCamera;
    public Text textReward;

    /// <summary>
    /// Quit sets this and QuitCanceled clears it. While it is true, Play, Shop, Info, NoAds, Flags
    /// and Stats do nothing, so the main buttons cannot open other panels behind the quit dialog.
    /// </summary>
    public static bool gameQuit = false;

    private GameManager gManager;
    /// <summary>
    /// Holds a PlayersManager game type constant chosen by OnePlayer, TwoPlayers, VsCPU or
    /// Tournament. LetsPlay passes it to GameManager.GameSelect, so one of those choices must come
    /// before LetsPlay.
    /// </summary>
    private int gameModeSelected;

    public PlayerOne playerOne;
    public PlayerTwo playerTwo;

    /// <summary>
    /// These are 0/1 integer flags, not bools. AutoScrollOnValueChanged writes autoScrollOn to
    /// PlayerPrefs under "AutoScroll", and ShowMap checks it for the value 1 before starting the
    /// timed map close.
    /// </summary>
    public static int autoScrollOn;
    public static int accelerometer;

    public EquipmentManager equManager;
    /// <summary>
    /// Saves the background clip index before Equipment or ShowMap switch to clip 0.
    /// BackFromEquipment and BackFromMap restore it. The field is shared, so only one of those two
    /// screens can hold a saved clip at a time.
    /// </summary>
    private int last_playing_clip;
    /// <summary>
    /// A value of 0 means local stats were opened from the chooser panel; any other value means
    /// they were opened from the win/lose screen.
    /// </summary>
    private int localStatsScreenFrom;

    void Start()
    {
        // Every handler below dereferences gManager, so Start must run before any button can be
        // pressed.
        gManager = GameManager.instance;                            //Get a reference to the GameManager

        SetRestorePurchaseButton();

        GetStoredNames();

        welcomeMessage.text = GetPlayerOneName();                   //Set welcomeMessage Player One name
        // The sliders start from the static volumes, so the options screen shows the values
        // AudioManager currently uses.
        musicVolume.value = AudioManager.MUSIC_VOLUME;
        sfxVolume.value = AudioManager.SFX_VOLUME;
    }

    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for a missing key, so on a first run both
    /// names fall back to "Player One" and "Player Two". The mode methods and LetsPlay compare
    /// against these same literal defaults to tell whether a real name was entered.
    /// </summary>
    void GetStoredNames()
    {
        defaultPlayerOneName = PlayerPrefs.GetString("PlayerOneName");
        defaultPlayerTwoName = PlayerPrefs.GetString("PlayerTwoName");

        if (defaultPlayerOneName == null || defaultPlayerOneName == "") defaultPlayerOneName = "Player One";
        if (defaultPlayerTwoName == null || defaultPlayerTwoName == "") defaultPlayerTwoName = "Player Two";
    }

    /// <summary>
    /// Turns the restore-purchase button on for iPhone and macOS players only. On every other
    /// platform the button keeps the active state the scene gave it.
    /// </summary>
    public void SetRestorePurchaseButton()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
        Application.platform == RuntimePlatform.OSXPlayer)
        {
            buttonRestorePurchase.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only shows the confirmation panel. Leaving the game happens in ShowMenu, and CancelLeaveGame
    /// hides the panel again.
    /// </summary>
    public void LeaveGame()
    {
        panelLeave.SetActive(true);
        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("LEAVE_GAME_BUTTON");
    }

    public ButtonsAnimation GetButtonAnimation()
    {
        return bAnimation;
    }

    public void CancelLeaveGame()
    {
        panelLeave.SetActive(false);
    }

    /// <summary>
    /// Returns from a game to the main menu. It unloads unused assets, raises the game-left event,
    /// disables the player and hides every in-game panel. It also resets Time.timeScale to 1, in
    /// case a pause such as the map view had frozen it.
    /// </summary>
    public void ShowMenu()
    {
        ReleaseMemory();
        EventManager.TriggerGameLeaved();
        
        gManager.EnablePlayer(false);

        panelSmallButtons.SetActive(false);
        panelLeave.SetActive(false);
        ShowPanelMain(true);
        ShowPanelGame(false);
        ShowPanelLocalStats(false);
        ShowPanelWinLose(false);
        Time.timeScale = 1f;

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("SHOW_MENU_BUTTON");
    }

    public void Play()
    {
        if (gameQuit == false) {
            ShowPanelChooser(true);                                     //Show the UI panel for standard game mode selection
            ShowPanelMain(false);

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("PLAY_BUTTON");
        }
    }

    /// <summary>
    /// Resources.UnloadUnusedAssets runs asynchronously. It is called before opening asset-heavy
    /// panels and when leaving a game.
    /// </summary>
    public void ReleaseMemory() {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Writes the same coin count to the six labels, one for each screen that shows a balance. A
    /// new coin label has to be added here to stay in step.
    /// </summary>
    public void UpdateUIValues(int coins)
    {
        textCoinsStart.text = coins.ToString();
        textCoinsInfo.text = coins.ToString();
        textCoinsShop.text = coins.ToString();
        textCoinsEquipment.text = coins.ToString();
        textCoinsChooser.text = coins.ToString();
        textCoinsPlayers.text = coins.ToString();
    }

    //The following functions make the UI logic independent from the game logic.

    public string GetPlayerOneName()
    {
        return defaultPlayerOneName;
    }

    public string GetPlayerTwoName()
    {
        return defaultPlayerTwoName;
    }

    public void ShowPanelMain(bool show)
    {
        panelMain.SetActive(show);
    }

    public void ShowPanelGame(bool show)
    {
        panelGame.SetActive(show);
    }

    public void ShowPanelChooser(bool show)
    {
        panelChooser.SetActive(show);
    }

    public void ShowPanelConfirmQuit(bool show)
    {
        panelConfirmQuit.SetActive(show);
    }

    public void ShowPanelShop(bool show)
    {
        panelShop.SetActive(show);
    }

    public void ShowPanelEquipment(bool show)
    {
        panelEquipment.SetActive(show);
    }

    public void ShowPanelInfo(bool show)
    {
        panelInfo.SetActive(show);
    }

    public void ShowPanelLocalStats(bool show)
    {
        panelLocalStats.gameObject.SetActive(show);
    }

    public void ShowPanelFlags(bool show)
    {
        panelFlags.gameObject.SetActive(show);
    }

    public void ShowPanelPlayers(bool show)
    {
        panelPlayers.SetActive(show);
    }

    public void ShowPanelWinLose(bool show)
    {
        panelWinLose.SetActive(show);
    }

    public void ShowPanelMap(bool show)
    {
        panelMap.SetActive(show);
    }

    //Button Actions

    public void Shop(int from)
    {
        shopScreenFrom = from;

        if (gameQuit == false) {
            ReleaseMemory();
            ShowPanelShop(true);
            ShowPanelChooser(false);
            ShowPanelInfo(false);
            ShowPanelGame(false);
            ShowPanelMain(false);
            ShowPanelPlayers(false);
            ShowPanelEquipment(false);

            gManager.EnablePlayer(false);

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("SHOP_OPEN");
        }
    }

    public void BackFromShop() {

        ShowPanelShop(false);

        switch (shopScreenFrom) {
            case 0:
                ShowPanelMain(true);
                break;
            case 1:
                ShowPanelInfo(true);
                break;
            case 2:
                ShowPanelChooser(true);
                break;
            case 3:
                ShowPanelPlayers(true);
                break;
            case 4:    
                ShowPanelEquipment(true);
                // Code 4 means the shop was opened from equipment. Any equipmentScreenFrom other
                // than 0 becomes 1, so a later BackFromEquipment returns to the chooser unless
                // equipment was opened from the game. Example: equipment opened from options (2),
                // then the shop via code 4, turns the value into 1.
                if (equipmentScreenFrom != 0)
                    equipmentScreenFrom = 1;
                break;
            case 5: 
                gManager.EnablePlayer(true);
                ShowPanelGame(true);
                break;
            case 6:    
                ShowPanelEquipment(true);
                // Code 6 is the mirror case. Any value other than 1 becomes 0, so
                // BackFromEquipment returns to the game unless equipment came from the chooser;
                // for example, 2 becomes 0.
                if (equipmentScreenFrom != 1)
                    equipmentScreenFrom = 0;
                break;
            default:
                break;
        }

        // Every code, including unknown ones that restore no panel, ends with the
        // back-interstitial request.
        gManager.GetAdMob().ShowBackInterstitial();
    }

    public void LocalStats(int from) {

        localStatsScreenFrom = from;

        if (localStatsScreenFrom == 0) {
            ShowPanelChooser(false);
        } else {
            ShowPanelWinLose(false);
            ShowPanelGame(false);
        }

        ShowPanelLocalStats(true);
    }

    /// <summary>
    /// Returns to the panel recorded by LocalStats. The win/lose path calls SetScores with false,
    /// whereas the game-end handler calls it with true.
    /// </summary>
    public void BackFromLocalStats() {

        ShowPanelLocalStats(false);

        if (localStatsScreenFrom == 0) {
            ShowPanelChooser(true);
        } else {
            ShowPanelWinLose(true);
            panelWinLose.GetComponent<WinLose>().SetScores(false);
        }

    }

    /// <summary>
    /// Saves the current clip and switches the background to clip 0 while equipment is open.
    /// SetShopState runs before the panel is shown. The codes read by BackFromEquipment are 0 for
    /// game, 1 for chooser and 2 for options.
    /// </summary>
    public void Equipment(int from)
    {
        last_playing_clip = AudioManager.PLAYING_CLIP;
        gManager.GetAudioManager().SetBackgroundClip(0);

        equManager.SetShopState();
        equipmentScreenFrom = from;
        ReleaseMemory();
        ShowPanelEquipment(true);
        ShowPanelGame(false);

        gManager.EnablePlayer(false);

        ShowPanelMain(false);
        ShowPanelChooser(false);

        panelOptions.SetActive(false);

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("EQUIPMENT_OPEN");
    }

    public void BackFromEquipment()
    {
        // The saved clip is written back to the static PLAYING_CLIP first, so the static value and
        // the clip that actually plays agree again.
        AudioManager.PLAYING_CLIP = last_playing_clip;
        gManager.GetAudioManager().SetBackgroundClip(AudioManager.PLAYING_CLIP);
        ShowPanelEquipment(false);

        switch(equipmentScreenFrom){
            case 0:
                gManager.EnablePlayer(true);
                ShowPanelGame(true);
                break;
            case 1:
                ShowPanelChooser(true);
                break;
            case 2:
                gManager.EnablePlayer(true);
                panelOptions.SetActive(true);
                break;
            default:
                break;
        }

        gManager.GetAdMob().ShowBackInterstitial();
    }

    public void BackFromPlayers()
    {
        ShowPanelPlayers(false);
        ShowPanelChooser(true);
        gManager.GetAdMob().ShowBackInterstitial();
    }

    public void BackFromShopPanelChooser()
    {
        ShowPanelShop(false);
        panelChooser.SetActive(true);
        gManager.GetAdMob().ShowBackInterstitial();
    }

    /// <summary>
    /// A caller of 0 means the chooser. Any other value makes BackFromOptions return to the game
    /// and re-enable the player.
    /// </summary>
    public void Options(int caller)
    {
        optionsScreenFrom = caller;
        
        gManager.EnablePlayer(false);

        panelChooser.SetActive(false);
        panelGame.SetActive(false);
        panelOptions.SetActive(true);

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("OPTIONS_BUTTON");
    }

    public void BackFromOptions()
    {
        if (optionsScreenFrom == 0)
        {
            panelOptions.SetActive(false);
            panelChooser.SetActive(true);
        }
        else
        {
            panelOptions.SetActive(false);
            gManager.EnablePlayer(true);
            ShowPanelGame(true);
        }

        // Settings are saved on every exit from options. Each volume is then logged with the
        // float's string form appended to the event name.
        gManager.SaveSettings();

        if (gManager.GetFirebase() != null) {
            gManager.GetFirebase().LogFirebaseEvent("MUSIC_VOLUME_" + AudioManager.MUSIC_VOLUME);
            gManager.GetFirebase().LogFirebaseEvent("SFX_VOLUME_" + AudioManager.SFX_VOLUME);
        }

        gManager.GetAdMob().ShowBackInterstitial();
    }

    /// <summary>
    /// StopCoroutine with a string stops only coroutines started through the string overload, which
    /// is how ShowMap starts CloseMap. A manual close therefore cancels the pending auto-close. The
    /// method then undoes each change ShowMap made: time scale, background clip and pause flag.
    /// </summary>
    public void BackFromMap() {

        StopCoroutine("CloseMap");
        ShowPanelMap(false);
        ShowPanelGame(true);
        Time.timeScale = 1f;
        AudioManager.PLAYING_CLIP = last_playing_clip;
        gManager.GetAudioManager().SetBackgroundClip(AudioManager.PLAYING_CLIP);
        GameManager.gamePaused = false;
    }

    public IEnumerator CloseMap() {

        // Uses real time because ShowMap sets Time.timeScale to 0. A scaled WaitForSeconds would
        // never finish while the map is open.
        yield return new WaitForSecondsRealtime(5f);
        BackFromMap();
    }

    /// <summary>
    /// The map is shown with the game paused, time frozen and the background on clip 0. When
    /// auto-scroll is on, CloseMap closes it after five real seconds.
    /// </summary>
    public void ShowMap() {

        if (autoScrollOn == 1) {
            StartCoroutine("CloseMap");
        }

        ShowPanelGame(false);
        GameManager.gamePaused = true;

        last_playing_clip = AudioManager.PLAYING_CLIP;
        gManager.GetAudioManager().SetBackgroundClip(0);

        Time.timeScale = 0f;

        ShowPanelMap (true);
    }

    /// <summary>
    /// Returning to the main menu from the chooser also saves settings.
    /// </summary>
    public void BackFromChooser()
    {
        panelMain.SetActive(true);
        panelChooser.SetActive(false);
        gManager.SaveSettings();
        gManager.GetAdMob().ShowBackInterstitial();
    }

    public void NoAds()
    {
        if (gameQuit == false) {
            gManager.GetIAP().BuyNoAds();

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("NO_ADS_BUTTON");
        }
    }

    /// <summary>
    /// A code of 0 makes BackFromInfo show the main panel again. Code 1 only hides the info panel
    /// and leaves whatever lies beneath it.
    /// </summary>
    public void Info(int from) {

        infoScreenFrom = from;

        if (gameQuit == false) {
            ShowPanelInfo(true);
            ShowPanelMain(false);

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("INFO_OPEN");
        }
    }

    public void BackFromInfo() {

        ShowPanelInfo(false);

        switch (infoScreenFrom) {

            case 0:
                gManager.EnablePlayer(false);
                ShowPanelMain(true);
                break;
            case 1:
                break;
            default:
                break;
        }

        gManager.GetAdMob().ShowBackInterstitial();
    }

    /// <summary>
    /// Names are reloaded from PlayerPrefs each time. The field is filled only when a non-default
    /// name is stored; otherwise the input keeps its current text. The second name field is hidden
    /// for one player.
    /// </summary>
    public void OnePlayer()
    {
        GetStoredNames();

        gameModeSelected = PlayersManager.GAME_TYPE_ONE_PLAYER;

        if (defaultPlayerOneName != "Player One")
        {
            playerOneName.text = defaultPlayerOneName;
        }

        modeTextPlayers.text = onePlayerText.text;
        playerTwoName.gameObject.SetActive(false);

        ShowPanelChooser(false);
        ShowPanelPlayers(true);

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("ONE_PLAYER_BUTTON");
    }

    public void TwoPlayers()
    {
        GetStoredNames();

        gameModeSelected = PlayersManager.GAME_TYPE_TWO_PLAYERS;

        if (defaultPlayerOneName != "Player One")
        {
            playerOneName.text = defaultPlayerOneName;
        }

        // The sentinel names left by other modes ("Player Two", "CPU", "Random Name") are cleared
        // so the second player can type a fresh name. A real stored name is filled in.
        if (defaultPlayerTwoName == "Player Two" || defaultPlayerTwoName == "CPU" || defaultPlayerTwoName == "Random Name")
        {
            playerTwoName.text = string.Empty;
        } else {
            playerTwoName.text = defaultPlayerTwoName;
        }
        
        modeTextPlayers.text = twoPlayersText.text;
        // Editing is turned back on because VsCPU and Tournament make this field read-only and
        // non-interactive.
        playerTwoName.readOnly = false;
        playerTwoName.interactable = true;
        playerTwoName.transition = Selectable.Transition.ColorTint;
        playerTwoName.gameObject.SetActive(true);

        ShowPanelChooser(false);
        ShowPanelPlayers(true);

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("TWO_PLAYERS_BUTTON");
    }

    public void VsCPU()
    {
        GetStoredNames();

        gameModeSelected = PlayersManager.GAME_TYPE_VS_CPU;

        if (defaultPlayerOneName != "Player One")
        {
            playerOneName.text = defaultPlayerOneName;
        }

        modeTextPlayers.text = "vsCPU";
        playerTwoName.text = "CPU";
        // The in-memory name becomes "CPU", but it is not saved. LetsPlay never writes the
        // sentinel names to PlayerPrefs.
        defaultPlayerTwoName = playerTwoName.text;
        playerTwoName.interactable = false;
        playerTwoName.transition = Selectable.Transition.None;
        playerTwoName.readOnly = true;
        playerTwoName.gameObject.SetActive(true);

        ShowPanelChooser(false);
        ShowPanelPlayers(true);

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("VsCPU_BUTTON");
    }

    /// <summary>
    /// The second name is set to the sentinel "Random Name" and made read-only. LetsPlay keeps it
    /// in memory only.
    /// </summary>
    public void Tournament()
    {
        GetStoredNames();

        gameModeSelected = PlayersManager.GAME_TYPE_TOURNAMENT;
        playerTwoName.text = "Random Name";
        defaultPlayerTwoName = playerTwoName.text;
        playerTwoName.readOnly = true;
        playerTwoName.gameObject.SetActive(true);

        ShowPanelChooser(false);
        ShowPanelPlayers(true);

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("TOURNAMENT_BUTTON");
    }

    /// <summary>
    /// Copies the input fields into the name fields and saves only names that are not sentinels.
    /// For example, a typed second name is stored under "PlayerTwoName"; "CPU" stays in memory
    /// only; an empty field becomes "Player Two" without being saved. After the names are settled,
    /// the camera is reset, the game is selected and the board is set to player one. GAME_LEAVED is
    /// cleared and the start event is raised last.
    /// </summary>
    public void LetsPlay()
    {
        ShowPanelWinLose(false); 

        diffManager.SliderChanged(DifficultyManager.DIFFICULTY);

        gManager.GetAdMob().ShowInterstitial();

        if (!String.IsNullOrEmpty(playerOneName.text) && !playerOneName.text.Equals("Player One"))
        {
            defaultPlayerOneName = playerOneName.text;
            PlayerPrefs.SetString("PlayerOneName", defaultPlayerOneName);
        }
        else
            defaultPlayerOneName = "Player One"; //in case the name is empty

        if (!String.IsNullOrEmpty(playerTwoName.text) && 
            !playerTwoName.text.Equals("Player Two") && 
            !playerTwoName.text.Equals("CPU") && 
            !playerTwoName.text.Equals("Random Name"))
        {
            defaultPlayerTwoName = playerTwoName.text;
            PlayerPrefs.SetString("PlayerTwoName", defaultPlayerTwoName);
        }
        else if (playerTwoName.text.Equals("CPU")) defaultPlayerTwoName = "CPU";
        else if (playerTwoName.text.Equals("Random Name")) defaultPlayerTwoName = "Random Name";
        else defaultPlayerTwoName = "Player Two";

        gManager.GetCameraManager().Reset();
        gManager.GameSelect(gameModeSelected);                               //Start the game
        SetBoardPlayerName(1);                          //Set the main board to show player names

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("LET'S_PLAY_BUTTON");

        GameManager.GAME_LEAVED = false;
        EventManager.TriggerGameStart();
    }

    // Update board game info
    public void SetBoardPlayerName(int activePlayer)
    {
        if (activePlayer == 1)
        {
            welcomeMessage.text = GetPlayerOneName();
            playerPosition.text = PlayerOne.currentPos.ToString();
        }
        else
        {
            welcomeMessage.text = GetPlayerTwoName();
            playerPosition.text = PlayerTwo.currentPos.ToString();
        }
    }

    public void Flags()
    {
        if (gameQuit == false) {
            ReleaseMemory();
            ShowPanelFlags(true);
            ShowPanelMain(false);

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("FLAGS_BUTTON");
        }
    }

    public void BackFromPanelFlags()
    {
        ShowPanelFlags(false);
        ShowPanelMain(true);
        gManager.GetAdMob().ShowBackInterstitial();
    }

    public void BackFromWinLose()
    {
        ShowPanelChooser(true);
        ShowPanelWinLose(false);
        gManager.EnablePlayer(false);
        gManager.GetAdMob().ShowBackInterstitial();
    }

    /// <summary>
    /// The branch is chosen from soundOn before it is flipped. When soundOn is 1, the on sprites
    /// are loaded and the background music is activated and played, and then soundOn becomes 0. The
    /// new value is saved through SaveSettings.
    /// </summary>
    public void Sound()
    {
        if (GameManager.soundOn == 1){
            buttonSoundGame.image.sprite = Resources.Load<Sprite>("Sprites/soundOn");
            buttonSoundStart.image.sprite = Resources.Load<Sprite>("Sprites/soundOn");
            gManager.GetAudioManager().GetBackgroundAudio().gameObject.SetActive(true);
            gManager.GetAudioManager().GetBackgroundAudio().Play();

            if (gManager.GetFirebase() != null)
                    gManager.GetFirebase().LogFirebaseEvent("SOUND_ON");
        }
        else{
            buttonSoundGame.image.sprite = Resources.Load<Sprite>("Sprites/soundOff");
            buttonSoundStart.image.sprite = Resources.Load<Sprite>("Sprites/soundOff");
            gManager.GetAudioManager().GetBackgroundAudio().gameObject.SetActive(false);
            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("SOUND_OFF");
        }

        if (GameManager.soundOn == 1) GameManager.soundOn = 0;
        else GameManager.soundOn = 1;

        gManager.SaveSettings();
    } 

    /// <summary>
    /// Cycles the camera type upward and wraps when it reaches 7. For example, 6 goes to 7, which
    /// becomes FOLLOW_CAMERA. The label shows the raw number, and the camera is applied to player
    /// one when ACTIVE_PLAYER is 1, otherwise to player two.
    /// </summary>
    public void Camera()
    {
        CameraManager.activeCameraType++;
        if (CameraManager.activeCameraType == 7) {
            CameraManager.activeCameraType = CameraManager.FOLLOW_CAMERA;
        }
        buttonCameraText.text = CameraManager.activeCameraType.ToString();

        if (PlayersManager.ACTIVE_PLAYER == 1){
            playerOne.SetActiveCamera(CameraManager.activeCameraType);
        }
        else{
            playerTwo.SetActiveCamera(CameraManager.activeCameraType);
        }

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("CAMERA_" + CameraManager.activeCameraType + "_ACTIVE_BUTTON");
    }

    /// <summary>
    /// The posted score is TOTAL_SCORE * 10 * (coins + 10). For example, TOTAL_SCORE 3 with 5 coins
    /// posts 3 * 10 * 15 = 450. When the user is not signed in, only LogIn is called, and no score
    /// is posted on that press.
    /// </summary>
    public void Stats()
    {
        if (gameQuit == false) {

            if (Social.localUser.authenticated){
                gManager.GetGameServices().PostScore (PlayersManager.TOTAL_SCORE * 10 * (gManager.coins + 10));
                gManager.GetGameServices().ShowSpecLeaderboard();
            }
            else
                gManager.GetGameServices().LogIn();

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("STATS_OPEN");
        }
    }

    /// <summary>
    /// Freezes time, hides the main buttons and sets gameQuit. QuitCanceled undoes all three, and
    /// QuitConfirmed saves settings before Application.Quit.
    /// </summary>
    public void Quit()
    {
        gameQuit = true;

        mainButtonsHolder.SetActive(false);
        ShowPanelConfirmQuit(true);
        Time.timeScale = 0f;
    }

    public void QuitConfirmed()
    {
        Debug.Log("Application.Quit");

        ShowPanelConfirmQuit(false);
        gManager.SaveSettings();
        Application.Quit();
    }

    public void QuitCanceled()
    {
        Debug.Log("QuitCanceled");
        ShowPanelConfirmQuit(false);
        mainButtonsHolder.SetActive(true);
        gameQuit = false;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// The subscription is added here and removed in OnDisable. A disabled UIManager therefore
    /// receives no game-end calls.
    /// </summary>
    private void OnEnable()
    {
        EventManager.onGameEnd += EventManager_OnGameEnd;

    }


    private void OnDisable()
    {
        EventManager.onGameEnd -= EventManager_OnGameEnd;
    }

    /// <summary>
    /// If the newspaper effect is showing, the win/lose screen waits for it in a coroutine. Both
    /// paths run the same three steps.
    /// </summary>
    private void EventManager_OnGameEnd()
    {

        if (!NewsEffect.newsOn)
        {
            Debug.Log("OnGameEnd");
            ShowPanelWinLose(true);
            panelWinLose.GetComponent<WinLose>().SetScores(true);
            ShowPanelGame(false);
        }
        else {

            StartCoroutine ("WaitForNewspaperToClose");
        }
    }

    IEnumerator WaitForNewspaperToClose() {

        // WaitUntil checks the condition once per frame until newsOn becomes false.
        yield return new WaitUntil(() => NewsEffect.newsOn == false);

        Debug.Log("OnGameEnd");
        ShowPanelWinLose(true);
        panelWinLose.GetComponent<WinLose>().SetScores(true);
        ShowPanelGame(false);
    }


    private void EventManager_OnGamePaused()
    {
        
    }

    /// <summary>
    /// Stores the toggle as 0 or 1 in the static flag. Unlike auto-scroll, this flag is not written
    /// to PlayerPrefs here.
    /// </summary>
    public void AccelerometerOnValueChanged(Boolean on){

        if (on == false) {

            accelerometer = 0;

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("ACCELEROMETER_OFF");
        } else {
            
            accelerometer = 1;

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("ACCELEROMETER_ON");
        }
    }

    public void AutoScrollOnValueChanged(Boolean on){

        if (on == false) {

            autoScrollOn = 0;

            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("AUTO_SCROLL_OFF");
        } else {
            
            autoScrollOn = 1;
 
            if (gManager.GetFirebase() != null)
                gManager.GetFirebase().LogFirebaseEvent("AUTO_SCROLL_ON");
        }

        PlayerPrefs.SetInt("AutoScroll", autoScrollOn);
    }

    /// <summary>
    /// The music volume is applied to the background AudioSource at once. The SFX handler below
    /// only stores its value in the static field.
    /// </summary>
    public void SliderMusicOnValueChanged(float value)
    {
        AudioManager.MUSIC_VOLUME = value;
        gManager.GetAudioManager().GetBackgroundAudio().volume = AudioManager.MUSIC_VOLUME;
    }

    public void SliderSFXOnValueChanged(float value)
    {
        AudioManager.SFX_VOLUME = value;
    }
}
