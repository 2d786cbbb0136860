/*
 * Plays rounds of the three game modes. The Play base class loads scene 0 for each test; each test
 * then opens its mode with Open, sets GameManager's spawn timers, and drives frames through Wait,
 * Await and Tap. Results are read back from Stats, UIManager widgets, PlayerPrefs and the captured
 * console text, where sounds and service calls appear as printed lines. Timers are set before
 * waiting because Await plays until the first object with a tag exists, so the timers decide which
 * kind of object shows up first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A game in scenes 1 (casual), 2 (competitive) and 3 (insane).</summary>
public class GameTests : Play
{
    [Fact]
    public void BubblesSpawnAfterTheIntroFromTheLevelsPrefabsAndNoPowerUpsInInsane()
    {
        Open(3);
        // Zeroing the power-up timer makes a power-up due at once, so the empty check at the end
        // shows that insane spawns none, not that none was due yet.
        Game.TimeUntilNextPowerSpawn = 0;
        // Wait rounds seconds × 60 into frames, so 1.9 s is 114 frames, and no bubble may exist by
        // then.
        Wait(1.9f);
        Assert.Empty(Tagged("Bubble"));

        // A score of 30 is expected to raise the level to 3 within one second of frames, with no
        // other input.
        Stats.score = 30;
        Wait(1);
        Assert.Equal(3, Stats.currentLevel);
        GameObject bubble = Await("Bubble");
        // The value must be 1 to 3, and the position within ±1.82 horizontally and ±4 vertically.
        Assert.InRange(bubble.GetComponent<Bubble>().value, 1, 3);
        Assert.InRange(bubble.transform.position.x, -1.82f, 1.82f);
        Assert.InRange(bubble.transform.position.y, -4, 4);
        // Ten more seconds with the power-up timer still at zero must leave no Heal, Multiplier or
        // Bomb object.
        Wait(10);
        Assert.Empty(Tagged("Heal").Concat(Tagged("Multiplier")).Concat(Tagged("Bomb")));
    }

    [Fact]
    public void TappingABubblePopsItForScoreAndStreakAndEmptyScreenDoesNothing()
    {
        Open(1);
        // A power-up timer of 1000 keeps power-ups away, so Await returns a bubble.
        Game.TimeUntilNextPowerSpawn = 1000;
        GameObject bubble = Await("Bubble");
        int value = bubble.GetComponent<Bubble>().value;

        // A click at pixel (5, 5), off the bubble, must not score.
        Engine.Click(5, 5);
        Assert.Equal(0, Stats.score);
        Tap(bubble);
        Assert.Equal(value, Stats.score);
        Assert.Equal(1, Stats.streak);
        // Assert.False on a GameObject uses Unity's bool conversion, which turns false once the
        // object is destroyed.
        Assert.False(bubble);
        Assert.Contains("Sound: Pop (pitch", Output);
        Assert.NotEmpty(Named("PopEffect"));
    }

    [Fact]
    public void ALeftBubbleCostsHealthAndStreak()
    {
        Open(2);
        Game.TimeUntilNextPowerSpawn = 1000;
        GameObject bubble = Await("Bubble");
        // Streak 6 and an active star are the state that the missed bubble has to clear.
        Stats.streak = 6;
        UI.streakStar.gameObject.SetActive(true);
        int health = Stats.currentHealth;

        // Waiting the bubble's TimeOnScreen plus 0.05 s lets it expire untouched.
        Wait(bubble.GetComponent<Bubble>().TimeOnScreen + 0.05f);
        Assert.False(bubble);
        // Health must fall by exactly the bubble's value.
        Assert.Equal(health - bubble.GetComponent<Bubble>().value, Stats.currentHealth);
        Assert.Equal(0, Stats.streak);
        Assert.False(UI.streakStar.gameObject.activeSelf);
        Assert.Contains("Sound: Miss Bubble", Output);
    }

    [Fact]
    public void HealAddsItsValueUpToMax()
    {
        Open(1);
        // Two seconds pass first, then AwaitPowerUp stops bubbles and forces power-up index 0, the
        // heal.
        Wait(2);
        GameObject heal = AwaitPowerUp(0, "Heal");
        // Two below max means the heal has to be capped at maxHealth, whatever its value.
        Stats.currentHealth = Stats.maxHealth - 2;
        Tap(heal);
        Frame();
        Assert.Equal(Stats.maxHealth, Stats.currentHealth);
        Assert.False(heal);
        Assert.Contains("Sound: Heal", Output);
    }

    [Fact]
    public void MultiplierShowsX2AndDoublesPopsForTenTo29Seconds()
    {
        Open(2);
        Wait(2);
        // Index 1 in PowerUps is the multiplier.
        Tap(AwaitPowerUp(1, "Multiplier"));
        Frame();
        Assert.True(UI.x2text.gameObject.activeSelf);
        // The remaining power time must lie between 9.9 and 29 seconds.
        Assert.InRange(Find<PopBubble>().currentPowerTime, 9.9f, 29);
        Assert.Contains("Sound: x2sfx", Output);

        // AwaitPowerUp left the bubble timer at 1000, so it is zeroed to get a bubble under the
        // multiplier.
        Game.TimeUntilNextSpawn = 0;
        GameObject bubble = Await("Bubble");
        // Streak 4 makes this pop the fifth, which is why UI.SE is expected to be on.
        Stats.streak = 4;
        Tap(bubble);
        // The score starts at 0, so one doubled pop gives exactly twice the value.
        Assert.Equal(2 * bubble.GetComponent<Bubble>().value, Stats.score);
        Assert.True(UI.SE);

        // Once the power time plus 0.1 s has passed, the x2 text must be hidden.
        Wait(Find<PopBubble>().currentPowerTime + 0.1f);
        Assert.False(UI.x2text.gameObject.activeSelf);
    }

    [Fact]
    public void BombPopsEveryBubbleAtNormalScoreEvenUnderTheMultiplier()
    {
        Open(1);
        // A power time of 100 puts the multiplier in force, so the later score shows that bomb
        // pops are not doubled.
        Find<PopBubble>().currentPowerTime = 100;
        Game.TimeUntilNextPowerSpawn = 1000;
        Await("Bubble");
        // Zeroing the bubble timer for one frame spawns a second bubble; AwaitPowerUp then sets it
        // back to 1000, so exactly two bubbles exist.
        Game.TimeUntilNextSpawn = 0;
        Frame();
        GameObject bomb = AwaitPowerUp(2, "Bomb");
        GameObject[] bubbles = Tagged("Bubble");
        Assert.Equal(2, bubbles.Length);

        Tap(bomb);
        // The score must be the plain sum of both bubble values.
        Assert.Equal(bubbles.Sum(b => b.GetComponent<Bubble>().value), Stats.score);
        Assert.All(bubbles.Append(bomb), b => Assert.False(b));
        Assert.Contains("Sound: Bomb", Output);
    }

    [Fact]
    public void ReachingTheNextScoreRaisesTheLevelAndTheHudFollows()
    {
        Open(1);
        // Score 10 reaches level 2 within one frame, and max and current health both become 35.
        Stats.score = 10;
        Frame();
        Assert.Equal(2, Stats.currentLevel);
        Assert.Equal(35, Stats.maxHealth);
        Assert.Equal(35, Stats.currentHealth);
        Assert.Contains("Sound: Level Up", Output);

        // Three seconds of frames give the HUD time to show health 3 of 35.
        Stats.currentHealth = 3;
        Wait(3);
        Assert.Equal("Score: 10", UI.scoreText.text);
        Assert.Equal("HP: 3 / 35", UI.healthBarText.text);
        Assert.Equal("x 2", UI.livesText.text);
        // 3 / 35 ≈ 0.086, which lies inside the expected bar scale of 0.08 to 0.1.
        Assert.InRange(UI.currentHealthbar.rectTransform.localScale.x, 0.08f, 0.1f);
        Assert.InRange(UI.currentHealthbar.color.g, 0.25f, 0.35f);
    }

    [Fact]
    public void PauseMenuStopsTimeAndSwitchesPanels()
    {
        Open(1);
        // Opening the menu must set timeScale to 0.
        UI.OpenMenu();
        Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(UI.Menu.gameObject.activeSelf);
        // While timeScale is 0, Time.time must not advance over 180 frames, and the intro flag
        // must stay set.
        float time = Time.time;
        Wait(3);
        Assert.Equal(time, Time.time);
        Assert.True(Game.intro);

        UI.OpenOptions();
        Assert.True(UI.Options.gameObject.activeSelf);
        UI.OptionsBack();
        Assert.False(UI.Options.gameObject.activeSelf);
        UI.MenuBack();
        Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(UI.Menu.gameObject.activeSelf);
    }

    [Fact]
    public void ReviveTakesALifeForHalfHealthAndAFifthOfTheScore()
    {
        Open(1);
        // ZeroHealth(7) sets score 7 and health 0 and plays a frame, which must bring up the
        // revive panel and pause.
        ZeroHealth(7);
        Assert.True(UI.Revive.gameObject.activeSelf);
        Assert.True(UI.Paused);

        // The expected numbers after reviving are lives 1, health 15 and score 6; 7 − 7/5 = 6 with
        // integer division.
        Game.YesRevive();
        Assert.Equal(1, Stats.lives);
        Assert.Equal(15, Stats.currentHealth);
        Assert.Equal(6, Stats.score);
        Assert.False(UI.Paused);

        // Health at zero again and NoRevive must end the game and hide the panel.
        ZeroHealth();
        Game.NoRevive();
        Assert.True(Game.dead);
        Assert.False(UI.Revive.gameObject.activeSelf);
    }

    [Fact]
    public void GameOverPostsShowsScoresAndSavesTheModesBest()
    {
        Open(2);
        // A stored best of 4, below the 7 scored here, makes this a new high score.
        PlayerPrefs.SetInt("CompetitiveHighScore", 4);
        ZeroHealth(7);
        Assert.True(Game.dead);
        Assert.Contains("Posted new score to leaderboard", Output);
        Assert.Contains("Sound: Game Over", Output);
        Assert.Equal("Score: 7", UI.finalScoreText.text);

        // At 1.3 s the animation and the restart button show while the stored best still reads 4;
        // one second later it must hold 7.
        Wait(1.3f);
        Assert.True(UI.NewHighScoreTextAnim.gameObject.activeInHierarchy);
        Assert.Equal("4", UI.previousHighScoreText.text);
        Assert.Equal(4, PlayerPrefs.GetInt("CompetitiveHighScore"));
        Assert.True(UI.Restart.gameObject.activeInHierarchy);
        Wait(1);
        Assert.Equal(7, PlayerPrefs.GetInt("CompetitiveHighScore"));
    }

    [Fact]
    public void AfterAGameRestartMainMenuAndLeaderboardButtonsWork()
    {
        Open(3);
        ZeroHealth(9);
        Game.OnButtonShowInsaneLeaderboard();
        // The regex needs 9 as a whole word after the insane board's id.
        Assert.Matches("Leaderboard INSANE_LEADERBOARD_ID: .*\\b9\\b", Output);

        // About 1.1 s after the restart button, scene 3 is active again with a live game.
        Find<LevelManager>().InsaneRestartButton();
        Wait(1.1f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Game.dead);

        // The main-menu button returns to scene 0 after the same delay.
        Find<LevelManager>().MainMenuButton();
        Wait(1.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
