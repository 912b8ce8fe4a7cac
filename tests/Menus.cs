/*
 * Taps buttons by name through Host and reads PlayerPrefs and object names to check the main
 * menu's high score, settings, map choice and tutorial pages, the loading bar and the pause
 * screen. Play.Open clears all prefs, while Engine.Open reloads a scene and keeps them, and that
 * is how saved choices are checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class Menus {
    [Fact]
    public void MenuShowsHighScoreTogglesSettingsAndKeepsAutoPause() {
        Open(0);
        // Saved after the menu opened, so the label must pick the value up on the next frame.
        PlayerPrefs.SetFloat("highscore", 300);
        Engine.Frame();
        Assert.Equal("HIGHSCORE: 300", Text("HighScore"));
        Assert.Null(Named("AutoPause"));
        Tap("Settings");
        Tap("AutoPause");
        Assert.Equal(1, PlayerPrefs.GetInt("autopause"));
        Tap("Settings");
        Assert.Null(Named("AutoPause"));
        // Engine.Open keeps prefs, so the toggle reads the saved 1 back.
        Engine.Open(0);
        Tap("Settings");
        Assert.True(Named("AutoPause").GetComponent<Toggle>().isOn);
        Tap("Play");
        Assert.NotNull(One<sceneLoader>());
    }

    [Fact]
    public void MapChoiceIsSavedRestoredAndHeavyAsteroidsStayPut() {
        Open(0);
        Tap("Heavy");
        Assert.Equal(1, PlayerPrefs.GetInt("mapType"));
        Engine.Open(0);
        Engine.Frame();
        Assert.NotNull(Named("HeavyText"));
        Assert.Null(Named("LightText"));
        // The overlay lies on the map not chosen: Light gets it once Heavy is picked.
        Assert.NotNull(Named("LightOverlay"));
        Assert.Null(Named("HeavyOverlay"));
        Engine.Open(2);
        Engine.Frame();
        var rocks = Engine.Active().Where(g => g.GetComponent<asteroidShaper>() != null).ToList();
        Assert.All(rocks, r => Assert.Null(r.GetComponent<Rigidbody2D>()));
    }

    [Fact]
    public void LoadingBarFillsUpToFullThenTheGameOpens() {
        Open(1);
        var bar = Named("Bar").GetComponent<Image>();
        var fills = new List<float>();
        // The 20-frame bound ends the loop if the loader never goes away; the fills must never
        // fall and must end at 1.
        while (One<sceneLoader>() != null && fills.Count < 20) {
            fills.Add(bar.fillAmount);
            Engine.Frame();
        }
        fills.Add(bar.fillAmount);
        Assert.Equal(fills.OrderBy(f => f), fills);
        Assert.Equal(1, fills.Last(), 3);
        Assert.NotNull(Named("player"));
    }

    [Fact]
    public void TutorialPagesStayInBoundsAndCountBossesMet() {
        Open(2);
        Assert.NotNull(Named("Page"));
        Open(0, ("tutorialSize", 1));
        Tap("Tutorials");
        var page = Named("Page").GetComponent<Image>();
        Assert.Null(Named("Left"));
        Assert.Null(Named("GotIt"));
        // Called directly because the Left button is hidden on page one; the page must stay page1.
        One<tutorialsSkipper>().Previous();
        Assert.Equal("page1", page.sprite.name);
        for (int i = 0; i < 3; i++) Tap("Right");
        Assert.Equal("page4", page.sprite.name);
        Assert.Null(Named("Right"));
        One<tutorialsSkipper>().Next();
        Assert.Equal("page4", page.sprite.name);
        Tap("Left");
        Assert.Equal("page3", page.sprite.name);
        Tap("Right");
        // GotIt shows only on the last page; it closes the pages, and a new game then opens
        // without them.
        Tap("GotIt");
        Assert.Null(Named("Page"));
        Engine.Open(2);
        Engine.Frame();
        Assert.Null(Named("Page"));
    }

    [Fact]
    public void PauseScreenStopsTimeAsksBeforeMenuAndAutoPauseFollowsTheFinger() {
        Open(2, ("tutorialSeen", 1));
        Tap("Pause");
        Assert.Equal(0, Time.timeScale);
        Tap("Menu");
        Tap("No");
        Assert.Null(Named("Question"));
        Tap("Menu");
        Tap("Unpause");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Named("PauseCanvas"));
        Tap("Pause");
        // Unpausing also removed the question, so a new pause starts without it.
        Assert.Null(Named("Question"));
        Tap("Tutorials");
        Assert.NotNull(Named("Page"));
        Tap("Menu");
        Tap("Yes");
        Assert.NotNull(One<mainMenuManager>());

        Open(2, ("autopause", 1));
        Assert.NotNull(Named("PauseCanvas"));
        Assert.Null(Named("Pause"));
        // With autopause the game runs only while a finger is down: a touch resumes it and lifting
        // the finger pauses it again.
        Host.Touch(300, 500);
        Assert.Equal(1, Time.timeScale);
        Host.Touch();
        Assert.Equal(0, Time.timeScale);
    }
}
