/*
 * Checks AchievementsControl's medals through the scene. Won flags are saved under
 * "AchievementCompleteBool" as a bool array indexed by AchievementName and read when the scene
 * loads. Each kind of condition is met through DataManager during a run. Pausing stops the checks
 * until the game resumes, and game over makes one last check within the call. Unlocked reads the
 * icon's enabled flag at (int)medal, so it relies on the enum's order.
 */
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

public class MedalTests : SceneTest
{
    bool Unlocked(AchievementName medal) => scene.achievements.achievementsIcon[(int)medal].enabled;

    [Fact]
    public void MedalsSavedAsWonShowUnlockedAndRaiseTheMultiplier()
    {
        // Index 20 is Rich3 in the enum's order.
        Assert.Equal("40000 coins collected", scene.achievements.achievementsDescription[20].text);
        Assert.False(Unlocked(AchievementName.ExpertRunner));

        // 21 flags, one for each medal before None: index 2 is ExpertRunner and index 20 is Rich3.
        // LoadScene follows so the saved flags are read.
        var won = new bool[21];
        won[2] = won[20] = true;
        PlayerPrefsX.SetBoolArray("AchievementCompleteBool", won);
        LoadScene();

        Assert.True(Unlocked(AchievementName.ExpertRunner) && Unlocked(AchievementName.Rich3));
        Assert.False(Unlocked(AchievementName.NoviceRunner));
        Assert.Equal(new Color(1, 1, 1, 1), scene.achievements.achievementsTitle[2].color);
        // Two won medals give 1.2 here, and in the next test one medal gives 1.1.
        Assert.Equal(1.2f, scene.achievements.GetScoreMultiplier(), 3);
    }

    [Fact]
    public void AMedalMetInARunIsUnlockedSavedAndShown()
    {
        scene.gameManager.StartGame();
        // 250 passes the 200 m of the first medal, and a single 0.1-second frame is enough for a
        // check.
        scene.dataManager.AddToScore(250);
        Run(0.1f);

        Assert.True(PlayerPrefsX.GetBoolArray("AchievementCompleteBool")[0]);
        // 250 × 1.1 = 275.
        Assert.Equal(275f, scene.dataManager.GetScore(true), 3);
        Assert.True(scene.guiManager.inGameMissionCompletePanel.activeSelf);
        Assert.Equal("Run for 200m", scene.guiManager.inGameMissionCompleteText.text);
        Assert.Equal("MedalIcon0", scene.guiManager.inGameMissionCompleteIcon.sprite.name);
        // A new StartGame clears the run's score, so the result is 0 even with the multiplier.
        scene.gameManager.StartGame();
        Assert.Equal(0f, scene.dataManager.GetScore(true));
    }

    /// <summary>
    /// Each kind is paired with a medal that its amounts reach: 2500 m, 1000 coins, 15 cores, the
    /// four kinds of power-up, five plays, every upgrade plus both armours for sale, and 10000
    /// all-time coins.
    /// </summary>
    [Theory]
    [InlineData("run", AchievementName.RunnerComplete)]
    [InlineData("coins", AchievementName.CoinCollectorComplete)]
    [InlineData("cores", AchievementName.DiamondCollectorComplete)]
    [InlineData("powerups", AchievementName.GetAllPowerUps)]
    [InlineData("games", AchievementName.NovicePlayCount)]
    [InlineData("upgrades", AchievementName.UnlockAll)]
    [InlineData("allTimeCoins", AchievementName.Rich1)]
    public void EachKindOfConditionCompletesItsMedal(string kind, AchievementName medal)
    {
        var data = scene.dataManager;
        scene.gameManager.StartGame();
        switch (kind)
        {
            case "run": data.AddToScore(2500); break;
            case "coins": data.ObtainedCoins(1000, true); break;
            case "cores": data.ObtainedCoins(15, false); break;
            case "powerups":
                // Four pickups of one kind count once, so the medal stays locked until all four
                // kinds are taken.
                for (int i = 0; i < 4; i++)
                {
                    data.ObtainedPowerUp(PowerUpTypes.CoinMagnet);
                }
                Run(1);
                Assert.False(Unlocked(medal));
                foreach (PowerUpTypes powerUp in System.Enum.GetValues(typeof(PowerUpTypes)))
                {
                    data.ObtainedPowerUp(powerUp);
                }
                break;
            case "games":
                // Together with the StartGame above, this makes five plays.
                for (int i = 1; i < 5; i++)
                {
                    scene.gameManager.StartGame();
                }
                break;
            case "upgrades":
                // Six upgrades take each power-up from level 1 to 7.
                for (int level = 1; level < 7; level++)
                {
                    foreach (PowerUpTypes powerUp in System.Enum.GetValues(typeof(PowerUpTypes)))
                    {
                        data.UpgradePowerUp(powerUp);
                    }
                }
                // 45000 pays for both armours, 15000 and 30000; owning only the first still leaves
                // the medal locked.
                data.AdjustTotalCoins(45000, true);
                scene.gameManager.PurchaseCharacter(1);
                Run(1);
                Assert.False(Unlocked(medal));
                scene.gameManager.PurchaseCharacter(2);
                break;
            case "allTimeCoins":
                // The second StartGame clears the run's coins, but the all-time total reaches
                // 10000. The medal therefore rests on the all-time total, not on one run.
                data.ObtainedCoins(6000, true);
                scene.gameManager.StartGame();
                data.ObtainedCoins(4000, true);
                break;
        }
        Run(1);

        Assert.True(Unlocked(medal));
    }

    [Fact]
    public void PausingStopsTheChecksAndResumingRestartsThem()
    {
        scene.gameManager.StartGame();
        scene.gameManager.PauseGame(true);
        scene.dataManager.AddToScore(250);
        Run(1);
        Assert.False(Unlocked(AchievementName.NoviceRunner));

        scene.gameManager.PauseGame(false);
        Run(0.1f);
        Assert.True(Unlocked(AchievementName.NoviceRunner));
    }

    [Fact]
    public void GameOverMakesALastCheckThenStops()
    {
        scene.gameManager.StartGame();
        // The medal unlocks within GameOver itself, with no frame run. Later frames unlock nothing
        // more and leave the mission panel hidden.
        scene.dataManager.AddToScore(700);
        scene.gameManager.GameOver();
        Assert.True(Unlocked(AchievementName.NoviceRunner));

        Run(1);
        Assert.False(Unlocked(AchievementName.CompetentRunner));
        Assert.False(scene.guiManager.inGameMissionCompletePanel.activeSelf);
    }
}
