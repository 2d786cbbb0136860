/*
 * Pins edge rules: the level cap, health clamping, how a game ends by mode and lives left, score
 * posting and high-score keys, the streak threshold, expired power-ups and input ignored while
 * paused or out of health. Each test writes Stats or PlayerPrefs directly and then lets frames
 * apply the change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void InsaneLevelUpAddsNoHealthAndLevelsStopAt19()
    {
        Open(3);
        // A huge score over one second must stop at level 19, with max health still 25 and no
        // Level Up sound.
        Stats.score = 100000;
        Wait(1);
        Assert.Equal(19, Stats.currentLevel);
        Assert.Equal(25, Stats.maxHealth);
        Assert.DoesNotContain("Level Up", Output);
    }

    [Fact]
    public void HealthStaysWithinZeroAndMax()
    {
        Open(1);
        // Health above max must come back to max after one frame.
        Stats.currentHealth = Stats.maxHealth + 10;
        Frame();
        Assert.Equal(Stats.maxHealth, Stats.currentHealth);

        // Negative health must come back to 0.
        Stats.currentHealth = -5;
        Frame();
        Assert.Equal(0, Stats.currentHealth);
    }

    [Fact]
    public void WithNoLifeLeftCasualEndsLikeInsaneWithoutRevive()
    {
        Open(1);
        // With no lives left, casual must end at zero health without showing revive.
        Stats.lives = 0;
        ZeroHealth();
        Assert.True(Game.dead);
        Assert.False(UI.Revive.gameObject.activeSelf);

        // Open reloads scene 3 within the same test to check insane the same way.
        Open(3);
        ZeroHealth();
        Assert.True(Game.dead);
        Assert.False(UI.Revive.gameObject.activeSelf);
    }

    [Fact]
    public void AZeroScoreIsNotPosted()
    {
        // A zero score prints that error line and must not be posted.
        Open(2);
        ZeroHealth();
        Assert.Contains("Error 221 gmgr", Output);
        Assert.DoesNotContain("Posted new score", Output);
    }

    [Fact]
    public void MatchingTheBestIsNoNewHighScoreAndEachModeKeepsItsOwnKey()
    {
        Open(1);
        // A score equal to the stored best of 8 must not count as new.
        PlayerPrefs.SetInt("CasualHighScore", 8);
        PlayerPrefs.SetInt("CompetitiveHighScore", 3);
        Stats.lives = 0;
        ZeroHealth(8);
        Wait(3);
        Assert.False(UI.NewHighScoreTextAnim.gameObject.activeSelf);
        Assert.DoesNotContain("NewHighScore", Output);
        Assert.Equal("8", UI.previousHighScoreText.text);
        // The competitive key must stay 3 after a casual game.
        Assert.Equal(3, PlayerPrefs.GetInt("CompetitiveHighScore"));
    }

    [Fact]
    public void TheStreakStarComesOnExactlyTheFifthPopAndAMissClearsIt()
    {
        Open(1);
        Game.TimeUntilNextPowerSpawn = 1000;
        // Starting at streak 3, the loop pops 4, 5 and 6; star and SE must be on from the fifth
        // pop.
        Stats.streak = 3;
        for (int pop = 4; pop <= 6; pop++)
        {
            Tap(Await("Bubble"));
            Assert.Equal(pop >= 5, UI.streakStar.gameObject.activeSelf);
            Assert.Equal(pop >= 5, (bool)UI.SE);
        }
        Frame();
        // Two pops past the threshold must leave only one StarEffects object.
        Assert.Equal("6", UI.streakText.text);
        Assert.Single(Named("StarEffects"));

        GameObject missed = Await("Bubble");
        Wait(missed.GetComponent<Bubble>().TimeOnScreen + 0.05f);
        Assert.False(UI.streakStar.gameObject.activeSelf);
        Assert.False(UI.SE);
    }

    [Fact]
    public void AHealLeftAloneCostsNothing()
    {
        Open(2);
        Wait(2);
        GameObject heal = AwaitPowerUp(0, "Heal");
        // Streak and health must both survive a heal expiring untouched.
        Stats.streak = 3;
        int health = Stats.currentHealth;
        Wait(heal.GetComponent<Bubble>().TimeOnScreen + 0.05f);
        Assert.False(heal);
        Assert.Equal(health, Stats.currentHealth);
        Assert.Equal(3, Stats.streak);
    }

    [Fact]
    public void TapsDoNothingWhilePausedOrAtZeroHealth()
    {
        Open(2);
        Game.TimeUntilNextPowerSpawn = 1000;
        GameObject bubble = Await("Bubble");
        // A tap while the menu is open must leave the bubble.
        UI.OpenMenu();
        Tap(bubble);
        Assert.True(bubble);
        UI.MenuBack();

        // At zero health a tap must neither pop nor score.
        Stats.currentHealth = 0;
        Tap(bubble);
        Assert.True(bubble);
        Assert.Equal(0, Stats.score);
    }
}
