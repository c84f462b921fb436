/*
 * Each test plays one scenario in a new Game, which resets the game's statics, gives it its own
 * PlayerPrefs file and captures the console. The test drives the game with text commands through
 * Game.Run and then checks three things: the printed lines, the screen text from Show, and static
 * fields of the game classes. StartGame goes from the main menu through the mode chooser to the
 * game panel. Throw swipes whichever ball is still held in place and then replays a trigger path
 * (Basket or Miss) for that ball. The tests share statics, PlayerPrefs and, in Screenshot, the
 * working directory, so they depend on Game's assembly attribute that runs them one at a time.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/jobs.md, each played through MainScene and the host's commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The trigger path of a scored throw, where {0} becomes the ball's name. Only the Rim step
    /// names the ball's sensor object instead of the ball. The closing "wait 4" lets game time
    /// pass; after it, ScoreBySpot finds Player.ballReady true and ball 2 active.
    /// </summary>
    static readonly string[] Basket =
    {
        "enter CameraFollow {0}", "enter CameraFollowStop {0}", "enter Rim {0}Sensor", "enter RimScannerUpOne {0}",
        "enter RimScannerUpTwo {0}", "enter NewsDetector {0}", "enter RimScannerDown {0}", "wait 4"
    };

    /// <summary>
    /// Same as Basket but without the two upper rim scanners and the NewsDetector, which gives
    /// "[sound] missed" and no points. Two misses in a row at one spot move the player on, as
    /// MissLosesTheSpot shows.
    /// </summary>
    static readonly string[] Miss =
    {
        "enter CameraFollow {0}", "enter CameraFollowStop {0}", "enter Rim {0}Sensor",
        "enter RimScannerDown {0}", "wait 4"
    };

    /// <summary>
    /// Throws the ready ball (the one in place, not yet thrown) and plays its path; returns what
    /// was printed.
    /// </summary>
    internal static string Throw(Game game, string[] path)
    {
        // The ball waiting in place is kinematic, and a swiped ball is not (Shoot checks this). So
        // Ball1 is chosen while it waits and Ball2 otherwise, including when Ball1 is missing.
        // Only these two names are ever tried.
        Rigidbody first = game.Host.Find<Rigidbody>("Ball1");
        string ball = first != null && first.isKinematic ? "Ball1" : "Ball2";
        // 640 puts the power meter at 150, a third of the screen height, as the comment in Shoot
        // explains.
        string printed = game.Run("swipe " + ball + " 640");
        foreach (string step in path)
        {
            // Each Run returns only what was printed since the previous Output call, so adding the
            // results gives the whole throw's output once. A step without {0} is passed through
            // unchanged.
            printed += game.Run(string.Format(step, ball));
        }
        return printed;
    }

    /// <summary>
    /// Names are optional; a missing name leaves the field as the chooser filled it, and any names
    /// after the second are ignored. For example, (game, "OnePlayer", "Anna") runs click Play,
    /// click OnePlayer, type PlayerOneName Anna, click LetsPlay.
    /// </summary>
    internal static string StartGame(Game game, string mode, params string[] names)
    {
        game.Run("click Play", "click " + mode);
        if (names.Length > 0)
        {
            game.Run("type PlayerOneName " + names[0]);
        }
        if (names.Length > 1)
        {
            game.Run("type PlayerTwoName " + names[1]);
        }
        // Only the output of LetsPlay is returned, because the earlier Run results are dropped.
        return game.Run("click LetsPlay");
    }

    [Fact]
    public void Start()
    {
        using (Game game = new Game())
        {
            // Output() picks up what the host printed while the Game constructor built it; Run
            // then adds the first second of play.
            string printed = game.Output() + game.Run("wait 1");
            string screen = game.Show();
            Assert.Contains("[PanelMain]", screen);
            Assert.Contains("gameTitleText: Basketball", screen);
            Assert.Contains("textCoinsStart: 100", screen);
            Assert.Contains("textReward: +10", screen);
            Assert.Contains("Flag: US", screen);
            Assert.Contains("[sound] intro", printed);
            Assert.Contains("[store]", printed);
            Assert.Contains("[analytics]", printed);
            // Startup makes Social.Active the PlayGamesPlatform instance.
            Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
            Assert.Contains("[ad]", printed);
        }
    }

    /// <summary>
    /// Each mode shows the second name its own way: vsCPU a read-only CPU, Tournament a read-only
    /// "Random Name", One player no second field.
    /// </summary>
    [Fact]
    public void ChooseMode()
    {
        using (Game game = new Game())
        {
            game.Run("click Play");
            Assert.Contains("[PanelChooser]", game.Show());
            game.Run("click VsCPU");
            string screen = game.Show();
            Assert.Contains("modeTextPlayers: vsCPU", screen);
            Assert.Contains("PlayerTwoName: [CPU] (read-only)", screen);
            // Back returns to the chooser, so the next mode can be picked without going through
            // the main menu.
            game.Run("click Back", "click Tournament");
            Assert.Contains("PlayerTwoName: [Random Name] (read-only)", game.Show());
            game.Run("click Back", "click OnePlayer");
            screen = game.Show();
            Assert.Contains("modeTextPlayers: One player", screen);
            Assert.DoesNotContain("PlayerTwoName", screen);
        }
    }

    /// <summary>
    /// The name typed before a game is still in the One player chooser after Restart. Restart
    /// writes PlayerPrefs and resets every static, so the name must come from the prefs file.
    /// </summary>
    [Fact]
    public void StartGameKeepsNames()
    {
        using (Game game = new Game())
        {
            string printed = StartGame(game, "OnePlayer", "Anna");
            string screen = game.Show();
            Assert.Contains("[PanelGame]", screen);
            Assert.Contains("playerPosition: 1", screen);
            Assert.Contains("WelcomeBoard: Anna", screen);
            Assert.Contains("Display: 00", screen);
            // With the difficulty untouched, starting a game plays "easy".
            Assert.Contains("[sound] easy", printed);
            game.Run("click Leave", "click Yes");
            game.Restart();
            game.Run("click Play", "click OnePlayer");
            Assert.Contains("PlayerOneName: [Anna]", game.Show());
        }
    }

    [Fact]
    public void Shoot()
    {
        using (Game game = new Game())
        {
            StartGame(game, "OnePlayer", "Anna");
            // The ball is found by tag through the engine API, separately from Host.Find.
            Rigidbody ball = GameObject.FindGameObjectWithTag("Ball1").GetComponent<Rigidbody>();
            string printed = game.Run("swipe Ball1 640");
            Assert.Contains("[sound] ballFly", printed);
            Assert.False(ball.isKinematic);
            Assert.True(ball.velocity.magnitude > 0f);
            // The meter follows the finger: 640 is a third of the screen height, 150 on the meter.
            Assert.Equal(150f, game.Host.Find<Transform>("PowerMark").localPosition.y, 3);
            // A ball that is already thrown ignores a second swipe, so nothing about flying is
            // printed.
            Assert.DoesNotContain("ballFly", game.Run("swipe Ball1 640"));
        }
    }

    /// <summary>
    /// A basket from spot 1 adds 1 point (Display 01), moves the player to spot 2 and readies ball
    /// 2.
    /// </summary>
    [Fact]
    public void ScoreBySpot()
    {
        using (Game game = new Game())
        {
            StartGame(game, "OnePlayer", "Anna");
            string printed = Throw(game, Basket);
            Assert.Contains("[sound] applause", printed);
            string screen = game.Show();
            Assert.Contains("Display: 01", screen);
            Assert.Contains("playerPosition: 2", screen);
            Assert.Equal(2, Player.currentPos);
            Assert.True(Player.ballReady);
            Assert.Equal(2, Player.activeBall);
        }
    }

    /// <summary>
    /// The first miss keeps the score at 00 and the player at spot 1. The second miss in a row
    /// moves the player to spot 2 without points, and missed[0] is back at 0.
    /// </summary>
    [Fact]
    public void MissLosesTheSpot()
    {
        using (Game game = new Game())
        {
            StartGame(game, "OnePlayer", "Anna");
            string printed = Throw(game, Miss);
            Assert.Contains("[sound] missed", printed);
            Assert.Contains("Display: 00", game.Show());
            Assert.Equal(1, PlayerOne.currentPos);
            Throw(game, Miss);
            Assert.Equal(2, PlayerOne.currentPos);
            Assert.Equal(0, PlayerOne.missed[0]);
        }
    }

    /// <summary>
    /// This path skips the "Rim" sensor, so the ball passes the upper scanners without a rim hit.
    /// That prints the shutter sound and SWISH_EVENT, raises the newspaper and hides the game
    /// panel.
    /// </summary>
    [Fact]
    public void SwishShowsTheNewspaper()
    {
        using (Game game = new Game())
        {
            StartGame(game, "OnePlayer", "Anna");
            string printed = game.Run("swipe Ball1 640", "enter CameraFollow Ball1", "enter CameraFollowStop Ball1",
                "enter RimScannerUpOne Ball1", "enter RimScannerUpTwo Ball1", "enter NewsDetector Ball1", "enter RimScannerDown Ball1");
            Assert.Contains("[sound] cameraShutter", printed);
            Assert.Contains("[analytics] SWISH_EVENT", printed);
            Assert.True(NewsEffect.newsOn);
            Assert.DoesNotContain("[PanelGame]", game.Show());
            // After a second, a tap closes the newspaper and brings the game panel back.
            game.Run("wait 1", "tap");
            Assert.False(NewsEffect.newsOn);
            Assert.Contains("[PanelGame]", game.Show());

            // An airball: no scanner above the rim, no rim, no table; back 5 s after the animation.
            game.Run("wait 4");
            // Only CameraFollow, NewsDetector and RimScannerDown fire for Ball2. Unlike the swish,
            // this newspaper appears after the 4 s wait and closes by itself 1.5 s later, with no
            // tap.
            printed = game.Run("swipe Ball2 640", "enter CameraFollow Ball2", "enter NewsDetector Ball2", "enter RimScannerDown Ball2");
            Assert.Contains("[analytics] AIRBALL_EVENT", printed);
            game.Run("wait 4");
            Assert.True(NewsEffect.newsOn);
            game.Run("wait 1.5");
            Assert.False(NewsEffect.newsOn);
        }
    }

    /// <summary>
    /// Player one's five baskets cover spots 1 to 5 and pass the turn to player two, who starts at
    /// spot 1. Two misses then move player two to spot 2 and give the turn back to player one.
    /// </summary>
    [Fact]
    public void TwoPlayersAlternate()
    {
        using (Game game = new Game())
        {
            StartGame(game, "TwoPlayers", "Anna", "Ben");
            Color ballOne = PlayerOneColor();
            for (int i = 0; i < 5; i++)
            {
                Throw(game, Basket);
            }
            Assert.Equal(2, PlayersManager.ACTIVE_PLAYER);
            string screen = game.Show();
            Assert.Contains("WelcomeBoard: Ben", screen);
            Assert.Contains("playerPosition: 1", screen);
            Assert.Equal(1, Player.currentPos);
            Throw(game, Miss);
            Throw(game, Miss);
            Assert.Equal(2, PlayerTwo.currentPos);
            Assert.Equal(1, PlayersManager.ACTIVE_PLAYER);
        }
    }

    /// <summary>
    /// The colour of the material EquipmentManager reports for the current ball. Equipment compares
    /// it with EquipmentManager.YELLOW after a purchase.
    /// </summary>
    static Color PlayerOneColor()
    {
        return GameManager.instance.GetComponent<EquipmentManager>().currentBallMaterial.color;
    }

    /// <summary>
    /// Four baskets bring Anna to spot 5, and two misses there end her turn. The second miss uses a
    /// shorter path and waits 1.5 s instead of 4.
    /// </summary>
    [Fact]
    public void CpuShootsByItself()
    {
        using (Game game = new Game())
        {
            StartGame(game, "VsCPU", "Anna");
            for (int i = 0; i < 4; i++)
            {
                Throw(game, Basket);
            }
            Throw(game, Miss);
            Throw(game, new string[] { "enter CameraFollow {0}", "enter CameraFollowStop {0}", "enter RimScannerDown {0}", "wait 1.5" });
            Assert.Equal(2, PlayersManager.ACTIVE_PLAYER);
            Assert.Contains("WelcomeBoard: CPU", game.Show());
            // While the CPU plays, the screen shows no button whose label starts with "Equ".
            Assert.DoesNotContain("<Equ", game.Show());
            // The CPU's ball tag is built from Player.activeBall. The ball stays kinematic until
            // 2.5 s pass, and then it is thrown with no command from the test.
            Rigidbody ball = GameObject.FindGameObjectWithTag("Ball" + Player.activeBall).GetComponent<Rigidbody>();
            Assert.True(ball.isKinematic);
            game.Run("wait 2.5");
            Assert.False(ball.isKinematic);
            Assert.True(ball.velocity.magnitude > 0f);
        }
    }

    /// <summary>
    /// In Tournament, player two's name is fixed, and five baskets keep the turn with player one at
    /// spot 6 instead of switching players as in TwoPlayers.
    /// </summary>
    [Fact]
    public void TournamentKeepsTheTurn()
    {
        using (Game game = new Game())
        {
            StartGame(game, "Tournament", "Anna");
            Assert.Equal("Random Name", PlayerTwo.playerName);
            for (int i = 0; i < 5; i++)
            {
                Throw(game, Basket);
            }
            Assert.Equal(1, PlayersManager.ACTIVE_PLAYER);
            Assert.Equal(6, PlayerOne.currentPos);
            Assert.Contains("WelcomeBoard: Anna", game.Show());
            // Spot 6 scores 3, as in a one-player game.
            Assert.Contains("[sound] cheering", Throw(game, Basket));
            // The sixth basket is worth 3, and the display then reads 12, so the first five
            // baskets added 9.
            Assert.Contains("Display: 12", game.Show());
        }
    }

    /// <summary>
    /// One basket moves Anna to spot 2. With two misses per spot, the ten misses are two at each of
    /// spots 2 to 6, and then the game ends.
    /// </summary>
    [Fact]
    public void GameEnd()
    {
        using (Game game = new Game())
        {
            StartGame(game, "OnePlayer", "Anna");
            Throw(game, Basket);
            string printed = "";
            for (int i = 0; i < 10; i++)
            {
                printed += Throw(game, Miss);
            }
            string screen = game.Show();
            Assert.Contains("[PanelWinLose]", screen);
            Assert.Contains("playerOneName: Anna", screen);
            Assert.Contains("scoreTextOne: 01", screen);
            Assert.Contains("[sound] whistle", printed);
            Assert.Contains("[ad] interstitial shown", printed);
            // The final score is saved as TotalScore.
            Assert.Equal(1, PlayerPrefs.GetInt("TotalScore"));
            game.Run("click LocalStats");
            Assert.Contains("missedText: 10", game.Show());
            game.Run("click Back", "click Home");
            Assert.Contains("[PanelMain]", game.Show());
            // After Restart the missed count is read back into LocalStats.MISSED, so it is stored
            // in PlayerPrefs.
            game.Restart();
            Assert.Equal(10, LocalStats.MISSED);
        }
    }

    /// <summary>
    /// Opening the map sets Time.timeScale to 0. The first child of Position1 marks player one's
    /// basket at spot 1 with the ball_hit sprite.
    /// </summary>
    [Fact]
    public void Map()
    {
        using (Game game = new Game())
        {
            StartGame(game, "TwoPlayers", "Anna", "Ben");
            Throw(game, Basket);
            game.Run("click Map");
            Assert.Equal(0f, Time.timeScale);
            string screen = game.Show();
            Assert.Contains("[PanelMap]", screen);
            Assert.Contains("playerOneText: Anna", screen);
            Assert.Contains("playerTwoText: Ben", screen);
            Transform mark = game.Host.Find<Transform>("Position1").GetChild(0);
            Assert.True(mark.gameObject.activeSelf);
            Assert.Equal("ball_hit", mark.GetComponent<UnityEngine.UI.Image>().sprite.name);
            // Showing player two's marks hides that mark, because player two has not thrown yet.
            game.Run("click PlayerTwo");
            Assert.False(mark.gameObject.activeSelf);
            // With auto-scroll on, the map closes by itself within 5.1 s and time runs again. With
            // autoScrollOn set to 0, it is still open after 6 s and needs Back.
            game.Run("click PlayerOne", "wait 5.1");
            Assert.Contains("[PanelGame]", game.Show());
            Assert.Equal(1f, Time.timeScale);
            // Auto-scroll off, as the Options toggle sets it (that panel is not open here).
            UIManager.autoScrollOn = 0;
            game.Run("click Map", "wait 6");
            Assert.Contains("[PanelMap]", game.Show());
            game.Run("click Back");
            Assert.Contains("[PanelGame]", game.Show());
        }
    }

    /// <summary>
    /// The Camera button steps through views 1 to 6 and wraps from 6 back to 1. Two more clicks
    /// select view 3, and then the throw is followed with TopCamera present.
    /// </summary>
    [Fact]
    public void CameraViews()
    {
        using (Game game = new Game())
        {
            StartGame(game, "OnePlayer", "Anna");
            for (int i = 2; i <= 6; i++)
            {
                game.Run("click Camera");
                Assert.Contains("buttonCameraText: " + i, game.Show());
            }
            game.Run("click Camera");
            Assert.Contains("buttonCameraText: 1", game.Show());
            game.Run("click Camera", "click Camera", "swipe Ball1 640", "enter CameraFollow Ball1");
            Assert.NotNull(game.Host.Find<Camera>("TopCamera"));
            // A plain tap in this view prints no exception, while tapping BillboardRight opens a
            // link.
            Assert.DoesNotContain("[exception]", game.Run("tap"));
            Assert.Contains("[url]", game.Run("tap BillboardRight"));
        }
    }

    /// <summary>
    /// The pause menu's Leave asks for confirmation first; No just closes the panel.
    /// </summary>
    [Fact]
    public void LeaveGame()
    {
        using (Game game = new Game())
        {
            StartGame(game, "OnePlayer", "Anna");
            Throw(game, Basket);
            game.Run("key Escape", "click Leave");
            Assert.Contains("[PanelLeave]", game.Show());
            game.Run("click No");
            Assert.DoesNotContain("[PanelLeave]", game.Show());
            string printed = game.Run("click Leave", "click Yes");
            Assert.Contains("GAME LEAVED", printed);
            Assert.Contains("[PanelMain]", game.Show());
            // The one basket made before leaving, from spot 1 and worth 1 point, is counted in the
            // Ones pref.
            Assert.Equal(1, PlayerPrefs.GetInt("Ones"));
        }
    }

    /// <summary>
    /// The options are stored on change: after Restart, both toggles and both slider values are
    /// shown again. The music slider sets BackgroundMusic's volume at once.
    /// </summary>
    [Fact]
    public void Options()
    {
        using (Game game = new Game())
        {
            game.Run("click Play", "click Options");
            Assert.Contains("[PanelOptions]", game.Show());
            game.Run("toggle Accelerometer off", "toggle AutoScroll off", "slide Music 0.25", "slide Sfx 0.5");
            Assert.Equal(0.25f, game.Host.Find<AudioSource>("BackgroundMusic").volume);
            game.Run("click Back");
            game.Restart();
            game.Run("click Play", "click Options");
            string screen = game.Show();
            Assert.Contains("Accelerometer: off", screen);
            Assert.Contains("AutoScroll: off", screen);
            Assert.Contains("Music: 0.25", screen);
            Assert.Contains("Sfx: 0.5", screen);
            game.Run("click Back");
            StartGame(game, "OnePlayer", "Anna");
            // Options opened from the pause menu return to the game controls, not to the chooser.
            game.Run("key Escape", "click Options", "click Back");
            Assert.Contains("<Camera> <Map>", game.Show());
        }
    }

    /// <summary>
    /// Turning sound off removes the BackgroundMusic object, and the setting survives Restart: the
    /// host starts without the intro, and turning sound on plays it.
    /// </summary>
    [Fact]
    public void SoundOnOff()
    {
        using (Game game = new Game())
        {
            Assert.Contains("<Sound:soundOn>", game.Show());
            game.Run("click Sound");
            Assert.Null(game.Host.Find<AudioSource>("BackgroundMusic"));
            Assert.Contains("<Sound:soundOff>", game.Show());
            game.Restart();
            Assert.DoesNotContain("[sound] intro", game.Output());
            Assert.Contains("<Sound:soundOff>", game.Show());
            Assert.Contains("[sound] intro", game.Run("click Sound"));
        }
    }

    [Fact]
    public void Difficulty()
    {
        using (Game game = new Game())
        {
            game.Run("click Play", "click OnePlayer", "slide Difficulty 5");
            Assert.Contains("Difficulty: 4", game.Show());
            Assert.Equal(4, PlayerPrefs.GetInt("Difficulty"));
            string printed = game.Run("click LetsPlay");
            Assert.Contains("[sound] hard", printed);
            // At difficulty 4 the game starts with the "hard" sound and without a PowerBar.
            Assert.Null(game.Host.Find<Transform>("PowerBar"));
        }
    }

    [Fact]
    public void Equipment()
    {
        using (Game game = new Game())
        {
            // R1 steps to the second of 20 balls, which costs 10 and shows a coin icon.
            game.Run("click Play", "click Equipment", "click R1", "wait 0.1");
            string screen = game.Show();
            Assert.Contains("ballText: 2/20", screen);
            Assert.Contains("ballPriceText: 10", screen);
            Assert.NotNull(game.Host.Find<Transform>("BallCoin"));
            // Buying it takes 10 of the 100 coins, makes it active ball 1 and colours the player's
            // ball yellow.
            game.Run("click ImageBall");
            Assert.Equal(90, PlayerPrefs.GetInt("Coins"));
            Assert.Equal(1, EquipmentManager.activeBall);
            Assert.Equal(EquipmentManager.YELLOW, PlayerOneColor());
            Assert.Contains("textCoinsEquipment: 90", game.Show());
            // Going back to ball 0 and selecting it costs nothing, so the coins stay at 90.
            game.Run("click L1", "wait 0.1", "click ImageBall");
            Assert.Equal(0, EquipmentManager.activeBall);
            Assert.Equal(90, PlayerPrefs.GetInt("Coins"));
        }
    }

    [Fact]
    public void CoinShopIsUnpaid()
    {
        using (Game game = new Game())
        {
            // Coin packs show dollar prices and there is no Restore button.
            game.Run("click Shop");
            string screen = game.Show();
            Assert.Contains("coins_300_price: $", screen);
            Assert.DoesNotContain("<Restore", screen);
            // Each purchase button talks to the store, yet the coins stay at 100 and PREMIUM stays
            // 0.
            string printed = game.Run("click Coins300", "click Coins900", "click Coins1500", "click Premium", "wait 0.1");
            Assert.Contains("[store]", printed);
            Assert.Equal(100, GameManager.instance.coins);
            Assert.Equal(0, GameManager.instance.PREMIUM);
            game.Run("click Back", "click NoAds", "wait 0.1");
            Assert.Equal(0, GameManager.instance.NO_ADS);
            StartGame(game, "OnePlayer", "Anna");
            // Escape from the shop opened in a game returns to the game controls.
            game.Run("key Escape", "click Shop", "key Escape");
            Assert.Contains("<Camera> <Map>", game.Show());
        }
    }

    [Fact]
    public void RewardedVideo()
    {
        using (Game game = new Game())
        {
            // The WatchAd button appears only after a short wait.
            game.Run("wait 0.1");
            Assert.Contains("<WatchAd>", game.Show());
            // A watched video adds 10 coins (100 to 110) both in GameManager and in PlayerPrefs,
            // and the button comes back afterwards.
            string printed = game.Run("click WatchAd", "wait 0.2");
            Assert.Contains("[ad] rewarded", printed);
            Assert.Equal(110, GameManager.instance.coins);
            Assert.Equal(110, PlayerPrefs.GetInt("Coins"));
            game.Run("wait 0.1");
            Assert.Contains("<WatchAd>", game.Show());
        }
    }

    [Fact]
    public void InterstitialsAndBanner()
    {
        using (Game game = new Game())
        {
            // The start interstitial shows within 0.2 s of launch, and opening Options shows the
            // banner.
            Assert.Contains("[ad] interstitial shown (YOUR_START_INTERSTITIAL_AD_UNIT_ID)", game.Run("wait 0.2"));
            Assert.Contains("[ad] banner shown", game.Run("click Play", "click Options"));
            // The SDK's load event again, as when the shown banner refreshes: it stays shown.
            GameManager.instance.GetAdMob().HandleBannerAdLoaded(null, System.EventArgs.Empty);
            Assert.DoesNotContain("banner hidden", game.Output());
            Assert.Contains("[ad] banner hidden", game.Run("click Back"));
            Assert.Contains("[ad] interstitial shown (YOUR_BACK_INTERSTITIAL_AD_UNIT_ID)", game.Output() + game.Run("wait 0.2", "click Back"));
            // With NO_ADS set, neither the start nor the back interstitial is shown.
            GameManager.instance.NO_ADS = 1;
            Assert.DoesNotContain("interstitial shown", game.Run("wait 0.2", "click Play", "click Back"));
        }
    }

    [Fact]
    public void Language()
    {
        using (Game game = new Game())
        {
            // Button2 selects language 1; with Button10 selecting 9 below, each button selects its
            // number minus one.
            string printed = game.Run("click Flags", "click Button2");
            Assert.Contains("SELECTED LANGUAGE: 1", printed);
            Assert.Contains("[analytics] SELECTED_LANGUAGE_USS", printed);
            Assert.Contains("languageText: Idioma", game.Show());
            // Button13 switches languageText to the font named Hindi.
            game.Run("click Button13");
            Assert.Equal("Hindi", game.Host.Find<UnityEngine.UI.Text>("languageText").font.name);
            game.Run("click Button25");
            // For Button25 the stored title is not the plain Arabic string; its first character is
            // U+FE94.
            string title = game.Host.Find<UnityEngine.UI.Text>("languageText").text;
            Assert.NotEqual("اللغة", title);
            Assert.Equal(0xFE94, title[0]);
            game.Run("click Button10", "click Back");
            Assert.Contains("Flag: DE", game.Show());
            game.Restart();
            // After Restart the title still reads Basketball, and language 9 is restored from
            // prefs.
            Assert.Contains("gameTitleText: Basketball", game.Show());
            Assert.Equal(9, Localization.selectedLanguage);
        }
    }

    /// <summary>
    /// Baskets at spots 1 and 2 and then one miss count as one 1-pointer, one 2-pointer and one
    /// miss. Leaving the game records neither a win nor a loss.
    /// </summary>
    [Fact]
    public void LocalStatsPanel()
    {
        using (Game game = new Game())
        {
            StartGame(game, "OnePlayer", "Anna");
            Throw(game, Basket);
            Throw(game, Basket);
            Throw(game, Miss);
            game.Run("key Escape", "click Leave", "click Yes", "click Play", "click LocalStats");
            string screen = game.Show();
            Assert.Contains("oneText: 1", screen);
            Assert.Contains("twoText: 1", screen);
            Assert.Contains("threeText: 0", screen);
            Assert.Contains("missedText: 1", screen);
            Assert.Contains("winText: 0", screen);
            Assert.Contains("loseText: 0", screen);
        }
    }

    [Fact]
    public void Info()
    {
        using (Game game = new Game())
        {
            // The InfoBall object exists only while the info panel is open.
            game.Run("click Info");
            Assert.Contains("[PanelInfo]", game.Show());
            Assert.NotNull(game.Host.Find<Transform>("InfoBall"));
            game.Run("click Back");
            Assert.Contains("[PanelMain]", game.Show());
            Assert.Null(game.Host.Find<Transform>("InfoBall"));
        }
    }

    [Fact]
    public void Leaderboard()
    {
        using (Game game = new Game())
        {
            // Stats signs in first and then opens the leaderboard with the ID printed.
            string printed = game.Run("click Stats");
            Assert.Contains("[signin] signed in", printed);
            Assert.Contains("[leaderboard]", printed);
            Assert.Contains("YOUR_LEADERBOARD_ID", printed);
        }
    }

    [Fact]
    public void ShareAndRate()
    {
        using (Game game = new Game())
        {
            // Share prints the message text and the store link and starts an activity; Rate opens
            // the market link.
            string printed = game.Run("click Play", "click Share");
            Assert.Contains("BASKETBALL 3D SHOOTING CONTEST", printed);
            Assert.Contains("https://play.google.com/store/apps/details?id=com.elvofen.basket3d.android", printed);
            Assert.Contains("startActivity", printed);
            Assert.Contains("[url] market://details?id=com.elvofen.basket3d.android", game.Run("click Rate"));
        }
    }

    [Fact]
    public void Billboards()
    {
        using (Game game = new Game())
        {
            // The billboards start at step 1 and move to step 2 after 2 s. The right billboard
            // then links to another app's store page.
            Assert.Equal(1, BillboardScroll.currentStep);
            game.Run("wait 2");
            Assert.Equal(2, BillboardScroll.currentStep);
            Assert.Contains("[url] market://details?id=com.sellavan.finddifference", game.Run("tap BillboardRight"));
        }
    }

    [Fact]
    public void Quit()
    {
        using (Game game = new Game())
        {
            // The quit confirmation stops time, No restores timeScale 1, and Yes sets Host.Quit.
            game.Run("click Quit");
            Assert.Contains("[PanelConfirmQuit]", game.Show());
            Assert.Equal(0f, Time.timeScale);
            game.Run("click No");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("<Play>", game.Show());
            game.Run("click Quit", "click Yes");
            Assert.True(game.Host.Quit);
        }
    }

    [Fact]
    public void BackKey()
    {
        using (Game game = new Game())
        {
            // Escape steps back one panel at a time: chooser, then main.
            game.Run("click Play", "click OnePlayer", "key Escape");
            Assert.Contains("[PanelChooser]", game.Show());
            game.Run("key Escape");
            Assert.Contains("[PanelMain]", game.Show());
            // While a notification is open, Escape does not ask to quit. After Close, Escape opens
            // the quit confirmation and closes it again.
            game.Run("push News|Body|http://news.example/", "click Notification", "key Escape");
            Assert.DoesNotContain("[PanelConfirmQuit]", game.Show());
            game.Run("click Close", "key Escape");
            Assert.Contains("[PanelConfirmQuit]", game.Show());
            game.Run("key Escape");
            Assert.DoesNotContain("[PanelConfirmQuit]", game.Show());
            game.Run("key Escape");
            Assert.Contains("[PanelConfirmQuit]", game.Show());
            // Escape from the shop opened over Info returns to Info. During a game, Escape opens
            // the pause menu with Leave.
            game.Run("click No", "click Info", "click Shop", "key Escape");
            Assert.Contains("[PanelInfo]", game.Show());
            game.Run("key Escape");
            StartGame(game, "OnePlayer", "Anna");
            game.Run("key Escape");
            Assert.Contains("<Leave>", game.Show());
        }
    }

    [Fact]
    public void PushMessage()
    {
        using (Game game = new Game())
        {
            // A push message has the form title|message|link. Opening it pauses the music, Open
            // prints the link, and Close hides the panel and resumes the music.
            game.Run("push Hello|New court tonight|http://news.example/court");
            string printed = game.Run("click Notification");
            string screen = game.Show();
            Assert.Contains("title: Hello", screen);
            Assert.Contains("message: New court tonight", screen);
            Assert.False(game.Host.Find<AudioSource>("BackgroundMusic").isPlaying);
            Assert.Contains("[url] http://news.example/court", game.Run("click Open"));
            game.Run("click Close");
            Assert.DoesNotContain("[PanelNotification]", game.Show());
            Assert.True(game.Host.Find<AudioSource>("BackgroundMusic").isPlaying);
        }
    }

    [Fact]
    public void Screenshot()
    {
        // Screenshots are written to the working directory, so the test moves into a temp folder.
        // The finally block restores the directory and deletes the folder even if an assertion
        // fails.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string current = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            using (Game game = new Game())
            {
                // Each space press writes the next numbered file: Screenshot0.png, then
                // Screenshot1.png.
                game.Run("key space", "key space");
                Assert.True(File.Exists(Path.Combine(folder, "Screenshot0.png")));
                Assert.True(File.Exists(Path.Combine(folder, "Screenshot1.png")));
            }
        }
        finally
        {
            Directory.SetCurrentDirectory(current);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Background()
    {
        using (Game game = new Game())
        {
            AudioSource music = game.Host.Find<AudioSource>("BackgroundMusic");
            // Pausing stops the music, and resuming starts it again with the intro sound.
            game.Run("pause");
            Assert.False(music.isPlaying);
            Assert.Contains("[sound] intro", game.Run("resume"));
            Assert.True(music.isPlaying);
        }
    }
}
