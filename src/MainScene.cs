/*
 * Builds the whole game scene in code and returns its root to Host, which finds controls and
 * colliders under it by object name. Each script's inspector fields are filled by plain assignment
 * while everything is inactive, so all references are in place before the root is activated at the
 * end. Small helpers create the pieces: Add parents and tags an object, Panel adds a canvas panel
 * with a DismissDialog, AddButton, AddSlider and AddToggle attach listeners, and Clip, Mat and
 * Blank make named minimal assets. Creation order fixes the child order, which Host.Show prints in
 * and Host.Find uses to resolve duplicate names.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built with Unity's own API: every object, component and field that the
/// scripts read. All is built under an inactive root, which is then activated, so Awake, OnEnable
/// and Start run in Unity's scene-load order. Only the main panel is active at load.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Returns the root with everything wired. Objects left inactive here stay inactive until a
    /// script turns them on.
    /// </summary>
    public static GameObject Load()
    {
        GameObject root = new GameObject("MainScene");
        // The root goes inactive before anything is added, so no Awake or OnEnable runs while the
        // fields below are still unset. Moving this later would wake scripts with null references.
        root.SetActive(false);

        // Managers: GameManager comes first, as Localization.Awake reads GameManager.instance.
        GameObject managers = Add(root, "GameManager");
        GameManager gameManager = managers.AddComponent<GameManager>();
        AudioManager audioManager = managers.AddComponent<AudioManager>();
        IAPManager iap = managers.AddComponent<IAPManager>();
        FirebaseManager firebase = managers.AddComponent<FirebaseManager>();
        EquipmentManager equipment = managers.AddComponent<EquipmentManager>();
        PlayersManager playersManager = managers.AddComponent<PlayersManager>();
        AdMobManager adMob = managers.AddComponent<AdMobManager>();
        managers.AddComponent<GameServicesManager>();
        managers.AddComponent<EventManager>();
        // Both player scripts sit on their own children of the managers object.
        PlayerOne playerOne = Add(managers, "PlayerOne").AddComponent<PlayerOne>();
        PlayerTwo playerTwo = Add(managers, "PlayerTwo").AddComponent<PlayerTwo>();

        // Each of the three audio sources gets its own child object.
        audioManager.backgroundMusic = Add(managers, "BackgroundMusic").AddComponent<AudioSource>();
        audioManager.sfxAudio = Add(managers, "SfxAudio").AddComponent<AudioSource>();
        audioManager.whistle = Add(managers, "Whistle").AddComponent<AudioSource>();
        // Every clip is a one-sample mono clip; only its name tells it apart.
        audioManager.introSoundClip = Clip("intro");
        audioManager.easySoundClip = Clip("easy");
        audioManager.mediumSoundClip = Clip("medium");
        audioManager.hardSoundClip = Clip("hard");
        audioManager.dialogSoundClip = Clip("dialog");
        audioManager.point1Clip = Clip("point1");
        audioManager.point2Clip = Clip("point2");
        audioManager.point3Clip = Clip("point3");
        audioManager.booingClip = Clip("booing");
        audioManager.booingClip1 = Clip("booing1");
        audioManager.wistleClip = Clip("whistle");
        audioManager.applauseClip = Clip("applause");
        audioManager.applauseClip1 = Clip("applause1");
        audioManager.cheeringClip = Clip("cheering");
        audioManager.cheeringClip1 = Clip("cheering1");
        audioManager.cameraShutter = Clip("cameraShutter");
        audioManager.missedClip = Clip("missed");
        audioManager.missedClip1 = Clip("missed1");
        // Background music starts out set to the intro clip.
        audioManager.backgroundMusic.clip = audioManager.introSoundClip;

        // The court: the shooter with both balls, the hoop and its triggers.
        GameObject court = Add(root, "Court");
        GameObject playerObject = Add(court, "Player");
        Player player = playerObject.AddComponent<Player>();
        // The balls are shown only in a game; the Player script stays enabled to hear its events.
        GameObject balls = Add(playerObject, "Balls");
        balls.SetActive(false);
        // GameManager gets the Balls holder, while PlayersManager gets the Player script on its
        // parent.
        gameManager.player = balls;
        playersManager.player = player;
        // Each triple is ordered body, addon, divider. The same Material objects are shared by the
        // player scripts and, for ball one, by EquipmentManager's current materials.
        Material[] ballOneMaterials = { Mat("Ball"), Mat("BallAddon"), Mat("BallDevider") };
        Material[] ballTwoMaterials = { Mat("Ball2"), Mat("Ball2Addon"), Mat("Ball2Devider") };
        // Ball creates a sticker child named from the ball's number, and the two Transform.Find
        // calls below depend on that name.
        GameObject ball1 = Ball(balls, "Ball1");
        GameObject ball2 = Ball(balls, "Ball2");
        // Each ball gets its own bounce clip, both named ballBounce.
        ball1.AddComponent<BasketballOne>().clip = Clip("ballBounce");
        ball2.AddComponent<BasketballTwo>().clip = Clip("ballBounce");
        player.ball1 = ball1.transform;
        player.ball2 = ball2.transform;
        // sfx and sfx1 are the AudioSources that Ball put on each ball.
        player.sfx = ball1.GetComponent<AudioSource>();
        player.sfx1 = ball2.GetComponent<AudioSource>();
        player.ballFly = Clip("ballFly");
        player.ballSticker1 = ball1.transform.Find("BallSticker1").gameObject;
        player.ballSticker2 = ball2.transform.Find("BallSticker2").gameObject;

        GameObject hoop = Add(court, "Hoop");
        hoop.transform.localPosition = new Vector3(0f, 3.05f, 12f);
        GameObject target = Add(hoop, "Target");
        // Target is the only hoop child with a non-trigger SphereCollider; Host.Swipe hands it to
        // Physics.SetHit on release.
        target.AddComponent<SphereCollider>();
        // CPUTarget has no collider; only its transform is passed on, to PlayerTwo.
        GameObject cpuTarget = Add(hoop, "CPUTarget");
        // The two camera triggers lie on the court and carry tags equal to their names; the hoop
        // triggers below are untagged.
        Trigger(court, "CameraFollow", "CameraFollow");
        Trigger(court, "CameraFollowStop", "CameraFollowStop");
        Trigger(hoop, "RimScannerUpOne", null).AddComponent<RimScannerUpOne>();
        Trigger(hoop, "RimScannerUpTwo", null).AddComponent<RimScannerUpTwo>();
        RimScannerDown rimScannerDown = Trigger(hoop, "RimScannerDown", null).AddComponent<RimScannerDown>();
        NewsDetector newsDetector = Trigger(hoop, "NewsDetector", null).AddComponent<NewsDetector>();
        GameObject rim = Trigger(hoop, "Rim", null);
        RimHit rimHit = rim.AddComponent<RimHit>();
        // The rim's AudioSource sits on the rim object itself.
        rimHit.sfx = rim.AddComponent<AudioSource>();
        rimHit.soundSfx = Clip("rim");
        GameObject net = Trigger(hoop, "Net", null);
        // The net's AudioSource is on a NetAudio child, while NetRimSfx and its clip sit on the
        // net.
        Add(net, "NetAudio").AddComponent<AudioSource>();
        net.AddComponent<NetRimSfx>().soundSfx = Clip("net");
        GameObject table = Add(hoop, "Table");
        table.AddComponent<BoxCollider>();
        table.AddComponent<TableHit>();

        // The 3D boards.
        TextMesh welcomeBoard = Add(court, "WelcomeBoard").AddComponent<TextMesh>();
        TextMesh playerNameBoard = Add(court, "PlayerNameBoard").AddComponent<TextMesh>();
        GameObject scoreboardObject = Add(court, "Scoreboard");
        Scoreboard scoreboard = scoreboardObject.AddComponent<Scoreboard>();
        scoreboard.display = Add(scoreboardObject, "Display").AddComponent<TextMesh>();
        scoreboard.displayLeft = Add(scoreboardObject, "DisplayLeft").AddComponent<TextMesh>();
        scoreboard.displayRight = Add(scoreboardObject, "DisplayRight").AddComponent<TextMesh>();
        playerOne.scoreboard = scoreboard;
        playerTwo.scoreboard = scoreboard;
        playerOne.ballMaterial = ballOneMaterials;
        playerTwo.ballMaterial = ballTwoMaterials;
        playerTwo.cpuTarget = cpuTarget.transform;
        // PlayerTwo holds both balls' rigidbodies, which Ball created as kinematic.
        playerTwo.rb = ball1.GetComponent<Rigidbody>();
        playerTwo.rb1 = ball2.GetComponent<Rigidbody>();
        // EquipmentManager starts with ball one's three materials as current; the rim material
        // stands alone.
        equipment.currentBallMaterial = ballOneMaterials[0];
        equipment.currentBallMaterialAddon = ballOneMaterials[1];
        equipment.currentBallMaterialDevider = ballOneMaterials[2];
        equipment.currentRimMaterial = Mat("Rim");

        // Cameras: the main one follows the ball, the others are the views of the camera button;
        // each is tagged MainCamera so that Camera.main is the view on screen.
        GameObject mainCamera = Add(root, "Main Camera", "MainCamera");
        mainCamera.AddComponent<Camera>();
        // Every camera created below starts inactive, so at load Main Camera is the only active
        // camera.
        mainCamera.transform.localPosition = new Vector3(0f, 3f, 4f);
        GameObject cameras = Add(root, "CameraManager");
        CameraManager cameraManager = cameras.AddComponent<CameraManager>();
        cameraManager.mainCamera = mainCamera.GetComponent<Camera>();
        // The three fixed views come from FollowCamera: tagged MainCamera, given both balls to
        // follow, and inactive.
        cameraManager.sideCamera = FollowCamera(cameras, "SideCamera", ball1, ball2);
        cameraManager.topCamera = FollowCamera(cameras, "TopCamera", ball1, ball2);
        cameraManager.topSideCamera = FollowCamera(cameras, "TopSideCamera", ball1, ball2);
        GameObject ballCamera = Add(cameras, "BallCamera", "MainCamera");
        cameraManager.ballCamera = ballCamera.AddComponent<Camera>();
        // BallCamera and AnimCamera also get both balls as their targets.
        CameraMoveWithObject moveWithBall = ballCamera.AddComponent<CameraMoveWithObject>();
        moveWithBall.objectToMoveWith = ball1;
        moveWithBall.objectToMoveWith2 = ball2;
        ballCamera.SetActive(false);
        GameObject animCamera = Add(cameras, "AnimCamera", "MainCamera");
        animCamera.AddComponent<Camera>();
        animCamera.AddComponent<Animator>();
        AnimCamera animCameraScript = animCamera.AddComponent<AnimCamera>();
        animCameraScript.targetBall1 = ball1;
        animCameraScript.targetBall2 = ball2;
        animCamera.SetActive(false);
        cameraManager.animCamera = animCamera;
        cameraManager.ballSticker1 = player.ballSticker1;
        cameraManager.ballSticker2 = player.ballSticker2;
        cameraManager.screenShot = Mat("ScreenShot");
        cameraManager.targetToFollow = ball1;
        cameraManager.targetToFollow2 = ball2;
        // target receives the Target object itself, the one whose collider Swipe uses.
        cameraManager.target = target;

        // The audience, the billboards and the scrolling text.
        GameObject audience = Add(court, "Audience");
        AudienceManager audienceManager = audience.AddComponent<AudienceManager>();
        audienceManager.ballOne = ball1.transform;
        audienceManager.ballTwo = ball2.transform;
        audienceManager.aManager = audioManager;
        // Creates Spectator1 to Spectator4, each tagged Audience, with an Animator and a look
        // script aimed at both balls.
        for (int i = 1; i <= 4; i++)
        {
            GameObject spectator = Add(audience, "Spectator" + i, "Audience");
            spectator.AddComponent<Animator>();
            AudienceLookAtTarget look = spectator.AddComponent<AudienceLookAtTarget>();
            look.targetOne = ball1;
            look.targetTwo = ball2;
        }
        // RimScannerDown is the only hoop trigger given the audience manager.
        rimScannerDown.audienceManager = audienceManager;
        // BillboardScroll holds only the two materials. The billboard objects are separate, tagged
        // with their own names and given box colliders.
        BillboardScroll billboards = Add(court, "BillboardScroll").AddComponent<BillboardScroll>();
        billboards.billboardMaterialLeft = Mat("BillboardLeft");
        billboards.billboardMaterialRight = Mat("BillboardRight");
        Add(court, "BillboardLeft", "BillboardLeft").AddComponent<BoxCollider>();
        Add(court, "BillboardRight", "BillboardRight").AddComponent<BoxCollider>();
        Add(court, "ScrollText").AddComponent<ScrollText>().textMaterial = Mat("ScrollText");
        // InfoBall stays hidden and is later handed to PanelInfoUnloader on the info panel.
        GameObject infoBall = Add(court, "InfoBall");
        infoBall.SetActive(false);

        // The newspaper overlay and the camera flash.
        GameObject newsObject = Add(root, "NewsEffect");
        NewsEffect newsEffect = newsObject.AddComponent<NewsEffect>();
        // NewsPaper carries the animator, its helper and the player-name TextMesh, while
        // NewsCamera starts inactive.
        GameObject newsPaper = Add(newsObject, "NewsPaper");
        newsEffect.animator = newsPaper.AddComponent<Animator>();
        newsEffect.animator.AddEndEvent("news", "OnAnimationEnd");
        newsPaper.AddComponent<NewsEffectHelper>();
        GameObject newsCamera = Add(newsObject, "NewsCamera");
        newsEffect.cam = newsCamera.AddComponent<Camera>();
        newsCamera.SetActive(false);
        newsEffect.newsTextureSwish = new Texture2D(4, 4);
        newsEffect.newsTextureAir = new Texture2D(4, 4);
        newsEffect.newsMaterial = Mat("News");
        newsEffect.playerName = Add(newsPaper, "NewsPlayerName").AddComponent<TextMesh>();
        GameObject cameraFlash = Add(root, "CameraFlash");
        // The flash object owns both its Animator and its CameraFlash script, starts inactive, and
        // is handed to NewsDetector below.
        cameraFlash.AddComponent<Animator>().AddEndEvent("cameraFlash", "SelfClose");
        cameraFlash.AddComponent<CameraFlash>().aManager = audioManager;
        cameraFlash.SetActive(false);
        newsDetector.playerNameBoard = playerNameBoard;
        // NewsDetector and CameraManager share one ScreenShot material instance.
        newsDetector.screenShot = cameraManager.screenShot;
        newsDetector.cameraFlash = cameraFlash;

        Add(root, "EventSystem").AddComponent<EventSystem>();
        Add(root, "Screenshot").AddComponent<TakeScreenshot>();

        // The UI: UIManager, Localization and ShareAndRate sit on the Canvas; each panel is a child.
        GameObject canvas = Add(root, "Canvas", "UIManager");
        UIManager ui = canvas.AddComponent<UIManager>();
        Localization localization = canvas.AddComponent<Localization>();
        ShareAndRate share = canvas.AddComponent<ShareAndRate>();
        // Localization gets a 256 by 256 flag texture and three named fonts; the same texture
        // instance goes to PanelMainUnloader.
        localization.flagTextOrg = new Texture2D(256, 256);
        localization.bangla = new Font("Bangla");
        localization.hindi = new Font("Hindi");
        localization.regular = new Font("Regular");
        ui.welcomeMessage = welcomeBoard;
        ui.playerOne = playerOne;
        ui.playerTwo = playerTwo;
        ui.equManager = equipment;
        playersManager.playerOne = playerOne;
        playersManager.playerTwo = playerTwo;

        // Main panel.
        GameObject main = Panel(canvas, "PanelMain", "PanelMain", true);
        ui.panelMain = main;
        PanelMainUnloader mainUnloader = main.AddComponent<PanelMainUnloader>();
        mainUnloader.flagTextOrg = localization.flagTextOrg;
        localization.gameTitleText = Label(main, "gameTitleText");
        localization.gameTitleText1 = Label(main, "gameTitleText1");
        ui.textCoinsStart = Label(main, "textCoinsStart");
        ui.textReward = Label(main, "textReward");
        mainUnloader.flag = Add(main, "Flag").AddComponent<Image>();
        GameObject holder = Add(main, "MainButtons");
        ui.mainButtonsHolder = holder;
        // Several panels have a "Shop" button, each passing its own number to ui.Shop (0 here,
        // then 2, 3, 5, 4 and 1). Host.Find picks the last active one by name.
        AddButton(holder, "Play", ui.Play);
        AddButton(holder, "Shop", () => ui.Shop(0));
        AddButton(holder, "Info", () => ui.Info(0));
        AddButton(holder, "Flags", ui.Flags);
        AddButton(holder, "Stats", ui.Stats);
        ui.buttonSoundStart = AddButton(holder, "Sound", ui.Sound);
        ui.buttonNoAds = AddButton(holder, "NoAds", ui.NoAds);
        // Premium here and Premium in the shop both call iap.BuyPremium.
        ui.premiumButton = AddButton(holder, "Premium", iap.BuyPremium);
        ui.buttonWatchAd = AddButton(holder, "WatchAd", adMob.ShowRewardBasedVideo);
        // WatchAd and Restore start hidden, so Find and Show skip them until a script shows them.
        ui.buttonWatchAd.gameObject.SetActive(false);
        ui.buttonRestorePurchase = AddButton(holder, "Restore", iap.RestorePurchases);
        ui.buttonRestorePurchase.gameObject.SetActive(false);
        AddButton(holder, "Notification", firebase.ShowNotification);
        AddButton(holder, "Quit", ui.Quit);

        // Mode chooser.
        GameObject chooser = Panel(canvas, "PanelChooser", "PanelChooser", false);
        ui.panelChooser = chooser;
        PanelMode panelMode = chooser.AddComponent<PanelMode>();
        localization.modeText = Label(chooser, "modeText");
        // The chained assignment makes UIManager and Localization hold the same Text.
        ui.onePlayerText = localization.onePlayerText = Label(chooser, "onePlayerText");
        ui.twoPlayersText = localization.twoPlayersText = Label(chooser, "twoPlayersText");
        ui.textCoinsChooser = Label(chooser, "textCoinsChooser");
        AddButton(chooser, "OnePlayer", ui.OnePlayer);
        AddButton(chooser, "TwoPlayers", ui.TwoPlayers);
        AddButton(chooser, "VsCPU", ui.VsCPU);
        AddButton(chooser, "Tournament", ui.Tournament);
        AddButton(chooser, "Shop", () => ui.Shop(2));
        AddButton(chooser, "Equipment", () => ui.Equipment(1));
        // PanelMode keeps the Options, LocalStats and Share buttons it is given.
        panelMode.optionsButton = AddButton(chooser, "Options", () => ui.Options(0));
        panelMode.localStatsButton = AddButton(chooser, "LocalStats", () => ui.LocalStats(0));
        panelMode.shareButton = AddButton(chooser, "Share", share.OnTextSharingClick);
        AddButton(chooser, "Rate", share.RateUs);
        AddButton(chooser, "Back", ui.BackFromChooser);

        // Player names and difficulty.
        GameObject players = Panel(canvas, "PanelPlayers", "PanelPlayers", false);
        ui.panelPlayers = players;
        players.AddComponent<PanelPlayersBanner>();
        ui.modeTextPlayers = Label(players, "modeTextPlayers");
        ui.textCoinsPlayers = Label(players, "textCoinsPlayers");
        // These are the fields the "type" command fills, for example "type PlayerOneName Ann".
        ui.playerOneName = Add(players, "PlayerOneName").AddComponent<InputField>();
        ui.playerTwoName = Add(players, "PlayerTwoName").AddComponent<InputField>();
        GameObject difficulty = Add(players, "DifficultyHolder");
        DifficultyManager difficultyManager = difficulty.AddComponent<DifficultyManager>();
        ui.diffManager = difficultyManager;
        // DifficultyManager.SliderChanged hears every value change of a 1 to 5 slider limited to
        // whole numbers.
        difficultyManager.slider = AddSlider(difficulty, "Difficulty", 1f, 5f, difficultyManager.SliderChanged);
        difficultyManager.slider.wholeNumbers = true;
        difficultyManager.text = Label(difficulty, "DifficultyText");
        // SliderMark starts without a sprite, so Show prints it as "(SliderMark)". If one of the
        // three named sprites below is put on it, Show prints "SliderMark: sliderMarkLeft" or
        // similar instead.
        difficultyManager.sliderMark = Add(difficulty, "SliderMark").AddComponent<Image>();
        difficultyManager.sliderMarkLeft = Blank("sliderMarkLeft");
        difficultyManager.sliderMarkCenter = Blank("sliderMarkCenter");
        difficultyManager.sliderMarkRight = Blank("sliderMarkRight");
        // YellowAddon is a bare object, shown by Show as a mark when active.
        difficultyManager.yellowAddon = Add(difficulty, "YellowAddon");
        AddButton(players, "LetsPlay", ui.LetsPlay);
        AddButton(players, "Shop", () => ui.Shop(3));
        AddButton(players, "Back", ui.BackFromPlayers);

        // Game panel with the power meter and the small buttons.
        GameObject game = Panel(canvas, "PanelGame", "PanelGame", false);
        ui.panelGame = game;
        newsDetector.panelGame = game;
        game.AddComponent<PanelGameUnloader>();
        ui.bAnimation = game.AddComponent<ButtonsAnimation>();
        ui.playerPosition = Label(game, "playerPosition");
        GameObject meter = Add(game, "PowerMeter");
        // Player reads the PowerMeter through pMeter.
        PowerMeter powerMeter = meter.AddComponent<PowerMeter>();
        player.pMeter = powerMeter;
        powerMeter.powerMark = Add(meter, "PowerMark");
        GameObject powerBar = Add(meter, "PowerBar");
        // PowerBar and PowerBarMark are each handed to two scripts: DifficultyManager, and
        // PlayerTwo under the names powerMark and powerMarkLeftMark.
        GameObject powerBarMark = Add(meter, "PowerBarMark");
        powerMeter.powerMarkPosition = powerBarMark;
        difficultyManager.powerBar = powerBar;
        difficultyManager.powerBarMark = powerBarMark;
        playerTwo.powerMark = powerBar;
        playerTwo.powerMarkLeftMark = powerBarMark;
        ui.buttonCamera = AddButton(game, "Camera", ui.Camera);
        // The camera button's child label starts at "1", and the Scoreboard shares this Text as
        // activeCamera. Being a child Text, it prints as its own line in Show, apart from the
        // button line.
        ui.buttonCameraText = Label(ui.buttonCamera.gameObject, "buttonCameraText", "1");
        scoreboard.activeCamera = ui.buttonCameraText;
        playersManager.mapButton = AddButton(game, "Map", ui.ShowMap);
        // Player and PlayersManager both hold the Map and Equ buttons; Player holds them as
        // GameObjects.
        player.mapButton = playersManager.mapButton.gameObject;
        playersManager.equ = AddButton(game, "Equ", () => ui.Equipment(0));
        player.equButton = playersManager.equ.gameObject;
        // IconChangeAndShake sits on the Equ button and gets three named blank sprites.
        IconChangeAndShake shake = playersManager.equ.gameObject.AddComponent<IconChangeAndShake>();
        shake.equButton = playersManager.equ;
        shake.equIcon1 = Blank("equIcon1");
        shake.equIcon2 = Blank("equIcon2");
        shake.equIcon3 = Blank("equIcon3");
        // SmallButtons start hidden; ButtonsAnimation.ShowButtons activates this object through
        // UIManager's panelSmallButtons.
        GameObject small = Add(game, "SmallButtons");
        ui.panelSmallButtons = small;
        AddButton(small, "Leave", ui.LeaveGame);
        AddButton(small, "Options", () => ui.Options(1));
        ui.buttonSoundGame = AddButton(small, "Sound", ui.Sound);
        AddButton(small, "Shop", () => ui.Shop(5));
        small.SetActive(false);

        // Leave and quit confirmations.
        GameObject leave = Panel(canvas, "PanelLeave", "PanelLeave", false);
        ui.panelLeave = leave;
        localization.gameLeaveText = Label(leave, "gameLeaveText");
        // Leaving the game and the win/lose Home button both go to ui.ShowMenu.
        AddButton(leave, "Yes", ui.ShowMenu);
        AddButton(leave, "No", ui.CancelLeaveGame);
        // The quit panel is tagged PanelQuit rather than its name, and the win/lose panel below is
        // tagged WinLose.
        GameObject quit = Panel(canvas, "PanelConfirmQuit", "PanelQuit", false);
        ui.panelConfirmQuit = quit;
        localization.gameTitleTextQuit = Label(quit, "gameTitleTextQuit");
        localization.quitGameText = Label(quit, "quitGameText");
        AddButton(quit, "Yes", ui.QuitConfirmed);
        AddButton(quit, "No", ui.QuitCanceled);

        // Coin shop.
        GameObject shop = Panel(canvas, "PanelShop", "PanelShop", false);
        ui.panelShop = shop;
        ShopControl shopControl = shop.AddComponent<ShopControl>();
        localization.shopText = Label(shop, "shopText");
        ui.textCoinsShop = Label(shop, "textCoinsShop");
        // IAPManager gets the four price labels to fill.
        iap.coins_300_price = Label(shop, "coins_300_price");
        iap.coins_900_price = Label(shop, "coins_900_price");
        iap.coins_1500_price = Label(shop, "coins_1500_price");
        iap.premium_price = Label(shop, "premium_price");
        AddButton(shop, "Coins300", iap.Buy300Gold);
        AddButton(shop, "Coins900", iap.Buy900Gold);
        AddButton(shop, "Coins1500", iap.Buy1500Gold);
        shopControl.premiumButton = AddButton(shop, "Premium", iap.BuyPremium);
        AddButton(shop, "Back", ui.BackFromShop);

        // Equipment carousels: ball, rim, lane, club.
        GameObject equ = Panel(canvas, "PanelEquipment", "PanelEquipment", false);
        ui.panelEquipment = equ;
        localization.equipmentText = Label(equ, "equipmentText");
        localization.equModeText = Label(equ, "equModeText");
        localization.equipmentText1 = Label(equ, "equipmentText1");
        ui.textCoinsEquipment = Label(equ, "textCoinsEquipment");
        // Index i walks kinds, lefts and rights in step, and n = i + 1 numbers the objects. So the
        // ball carousel is Carousel1, with buttons L1 and R1 and end events itemLeft1 and
        // itemRight1, both calling SetImage1.
        string[] kinds = { "Ball", "Rim", "Lane", "Club" };
        UnityAction[] lefts = { equipment.ButtonL1Clicked, equipment.ButtonL2Clicked, equipment.ButtonL3Clicked, equipment.ButtonL4Clicked };
        UnityAction[] rights = { equipment.ButtonR1Clicked, equipment.ButtonR2Clicked, equipment.ButtonR3Clicked, equipment.ButtonR4Clicked };
        for (int i = 0; i < 4; i++)
        {
            string kind = kinds[i];
            int n = i + 1;
            GameObject carousel = Add(equ, "Carousel" + n);
            Animator animator = carousel.AddComponent<Animator>();
            animator.AddEndEvent("itemLeft" + n, "SetImage" + n);
            animator.AddEndEvent("itemRight" + n, "SetImage" + n);
            carousel.AddComponent<EquImageHelper>().equManager = equipment;
            // The item button is created without a call because its listener needs the button
            // itself. item is declared inside the loop body, so each lambda captures its own
            // button.
            Button item = AddButton(carousel, "Image" + kind, null);
            item.onClick.AddListener(() => equipment.OnClicked(item));
            // Labels are named from the lower-cased kind, for example "ballText" and
            // "ballPriceText".
            Text counter = Label(carousel, kind.ToLower() + "Text");
            Text price = Label(carousel, kind.ToLower() + "PriceText");
            // Check and Coin are bare objects, which Show prints as marks such as "(BallCheck)"
            // when active.
            GameObject check = Add(carousel, kind + "Check");
            GameObject coin = Add(carousel, kind + "Coin");
            AddButton(carousel, "L" + n, lefts[i]);
            AddButton(carousel, "R" + n, rights[i]);
            // Cases 0 to 2 follow kinds (ball, rim, lane), and default takes the club.
            switch (i)
            {
                case 0:
                    equipment.animator1 = animator; equipment.ballImage = item.image; equipment.ballText = counter;
                    equipment.ballPriceText = price; equipment.ballImageCheck = check; equipment.ballImageCoin = coin;
                    break;
                case 1:
                    equipment.animator2 = animator; equipment.rimImage = item.image; equipment.rimText = counter;
                    equipment.rimPriceText = price; equipment.rimImageCheck = check; equipment.rimImageCoin = coin;
                    break;
                case 2:
                    equipment.animator3 = animator; equipment.laneImage = item.image; equipment.laneText = counter;
                    equipment.lanePriceText = price; equipment.laneImageCheck = check; equipment.laneImageCoin = coin;
                    break;
                default:
                    equipment.animator4 = animator; equipment.clubImage = item.image; equipment.clubText = counter;
                    equipment.clubPriceText = price; equipment.clubImageCheck = check; equipment.clubImageCoin = coin;
                    break;
            }
        }
        AddButton(equ, "Shop", () => ui.Shop(4));
        AddButton(equ, "Back", ui.BackFromEquipment);

        // Info.
        GameObject info = Panel(canvas, "PanelInfo", "PanelInfo", false);
        ui.panelInfo = info;
        info.AddComponent<PanelInfoUnloader>().infoBall = infoBall;
        localization.infoText = Label(info, "infoText");
        ui.textCoinsInfo = Label(info, "textCoinsInfo");
        AddButton(info, "Shop", () => ui.Shop(1));
        AddButton(info, "Back", ui.BackFromInfo);

        // Languages: Button1..Button40, each filling the flag image of the same number.
        GameObject flags = Panel(canvas, "PanelFlags", "PanelFlags", false);
        ui.panelFlags = flags;
        PanelFlagsUnloader flagsUnloader = flags.AddComponent<PanelFlagsUnloader>();
        localization.languageText = Label(flags, "languageText");
        // Creates forty flag buttons, each tagged Flag and passing itself to
        // Localization.OnClicked.
        for (int i = 1; i <= 40; i++)
        {
            Button flag = AddButton(flags, "Button" + i, null);
            flag.gameObject.tag = "Flag";
            flag.onClick.AddListener(() => localization.OnClicked(flag));
            // Reflection needs PanelFlagsUnloader to have public fields flag1 to flag40. GetField
            // returns null for a missing one and SetValue then throws, so renaming those fields
            // breaks Load.
            typeof(PanelFlagsUnloader).GetField("flag" + i).SetValue(flagsUnloader, flag.image);
        }
        AddButton(flags, "Back", ui.BackFromPanelFlags);

        // Options.
        GameObject options = Panel(canvas, "PanelOptions", "PanelOptions", false);
        ui.panelOptions = options;
        PanelOptions panelOptions = options.AddComponent<PanelOptions>();
        localization.optionsText = Label(options, "optionsText");
        localization.tilt = Label(options, "tilt");
        localization.musicVolume = Label(options, "musicVolume");
        localization.sfxVolume = Label(options, "sfxVolume");
        localization.autoScoreboard = Label(options, "autoScoreboard");
        // Host's toggle command reaches these by name, for example "toggle Accelerometer on".
        panelOptions.accelerometer = AddToggle(options, "Accelerometer", ui.AccelerometerOnValueChanged);
        panelOptions.autoScrollOn = AddToggle(options, "AutoScroll", ui.AutoScrollOnValueChanged);
        // Both volume sliders run from 0 to 1.
        ui.musicVolume = AddSlider(options, "Music", 0f, 1f, ui.SliderMusicOnValueChanged);
        ui.sfxVolume = AddSlider(options, "Sfx", 0f, 1f, ui.SliderSFXOnValueChanged);
        AddButton(options, "Equipment", () => ui.Equipment(2));
        AddButton(options, "Back", ui.BackFromOptions);

        // Game end.
        GameObject winLose = Panel(canvas, "PanelWinLose", "WinLose", false);
        ui.panelWinLose = winLose;
        WinLose result = winLose.AddComponent<WinLose>();
        result.aManager = audioManager;
        result.playerOne = playerOne;
        result.playerTwo = playerTwo;
        // Two named blank sprites for the result buttons.
        result.orangeButtonSprite = Blank("orangeButton");
        result.grayButtonSprite = Blank("grayButton");
        // Player one's name, score and five miss images sit directly on the panel.
        result.playerOneName = Label(winLose, "playerOneName");
        result.scoreTextOne = Label(winLose, "scoreTextOne");
        result.missed1One = Add(winLose, "MissedOne1").AddComponent<Image>();
        result.missed2One = Add(winLose, "MissedOne2").AddComponent<Image>();
        result.missed3One = Add(winLose, "MissedOne3").AddComponent<Image>();
        result.missed4One = Add(winLose, "MissedOne4").AddComponent<Image>();
        result.missed5One = Add(winLose, "MissedOne5").AddComponent<Image>();
        // Player two's entries are children of ScoreboardTwo, so hiding that object hides them
        // all.
        result.scoreboardTwo = Add(winLose, "ScoreboardTwo");
        result.playerTwoName = Label(result.scoreboardTwo, "playerTwoName");
        result.scoreTextTwo = Label(result.scoreboardTwo, "scoreTextTwo");
        result.missed1Two = Add(result.scoreboardTwo, "MissedTwo1").AddComponent<Image>();
        result.missed2Two = Add(result.scoreboardTwo, "MissedTwo2").AddComponent<Image>();
        result.missed3Two = Add(result.scoreboardTwo, "MissedTwo3").AddComponent<Image>();
        result.missed4Two = Add(result.scoreboardTwo, "MissedTwo4").AddComponent<Image>();
        result.missed5Two = Add(result.scoreboardTwo, "MissedTwo5").AddComponent<Image>();
        result.youWin = Add(winLose, "YouWin").AddComponent<Image>();
        result.youLose = Add(winLose, "YouLose").AddComponent<Image>();
        // Trophy is a bare object, which Show prints as "(Trophy)" when active.
        result.thophy = Add(winLose, "Trophy");
        result.crashBall = Add(winLose, "CrashBall").AddComponent<Image>();
        result.backButton = AddButton(winLose, "Back", ui.BackFromWinLose);
        result.homeButton = AddButton(winLose, "Home", ui.ShowMenu);
        AddButton(winLose, "LocalStats", () => ui.LocalStats(1));

        // Local stats.
        GameObject stats = Panel(canvas, "PanelLocalStats", "PanelLocalStats", false);
        ui.panelLocalStats = stats;
        LocalStats localStats = stats.AddComponent<LocalStats>();
        // Each Localization caption is followed by the LocalStats value label it goes with.
        localization.onePoint = Label(stats, "onePoint");
        localStats.oneText = Label(stats, "oneText");
        localization.twoPoints = Label(stats, "twoPoints");
        localStats.twoText = Label(stats, "twoText");
        localization.threePoints = Label(stats, "threePoints");
        localStats.threeText = Label(stats, "threeText");
        localization.missed = Label(stats, "missed");
        localStats.missedText = Label(stats, "missedText");
        localStats.winText = Label(stats, "winText");
        localStats.loseText = Label(stats, "loseText");
        AddButton(stats, "Back", ui.BackFromLocalStats);

        // Map of the sixteen spots.
        GameObject map = Panel(canvas, "PanelMap", "PanelMap", false);
        ui.panelMap = map;
        PositionManager positions = map.AddComponent<PositionManager>();
        positions.ball_hit = Blank("ball_hit");
        positions.ball_missed = Blank("ball_missed");
        positions.playerOneText = Label(map, "playerOneText");
        positions.playerOneText.gameObject.AddComponent<Animator>();
        positions.playerOneScore = Label(map, "playerOneScore");
        positions.playerTwoText = Label(map, "playerTwoText");
        positions.playerTwoText.gameObject.AddComponent<Animator>();
        positions.playerTwoScore = Label(map, "playerTwoScore");
        // PositionManager.buttons must already be an array of at least 16 entries. Position1 to
        // Position16 each get an Animator and a child MarkN with a sprite-less Image, which Show
        // prints as "(Mark1)" and so on.
        for (int i = 0; i < 16; i++)
        {
            positions.buttons[i] = AddButton(map, "Position" + (i + 1), null);
            positions.buttons[i].gameObject.AddComponent<Animator>();
            Add(positions.buttons[i].gameObject, "Mark" + (i + 1)).AddComponent<Image>();
        }
        // The two player buttons pass 1 or 2 to SetMapForPlayer; the field names are used as
        // PositionManager spells them.
        positions.playeOneButton = AddButton(map, "PlayerOne", () => positions.SetMapForPlayer(1));
        positions.playeTwoButton = AddButton(map, "PlayerTwo", () => positions.SetMapForPlayer(2));
        AddButton(map, "Back", ui.BackFromMap);

        // Push notification, shown from the main panel.
        GameObject notification = Add(canvas, "PanelNotification");
        firebase.panelNotification = notification;
        firebase.title = Label(notification, "title");
        firebase.message = Label(notification, "message");
        AddButton(notification, "Open", firebase.CallForAction);
        AddButton(notification, "Close", firebase.CloseNotification);
        notification.SetActive(false);

        // Activating the root wakes every object still active beneath it. Those set inactive above
        // wait until a script activates them.
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// SetParent is called without keeping world position, so positions set afterwards are local to
    /// the parent. The tag is set only when one is given.
    /// </summary>
    static GameObject Add(GameObject parent, string name, string tag = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    /// <summary>
    /// Every canvas panel made here gets a DismissDialog and a tag, and is active only if asked.
    /// </summary>
    static GameObject Panel(GameObject canvas, string name, string tag, bool active)
    {
        GameObject panel = Add(canvas, name, tag);
        panel.AddComponent<DismissDialog>();
        panel.SetActive(active);
        return panel;
    }

    /// <summary>
    /// Label text defaults to empty.
    /// </summary>
    static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Add(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Image goes on before the Button. A null call leaves onClick empty, for callers whose
    /// listener needs the button itself.
    /// </summary>
    static Button AddButton(GameObject parent, string name, UnityAction call)
    {
        GameObject go = Add(parent, name);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (call != null)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    /// <summary>
    /// The listener is attached after the range is set, so setting the range here reaches no
    /// listener.
    /// </summary>
    static Slider AddSlider(GameObject parent, string name, float min, float max, UnityAction<float> call)
    {
        Slider slider = Add(parent, name).AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        slider.onValueChanged.AddListener(call);
        return slider;
    }

    static Toggle AddToggle(GameObject parent, string name, UnityAction<bool> call)
    {
        Toggle toggle = Add(parent, name).AddComponent<Toggle>();
        toggle.onValueChanged.AddListener(call);
        return toggle;
    }

    /// <summary>
    /// Triggers get a BoxCollider marked as a trigger; a null tag leaves the object untagged.
    /// </summary>
    static GameObject Trigger(GameObject parent, string name, string tag)
    {
        GameObject go = Add(parent, name, tag);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// Each ball is tagged with its own name and placed at a fixed local offset under Balls.
    /// Substring(4) takes the part after "Ball", so "Ball2" gets "BallSticker2". The sensor child
    /// is tagged "sensor" and carries a trigger sphere.
    /// </summary>
    static GameObject Ball(GameObject balls, string name)
    {
        GameObject ball = Add(balls, name, name);
        ball.transform.localPosition = new Vector3(0f, -0.5f, 0.6f);
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<AudioSource>();
        Add(ball, name + "Sensor", "sensor").AddComponent<SphereCollider>().isTrigger = true;
        Add(ball, "BallSticker" + name.Substring(4)).AddComponent<MeshRenderer>();
        return ball;
    }

    /// <summary>
    /// Tagged MainCamera like the main view, but left inactive.
    /// </summary>
    static Camera FollowCamera(GameObject parent, string name, GameObject ball1, GameObject ball2)
    {
        GameObject go = Add(parent, name, "MainCamera");
        Camera camera = go.AddComponent<Camera>();
        CameraFollowTarget follow = go.AddComponent<CameraFollowTarget>();
        follow.objectToFollow = ball1;
        follow.objectToFollow2 = ball2;
        go.SetActive(false);
        return camera;
    }

    /// <summary>
    /// AudioClip.Create with one sample, one channel, 44100 Hz and no streaming.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return AudioClip.Create(name, 1, 1, 44100, false);
    }

    /// <summary>
    /// A Standard-shader material whose name is all that tells it apart.
    /// </summary>
    static Material Mat(string name)
    {
        Material material = new Material(Shader.Find("Standard"));
        material.name = name;
        return material;
    }

    /// <summary>
    /// A sprite over a whole 4 by 4 texture with a centred pivot. Because the sprite is non-null,
    /// an Image showing it prints under the sprite's name in Show rather than as a mark.
    /// </summary>
    static Sprite Blank(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }
}
