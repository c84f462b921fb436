/*
 * Checks the game's rules through a Game harness that drives the scene with text commands such as
 * click, enter, wait and slide. Run returns what was printed and Show returns a dump of the
 * visible UI. Every test but the first opens its own Game in a using block, and the match tests
 * start play through JobTests.StartGame. Much of the state is static, such as
 * PlayersManager.ACTIVE_PLAYER, scores, positions and the missed arrays, so tests set these fields
 * directly to reach a case quickly and must reset any value a later check depends on. Saved
 * settings are checked through PlayerPrefs and by calling Restart and reading the UI again.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The rules the jobs rest on: turn actions, scoring by spot, game results, equipment, difficulty,
/// languages, saved settings and billing.
/// </summary>
public class RuleTests
{
    [Fact]
    public void NextActionRules()
    {
        // NextAction takes the shot value first and the spot second. Values outside 0 to 3 throw,
        // as the last two checks show.
        PlayersManager.ACTIVE_PLAYER = 1;
        // All ones means no spot is lost yet. Resetting the static array makes the missed[15]
        // checks below start from 1 whatever ran before.
        PlayerOne.missed = new int[16] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        // A 0 on an ordinary spot gives TryAgain. A 2 on spot 5 and a 3 on spot 15 end the turn,
        // while a 3 on spot 7 only moves on.
        Assert.Equal(ActionManager.Action.TryAgain, ActionManager.NextAction(0, 3));
        Assert.Equal(ActionManager.Action.EndTurn, ActionManager.NextAction(2, 5));
        Assert.Equal(ActionManager.Action.EndTurn, ActionManager.NextAction(3, 15));
        Assert.Equal(ActionManager.Action.ChangePosition, ActionManager.NextAction(3, 7));
        // Spot 16 returns EndGame both times. A 3 leaves missed[15] at 1, while a 0 clears it to
        // 0, so NextAction itself records the lost last spot.
        Assert.Equal(ActionManager.Action.EndGame, ActionManager.NextAction(3, 16));
        Assert.Equal(1, PlayerOne.missed[15]);
        Assert.Equal(ActionManager.Action.EndGame, ActionManager.NextAction(0, 16));
        Assert.Equal(0, PlayerOne.missed[15]);
        Assert.Throws<UnityException>(() => ActionManager.NextAction(4, 1));
        Assert.Throws<UnityException>(() => ActionManager.NextAction(-1, 1));
    }

    [Fact]
    public void PlayerOneActions()
    {
        using (Game game = new Game())
        {
            JobTests.StartGame(game, "TwoPlayers", "Anna", "Ben");
            PlayerOne playerOne = GameManager.instance.GetComponentInChildren<PlayerOne>();

            // A first miss keeps the spot; the second loses it and ends the turn.
            playerOne.Shoot(0);
            // After the first 0 the position reads 1 and player one keeps the turn. The second 0
            // moves to 2, marks missed[0] as 0 and passes the turn to player two.
            Assert.Equal(1, PlayerOne.currentPos);
            Assert.Equal(1, PlayersManager.ACTIVE_PLAYER);
            playerOne.Shoot(0);
            Assert.Equal(2, PlayerOne.currentPos);
            Assert.Equal(0, PlayerOne.missed[0]);
            Assert.Equal(2, PlayersManager.ACTIVE_PLAYER);

            // A score on spot 5 ends the turn; on another spot it moves on.
            PlayersManager.ACTIVE_PLAYER = 1;
            playerOne.Shoot(2);
            Assert.Equal(3, PlayerOne.currentPos);
            Assert.Equal(1, PlayersManager.ACTIVE_PLAYER);
            // Jumping straight to spot 5 checks the turn-ending spot without shooting through
            // spots 3 and 4.
            PlayerOne.currentPos = 5;
            playerOne.Shoot(2);
            Assert.Equal(6, PlayerOne.currentPos);
            Assert.Equal(2, PlayersManager.ACTIVE_PLAYER);

            // The fifth lost spot finishes player one; player two plays on.
            PlayersManager.ACTIVE_PLAYER = 1;
            // Four leading zeros count as four lost spots, and the two misses that follow lose one
            // more.
            PlayerOne.missed = new int[16] { 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            playerOne.Shoot(0);
            playerOne.Shoot(0);
            Assert.True(PlayerOne.PLAYER_ONE_FINISHED);
            Assert.Equal(2, PlayersManager.ACTIVE_PLAYER);
            // The result panel stays hidden while player two has not finished.
            Assert.DoesNotContain("[PanelWinLose]", game.Show());
            int score = PlayerOne.score;
            // Once player one has finished, a further shot adds nothing to the score.
            playerOne.Shoot(3);
            Assert.Equal(score, PlayerOne.score);
        }
    }

    [Fact]
    public void PlayerOneEndsTheGameAlone()
    {
        using (Game game = new Game())
        {
            JobTests.StartGame(game, "OnePlayer", "Anna");
            PlayerOne playerOne = GameManager.instance.GetComponentInChildren<PlayerOne>();
            // In one-player mode a score on spot 10 moves to 11 and the turn stays with player
            // one.
            PlayerOne.currentPos = 10;
            playerOne.Shoot(3);
            Assert.Equal(11, PlayerOne.currentPos);
            Assert.Equal(1, PlayersManager.ACTIVE_PLAYER);
            PlayerOne.currentPos = 16;
            // A 0 on spot 16 ends play and clears missed[15], matching NextAction(0, 16). With no
            // second player the result panel shows at once.
            playerOne.Shoot(0);
            Assert.True(PlayerOne.PLAYER_ONE_FINISHED);
            Assert.Equal(0, PlayerOne.missed[15]);
            Assert.Contains("[PanelWinLose]", game.Show());
        }
    }

    [Fact]
    public void PlayerTwoActions()
    {
        using (Game game = new Game())
        {
            JobTests.StartGame(game, "TwoPlayers", "Anna", "Ben");
            PlayerTwo playerTwo = GameManager.instance.GetComponentInChildren<PlayerTwo>();
            PlayersManager.ACTIVE_PLAYER = 2;
            playerTwo.Shoot(0);
            Assert.Equal(1, PlayerTwo.currentPos);
            playerTwo.Shoot(0);
            Assert.Equal(2, PlayerTwo.currentPos);
            Assert.Equal(1, PlayersManager.ACTIVE_PLAYER);

            // With player one finished, player two keeps the turn, then ends the game at spot 16.
            PlayerOne.PLAYER_ONE_FINISHED = true;
            PlayersManager.ACTIVE_PLAYER = 2;
            PlayerTwo.currentPos = 5;
            playerTwo.Shoot(2);
            Assert.Equal(6, PlayerTwo.currentPos);
            Assert.Equal(2, PlayersManager.ACTIVE_PLAYER);
            PlayerTwo.currentPos = 16;
            // A 3 on spot 16 finishes player two as well, and with both finished the result panel
            // appears.
            playerTwo.Shoot(3);
            Assert.True(PlayerTwo.PLAYER_TWO_FINISHED);
            Assert.Contains("[PanelWinLose]", game.Show());
        }
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(5, 2)]
    [InlineData(16, 3)]
    public void PointsBySpot(int spot, int points)
    {
        using (Game game = new Game())
        {
            JobTests.StartGame(game, "OnePlayer", "Anna");
            // The spot is written to both PlayerOne.currentPos and Player.currentPos, the second
            // after the camera trigger and before the scanner sequence.
            PlayerOne.currentPos = spot;
            game.Run("enter CameraFollow Ball1");
            Player.currentPos = spot;
            // The four triggers run in order: up one, up two, the rim sensor, then down.
            // RimScannerDown.points keeps the value awarded. For spot 16 the theory expects 3
            // points, which plays cheering rather than applause.
            string printed = game.Run("enter RimScannerUpOne Ball1", "enter RimScannerUpTwo Ball1", "enter Rim Ball1Sensor", "enter RimScannerDown Ball1");
            Assert.Equal(points, RimScannerDown.points);
            Assert.Equal(points, PlayerOne.score);
            Assert.Contains(points == 3 ? "[sound] cheering" : "[sound] applause", printed);
        }
    }

    [Fact]
    public void CpuBasketIsBooed()
    {
        using (Game game = new Game())
        {
            JobTests.StartGame(game, "VsCPU", "Anna");
            // With player two active in VsCPU mode, the sequence skips the rim sensor yet still
            // gives player two 1 point and plays booing.
            PlayersManager.ACTIVE_PLAYER = 2;
            game.Run("enter CameraFollow Ball1");
            string printed = game.Run("enter RimScannerUpOne Ball1", "enter RimScannerUpTwo Ball1", "enter RimScannerDown Ball1");
            Assert.Contains("[sound] booing", printed);
            Assert.Equal(1, PlayerTwo.score);
            Assert.Equal(0, PlayerOne.score);
        }
    }

    [Fact]
    public void WinLoseOutcomes()
    {
        using (Game game = new Game())
        {
            JobTests.StartGame(game, "TwoPlayers", "Anna", "Ben");
            WinLose winLose = GameManager.instance.GetUIManager().panelWinLose.GetComponent<WinLose>();
            // Leaving with Leave then Yes, then showing the panel by hand and setting the mode,
            // lets SetScores be called repeatedly on chosen scores.
            game.Run("click Leave", "click Yes");
            GameManager.instance.GetUIManager().ShowPanelWinLose(true);
            PlayersManager.CURRENT_GAME_MODE = PlayersManager.GAME_TYPE_TWO_PLAYERS;

            // Higher score wins and goes on the first board.
            PlayerOne.score = 10;
            PlayerTwo.score = 12;
            // 12 beats 10, so Ben's name and score fill the first board, and LocalStats.LOSE
            // becomes 1.
            winLose.SetScores(true);
            Assert.Contains("playerOneName: Ben", game.Show());
            Assert.Contains("scoreTextOne: 12", game.Show());
            Assert.Contains("playerTwoName: Anna", game.Show());
            Assert.Equal(1, LocalStats.LOSE);

            // Equal scores: fewer lost spots wins.
            PlayerTwo.score = 10;
            // Player one has one lost spot and player two has two, so Anna wins on equal scores.
            // Her name goes first, the trophy shows, player two's missed count is visible and WIN
            // becomes 1.
            PlayerOne.missed = new int[16] { 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            PlayerTwo.missed = new int[16] { 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            winLose.SetScores(true);
            Assert.Contains("playerOneName: Anna", game.Show());
            Assert.True(winLose.thophy.activeSelf);
            Assert.True(winLose.missed2Two.gameObject.activeSelf);
            Assert.Equal(1, LocalStats.WIN);
            PlayerOne.missed = new int[16] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
            // Now player one has three lost spots against two, so Ben goes first. With false the
            // stats stay as they were, as the checks after the next call confirm.
            winLose.SetScores(false);
            Assert.Contains("playerOneName: Ben", game.Show());

            // Same score and misses: even, no trophy; a redraw counts nothing.
            PlayerTwo.missed = (int[])PlayerOne.missed.Clone();
            winLose.SetScores(false);
            Assert.False(winLose.thophy.activeSelf);
            Assert.Contains("EVEN SCORE", game.Output());
            Assert.Equal(1, LocalStats.WIN);
            Assert.Equal(1, LocalStats.LOSE);

            // Against the CPU the opponent is named CPU.
            PlayersManager.CURRENT_GAME_MODE = PlayersManager.GAME_TYPE_VS_CPU;
            // 20 against 10 puts Anna first, and the second board is labelled CPU rather than Ben.
            PlayerOne.score = 20;
            winLose.SetScores(false);
            Assert.Contains("playerTwoName: CPU", game.Show());
        }
    }

    [Fact]
    public void EquipmentBuyEquipAndTooFewCoins()
    {
        using (Game game = new Game())
        {
            // Buying the lane on R3 leaves 70 coins, stores Lane1 as owned in PlayerPrefs and
            // equips it.
            game.Run("click Play", "click Equipment", "click R3", "wait 0.1", "click ImageLane");
            Assert.Equal(70, GameManager.instance.coins);
            Assert.Equal(1, PlayerPrefs.GetInt("Lane1"));
            Assert.Equal(1, EquipmentManager.activeLane);

            // 40 coins for a club leaves 30: too few for the next one, which opens the coin shop.
            game.Run("click R4", "wait 0.1", "click ImageClub");
            Assert.Equal(30, GameManager.instance.coins);
            // The second club click with 30 coins opens the coin shop instead. Club2 stays
            // unowned, club 1 stays in use and the saved coins stay 30.
            game.Run("click R4", "wait 0.1", "click ImageClub");
            Assert.Contains("[PanelShop]", game.Show());
            Assert.Equal(0, PlayerPrefs.GetInt("Club2"));
            Assert.Equal(1, EquipmentManager.activeClub);
            Assert.Equal(30, PlayerPrefs.GetInt("Coins"));

            // An owned lane is equipped again without paying; all of it survives a restart.
            game.Run("click Back", "click L3", "wait 0.1", "click ImageLane", "click R3", "wait 0.1", "click ImageLane");
            Assert.Equal(30, GameManager.instance.coins);
            Assert.Equal(1, EquipmentManager.activeLane);
            // After Restart the coins, the lane and the start-screen coin text all still read the
            // saved values.
            game.Restart();
            Assert.Equal(30, GameManager.instance.coins);
            Assert.Equal(1, EquipmentManager.activeLane);
            Assert.Contains("textCoinsStart: 30", game.Show());
        }
    }

    [Fact]
    public void DifficultyIsClamped()
    {
        using (Game game = new Game())
        {
            // A slider value of 1 is raised to 2, while 3.7 becomes 3. The value is saved as
            // Difficulty and shown again after a restart.
            game.Run("click Play", "click OnePlayer", "slide Difficulty 1");
            Assert.Equal(2, DifficultyManager.DIFFICULTY);
            Assert.Contains("Difficulty: 2", game.Show());
            GameManager.instance.GetUIManager().diffManager.SliderChanged(3.7f);
            Assert.Equal(3, DifficultyManager.DIFFICULTY);
            Assert.Equal(3, PlayerPrefs.GetInt("Difficulty"));
            game.Restart();
            game.Run("click Play", "click OnePlayer");
            Assert.Contains("Difficulty: 3", game.Show());
        }
    }

    [Fact]
    public void EveryLanguageRowFillsTheLabels()
    {
        using (Game game = new Game())
        {
            Localization localization = GameObject.FindGameObjectWithTag("UIManager").GetComponent<Localization>();
            // Row 0 is not checked. Rows 1 to 28 map to language indices 0 to 27 through
            // UpdateUI(i - 1). Splitting on '\r' alone leaves the '\n' of a CRLF ending at the
            // start of the next row, in field 0, which the checks do not compare.
            string[] rows = Resources.Load<TextAsset>("Localization/Language/languages").text.Split('\r');
            for (int i = 1; i <= 28; i++)
            {
                string[] fields = rows[i].Split(';');
                Assert.Equal(20, fields.Length);
                localization.UpdateUI(i - 1);
                // Language index 24 is the one row whose missed label differs from its file field,
                // and its title is not checked.
                if (i - 1 == 24)
                {
                    Assert.NotEqual(fields[19], localization.missed.text);
                }
                else
                {
                    Assert.Equal(fields[1], localization.gameTitleText.text);
                    Assert.Equal(fields[19], localization.missed.text);
                }
            }
        }
    }

    [Fact]
    public void PurchasesAreUnpaidUnlessATestApproves()
    {
        using (Game game = new Game())
        {
            // Without approval the Coins300 purchase pays nothing and the balance stays at 100.
            game.Run("click Shop", "click Coins300", "wait 0.1");
            Assert.Equal(100, GameManager.instance.coins);

            // ApproveNextPurchase covers one purchase. Coins900 adds 900 and is saved, but the
            // unapproved Coins1500 right after changes nothing.
            UnityPurchasing.ApproveNextPurchase();
            game.Run("click Coins900", "wait 0.1");
            Assert.Equal(1000, GameManager.instance.coins);
            Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
            game.Run("click Coins1500", "wait 0.1");
            Assert.Equal(1000, GameManager.instance.coins);

            game.Run("click Back");
            UnityPurchasing.ApproveNextPurchase();
            // An approved NoAds sets NO_ADS only, and its button then shows the ads-free label in
            // its off state.
            game.Run("click NoAds", "wait 0.1");
            Assert.Equal(1, GameManager.instance.NO_ADS);
            Assert.Equal(0, GameManager.instance.PREMIUM);
            Assert.Contains("<NoAds:adsFree (off)>", game.Show());

            UnityPurchasing.ApproveNextPurchase();
            // Premium adds 3000 coins, taking 1000 to 4000. It sets PREMIUM in memory and in
            // PlayerPrefs and removes the Premium button from the shown UI.
            game.Run("click Premium", "wait 0.1");
            Assert.Equal(4000, GameManager.instance.coins);
            Assert.Equal(1, GameManager.instance.PREMIUM);
            Assert.Equal(1, PlayerPrefs.GetInt("Premium"));
            Assert.DoesNotContain("<Premium", game.Show());
        }
    }
}
