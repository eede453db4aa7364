/*
 * Runs the menu scene and checks loading, music, the link buttons, the rating panel, click sounds
 * and AudioManager. The link tests go through Press, which sets the COMPANY_NAME environment
 * variable for one run and clears it in finally, so a failing run does not carry it into later
 * tests. The last test calls AudioManager directly inside Play.Capture to read exactly what those
 * calls print.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static string Press(string button, string company)
    {
        Environment.SetEnvironmentVariable("COMPANY_NAME", company);
        try
        {
            return Play.Run("menu", "click " + button);
        }
        finally
        {
            Environment.SetEnvironmentVariable("COMPANY_NAME", null);
        }
    }

    [Fact]
    public void MenuHidesLoadingWhenLoadedPlaysMusicAndKeepsOneLocation()
    {
        string output = Play.Run("menu");
        Assert.Null(Host.Find("LoadingPanel"));
        Assert.Contains("Sound: MenuMusic", output);
        Play.Run("game", "menu");
        // Returning from the game must leave exactly one active object tagged Location.
        Assert.Single(Engine.objects, o => o.tag == "Location" && o.activeInHierarchy);
    }

    [Fact]
    public void MoreGamesOpensThePublishersPageChosenByCompanyName()
    {
        // The company name selects the developer page, and an unknown name opens no link at all.
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=TalneLor", Press("MoreGames", "Valno Nix"));
        Assert.Contains("developer?id=Pixel+Island", Press("MoreGames", "GalnoNor"));
        Assert.DoesNotContain("Open URL", Press("MoreGames", "Nobody"));
    }

    [Fact]
    public void GamePageOpensThisGamesStorePage()
    {
        // The same company name written with and without a space opens different store pages.
        Assert.Contains("details?id=com.amazing.animal.simulator.tiger.game", Press("GamePage", "ValnoNix"));
        Assert.Contains("details?id=com.animal.simulator.tiger.game", Press("GamePage", "Valno Nix"));
    }

    [Fact]
    public void YouTubeOpensTheChannel()
    {
        Assert.Contains("Open URL: https://www.youtube.com/user/DalveRio", Play.Run("menu", "click YouTube"));
    }

    [Fact]
    public void RateLightsNStarsDimsTheRestOpensTheStoreAndHidingTurnsThemOff()
    {
        string output = Play.Run("menu", "click RateOpen", "click Rate3");
        // Stars print as * when lit and - when dim; a lower press after a higher one dims the
        // stars above it, and closing the panel clears them all.
        Assert.EndsWith("Rate panel: ***--", Host.Screen());
        Assert.Contains("details?id=com.animal.simulator.tiger.game", output);
        Play.Run("click Rate5", "click Rate2");
        Assert.EndsWith("Rate panel: **---", Host.Screen());
        Play.Run("click RateClose", "click RateOpen");
        Assert.EndsWith("Rate panel: -----", Host.Screen());
    }

    [Fact]
    public void EveryPressOfAButtonWithClickSoundPlaysClick()
    {
        string output = Play.Run("menu", "click RateOpen", "click RateClose");
        // Two presses must give exactly two Click lines.
        Assert.Equal(2, output.Split('\n').Count(l => l.Trim() == "Sound: Click"));
    }

    [Fact]
    public void AudioRestartsMusicOnlyWhenNewOrStoppedAndPlaysOneShotsOnThreeSources()
    {
        Play.Run("menu");
        string output = Play.Capture(() =>
        {
            // Menu music is already playing, so this call prints nothing; after StopMusic it
            // restarts, which gives the single MenuMusic line.
            AudioManager.PlayMusic("MenuMusic");
            AudioManager.StopMusic();
            AudioManager.PlayMusic("MenuMusic");
            AudioManager.PlayMusic("GameMusic");
            // Four Buy calls print only three lines, matching the three one-shot sources named in
            // the test.
            for (int i = 0; i < 4; i++)
            {
                AudioManager.PlaySound("Buy");
            }
            AudioManager.PlaySound("Rice", Vector3.up);
            // Bell has no loaded clip, so an error line naming it is printed instead of a sound.
            AudioManager.PlaySound("Bell");
        });
        Assert.Equal(new[] { "Sound: MenuMusic", "Sound: GameMusic", "Sound: Buy", "Sound: Buy", "Sound: Buy",
            "Sound: Rice at (0.00, 1.00, 0.00)", "Error: Не загружен аудио клип \"Bell\"" }, output.Trim().Split(Environment.NewLine));
    }
}
