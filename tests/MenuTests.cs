/*
 * Exercises the main menu. The Play constructor has already loaded it as scene 0 and played one
 * frame. Button handlers on LevelManager, MainMenuManager, AudioManager and the skybox components
 * are called directly. Their effects are read from active panels, animator parameters, render
 * settings, the active scene index and the captured console text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, scene 0.</summary>
public class MenuTests : Play
{
    [Fact]
    public void StartFadesInSpawnsStarsPlaysSongOneAndSignsIn()
    {
        var level = Find<LevelManager>();
        // Right after the first frame the fade-in parameter is set; after a further 1.05 s it must
        // be cleared.
        Assert.True(level.anim.parameters["fadeIn"]);
        Assert.NotEmpty(Named("EnvironmentalStars"));
        // The Song 1 line is expected once sounds[9]'s source is stopped and one frame passes.
        Find<AudioManager>().sounds[9].source.Stop();
        Wait(0.02f);
        Assert.Contains("Sound: Song 1", Output);
        Assert.Contains("Logged in to Google Play Games Services", Output);

        Wait(1.05f);
        Assert.False(level.anim.parameters["fadeIn"]);
    }

    [Fact]
    public void MenuPanelsSwitchWithTheirSounds()
    {
        var menu = Find<MainMenuManager>();
        menu.OpenMenu();
        Assert.True(menu.Menu.gameObject.activeSelf);
        // Opening options must hide the menu, and OptionsBack must swap them back.
        menu.OpenOptions();
        Assert.False(menu.Menu.gameObject.activeSelf);
        Assert.True(menu.Options.gameObject.activeSelf);
        menu.OptionsBack();
        Assert.True(menu.Menu.gameObject.activeSelf);
        Assert.False(menu.Options.gameObject.activeSelf);
        menu.MenuBack();
        Assert.False(menu.Menu.gameObject.activeSelf);
        Assert.Contains("Sound: UI Button", Output);
        Assert.Contains("Sound: UI Back", Output);
    }

    [Fact]
    public void WeeklyRewardsOpensThenClosesWithBackSound()
    {
        var level = Find<LevelManager>();
        // The first call opens the panel with no back sound; a second call closes it and plays UI
        // Back.
        level.OpenWeeklyRewards();
        Assert.True(level.WeeklyRewards.gameObject.activeSelf);
        Assert.DoesNotContain("UI Back", Output);

        level.OpenWeeklyRewards();
        Assert.False(level.WeeklyRewards.gameObject.activeSelf);
        Assert.Contains("Sound: UI Back", Output);
    }

    [Fact]
    public void SignUpOpensTheAddress()
    {
        Find<LevelManager>().OpenSignUp();
        Assert.Contains("Open URL: https://signup.example/form", Output);
    }

    [Fact]
    public void SetVolumeSetsTheMixer()
    {
        // SetVolume is expected to pass -20 unchanged to the mixer's Volume.
        Find<AudioManager>().SetVolume(-20);
        Assert.Contains("Mixer: Volume = -20", Output);
    }

    [Fact]
    public void SkyboxPicksAndTurnsWithTimeUntilToggledOff()
    {
        var changer = Find<SkyboxChanger>();
        // Rotation 45 is set on the chosen skybox first, so the check shows that ChangeSkybox
        // resets it to 0.
        changer.Skyboxes[2].SetFloat("_Rotation", 45);
        changer.GetComponent<Dropdown>().value = 2;
        changer.ChangeSkybox();
        Assert.Same(changer.Skyboxes[2], RenderSettings.skybox);
        Assert.Equal(0, RenderSettings.skybox.GetFloat("_Rotation"));

        var rotator = Find<SkyboxRotator>();
        // Once toggled on, the rotation must equal Time.time exactly after two seconds.
        rotator.ToggleSkyboxRotation();
        Wait(2);
        Assert.Equal(Time.time, RenderSettings.skybox.GetFloat("_Rotation"));

        // Toggling again freezes the rotation, and one more second must not change it.
        rotator.ToggleSkyboxRotation();
        float stopped = RenderSettings.skybox.GetFloat("_Rotation");
        Wait(1);
        Assert.Equal(stopped, RenderSettings.skybox.GetFloat("_Rotation"));
    }

    [Fact]
    public void ModeButtonFadesOutThenOpensTheModeWithTheOneAudioManager()
    {
        var audio = Find<AudioManager>();
        // At 0.9 s the fade-out runs and scene 0 is still active; by 1.1 s scene 2 is loaded.
        Find<LevelManager>().CompetitiveGameButton();
        Assert.Contains("Sound: Select Mode", Output);
        Wait(0.9f);
        Assert.True(Find<LevelManager>().anim.parameters["fadeOut"]);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Wait(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // Exactly one tagged AudioManager exists after the load, and it is the same instance found
        // before it.
        Assert.Same(audio, Tagged("AudioManager").Single().GetComponent<AudioManager>());
        Assert.Contains("Sound: Song 2", Output);
    }

    [Fact]
    public void LeaderboardFromMenuShowsTheCompetitiveBoard()
    {
        // From the menu, the leaderboard call must open the competitive board.
        Find<LevelManager>().ShowLeaderboardFromGameManager();
        Assert.Contains("Leaderboard COMPETITIVE_LEADERBOARD_ID:", Output);
    }
}
