/*
 * Checks the splash sequence of logo, intro and menu, the main menu's panels and music, and the
 * tutorial's timeout or skip. Each check goes through Play's scene, sound and shown-object
 * queries.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashPlaysLogoThenIntroThenOpensMenu()
    {
        Play.Open("Splash");
        Assert.True(Play.Sound("logoSound").isPlaying);
        Play.Run("wait 5");
        Assert.True(Play.Shown("intro"));
        Assert.True(Play.Sound("textSound").isPlaying);
        Assert.False(Play.Sound("logoSound").isPlaying);
        // With the 5 seconds before, the menu opens between 20.8 and 21.1 seconds after the splash
        // starts.
        Play.Run("wait 15.8");
        Assert.Equal("Splash", Play.Scene);
        Play.Run("wait 0.3");
        Assert.Equal("MainMenu", Play.Scene);

        // A second fresh Open shows that SkipInfo goes straight to the menu without waiting.
        Play.Open("Splash");
        Play.Run("click SkipInfo");
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void MenuPanelsOpenWithExtraTrackAndInfoPagesWrap()
    {
        Play.Open("MainMenu");
        Assert.False(Play.Shown("info"));
        Assert.False(Play.Shown("store"));
        Assert.True(Play.Sound("background").isPlaying);

        Play.Run("click StoreBtn");
        Assert.True(Play.Shown("store"));
        Assert.True(Play.Sound("extra").isPlaying);
        Assert.False(Play.Sound("background").isPlaying);
        Play.Run("click BackToMenu");
        Assert.False(Play.Shown("store"));
        Assert.False(Play.Sound("extra").isPlaying);
        Assert.True(Play.Sound("background").isPlaying);

        // Stepping back from the first info page wraps round to infoImage5, and stepping forward
        // from there wraps to infoImage0.
        Play.Run("click InfoBtn", "click InfoBackward");
        Assert.True(Play.Shown("infoImage5"));
        Assert.False(Play.Shown("infoImage0"));
        Play.Run("click InfoFoward");
        Assert.True(Play.Shown("infoImage0"));
        Play.Run("click BackToMenu", "click Leaderboard");
        Assert.False(Play.Shown("info"));
        Assert.True(Play.Printed("leaderboard: shown"));

        Play.Run("click StartBtn");
        Assert.Equal("Tutorial", Play.Scene);
    }

    [Fact]
    public void TutorialLeadsToGameAfterTenSecondsOrWhenSkipped()
    {
        Play.Open("Tutorial");
        // The tutorial hands over to the game between 9.9 and 10.1 seconds.
        Play.Run("wait 9.9");
        Assert.Equal("Tutorial", Play.Scene);
        Play.Run("wait 0.2");
        Assert.Equal("Game", Play.Scene);

        Play.Open("Tutorial");
        Play.Run("click SkipTutorial");
        Assert.Equal("Game", Play.Scene);
    }
}
