/*
 * Drives whole rounds of the game through Play. Each test opens a fresh run with a given stock,
 * places creatures with Spawn, moves them with Press and Drag, and lets time pass with wait
 * commands. It then checks shown objects, sounds, texts, saved stock and GameData fields. Waits
 * are paired on either side of a moment, such as 5.9 and 6.1 seconds, so each test pins when a
 * timer fires to within 0.2 seconds. Random is seeded with 1 on every Open, so spawn kinds and
 * headings repeat from run to run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void CountdownStartsPlayAndItemButtonsFollowStock()
    {
        // Typed in order, so the sonar press reaches the scene right after it loads.
        Play.Open("Splash", 0, 0, 2, 0);
        // Writes the stock to the saves before play, so Saved(2) below reads 2 only if the sonar
        // press during the countdown did not use one.
        PlayGamesScript.Instance.SaveData();
        Play.Run("click SkipInfo", "click StartBtn", "click SkipTutorial", "click sonarBTN");
        Assert.True(Play.Shown("bora3"));
        Assert.False(Play.Shown("sonarScreen"));
        Assert.Equal(2, Play.Saved(2));
        Assert.True(Play.Enabled("sonarBTN"));
        Assert.False(Play.Enabled("hourglassBTN"));
        Assert.Equal("0", Play.Text("clockText"));
        Assert.Equal("2", Play.Text("sonarText"));
        // At 3.5 seconds the countdown shows bora0 and the begin sound while play stays paused; by
        // 5.1 seconds, the span Play.Game waits, it has ended and the game music runs.
        Play.Run("wait 3.5");
        Assert.True(Play.Shown("bora0"));
        Assert.True(Play.Sound("beginSound").isPlaying);
        Assert.True(Play.Data.gamePaused);
        Play.Run("wait 1.6");
        Assert.False(Play.Data.gamePaused);
        Assert.False(Play.Shown("bora321Screen"));
        Assert.True(Play.Sound("gameSound").isPlaying);
    }

    [Fact]
    public void SpawnsEveryFourSecondsOnceUnpausedAndSpeedsUp()
    {
        Play.Open("Game");
        // Nothing spawns in the first 5.9 seconds and one creature comes by 6.1; the next comes
        // between 10.0 and 10.2 seconds, four seconds on.
        Play.Run("wait 5.9");
        Assert.Equal(0, Play.Data.sharkAmount);
        Play.Run("wait 0.2");
        Assert.Equal(1, Play.Data.sharkAmount);
        Play.Run("wait 3.8");
        Assert.Equal(1, Play.Data.sharkAmount);
        Play.Run("wait 0.2");
        Assert.Equal(2, Play.Data.sharkAmount);

        // While paused, ten seconds add no creature; the interval then reads 4 × 0.87 = 3.48,
        // compared to three decimals.
        Play.Run("click PauseBtn", "wait 10");
        Assert.Equal(2, Play.Data.sharkAmount);
        var spawner = Play.Spawner;
        Assert.Equal(4f * .87f, Play.Field<float>(spawner, "timeToSpawn"), 3);
        // The test expects the interval to read exactly 0.5 after 400 more seconds.
        Play.Run("wait 400");
        Assert.Equal(.5f, Play.Field<float>(spawner, "timeToSpawn"));
    }

    [Fact]
    public void SpawnedKindDependsOnScore()
    {
        Play.Game();
        var spawner = Play.Spawner;
        // At score 0, forty direct spawns give neither octopus nor spike; at score 10, forty more
        // give at least one of each, the same draws on every run because of the fixed seed.
        for (int i = 0; i < 40; i++) spawner.SpawnShark();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Octopus").Concat(GameObject.FindGameObjectsWithTag("Spike")));

        Play.Data.score = 10;
        for (int i = 0; i < 40; i++) spawner.SpawnShark();
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Octopus"));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Spike"));
    }

    [Fact]
    public void SharksBounceOffLimitsChangeHeadingAndRotateTimeGrows()
    {
        Play.Game();
        // The rotate time starts near 3.42, checked to two decimals.
        Assert.Equal(3.42f, Play.Data.sharkTimeToRotate, 2);
        // Kind 0 at y = 8 must have moved down within a second; kind 1 at y = -3 heads in
        // direction 1 after that second but has turned by 3.1 seconds.
        var high = Play.Spawn(0, 0, 8);
        var low = Play.Spawn(1, 0, -3);
        Play.Run("wait 1");
        Assert.True(high.transform.position.y < 8);
        Assert.Equal(1, Play.Field<int>(low.GetComponent<SharkMovement>(), "direction"));
        Play.Run("wait 2.1");
        Assert.NotEqual(1, Play.Field<int>(low.GetComponent<SharkMovement>(), "direction"));

        // An exact 20 after 100 more seconds means the growth stops at that value.
        Play.Run("wait 100");
        Assert.Equal(20f, Play.Data.sharkTimeToRotate);
    }

    [Fact]
    public void SharkDroppedInItsOwnPenScoresAndStaysThere()
    {
        Play.Game();
        var shark = Play.Spawn(1, 0, 0);
        // Kind 1 dropped at x = -11 lands in its own pen: one point and the fence sound follow
        // within 0.1 seconds, and three seconds later it is still between -16 and -6.7 with play
        // going on.
        Play.Drag(shark, -11, 0);
        Play.Run("wait 0.1");
        Assert.Equal(1, Play.Data.score);
        Assert.True(Play.Sound("sharkFence").isPlaying);
        Play.Run("wait 3");
        Assert.InRange(shark.transform.position.x, -16, -6.7f);
        Assert.False(Play.Data.gamePaused);
    }

    [Fact]
    public void SharkInWrongPenEndsRound()
    {
        Play.Game();
        // Kind 0 dropped at the same spot is in the wrong pen, so the round ends at once with no
        // point, and the continue screen is up 2.5 seconds later.
        Play.Drag(Play.Spawn(0, 0, 0), -11, 0);
        Play.Run("wait 0.1");
        Assert.True(Play.Sound("gameOverSound").isPlaying);
        Assert.True(Play.Printed("device: vibrates"));
        Assert.True(Play.Data.gamePaused);
        Assert.Equal(0, Play.Data.score);
        Play.Run("wait 2.5");
        Assert.True(Play.Shown("continueScreen"));
    }

    [Fact]
    public void SharkLeftAloneSpinsThenEndsRoundUnlessHeld()
    {
        Play.Game();
        var shark = Play.Spawn(0, 0, 0);
        var movement = shark.GetComponent<SharkMovement>();
        // After 3.5 seconds unheld the spin highlight shows and pressing hides it; once released,
        // the shark ends the round 5 seconds later, the sound follows a second after, and the
        // continue screen comes two seconds after that.
        Play.Run("wait 3.5");
        Assert.True(movement.giroHighlight.activeSelf);
        Play.Press(shark);
        Assert.False(movement.giroHighlight.activeSelf);
        Play.Run("up", "wait 5");
        Assert.True(movement.gameOverHighlight.activeSelf);
        Assert.True(Play.Printed("device: vibrates"));
        Play.Run("wait 1");
        Assert.True(Play.Sound("gameOverSound").isPlaying);
        Play.Run("wait 2");
        Assert.True(Play.Shown("continueScreen"));
    }

    [Fact]
    public void PauseResumeAndSound()
    {
        Play.Game();
        Play.Run("click PauseBtn");
        Assert.True(Play.Shown("pauseScreen"));
        Assert.True(Play.Data.gamePaused);
        Assert.False(Play.Sound("gameSound").isPlaying);
        Play.Run("click ResumeBtn");
        Assert.False(Play.Shown("pauseScreen"));
        Assert.False(Play.Data.gamePaused);
        Assert.True(Play.Sound("gameSound").isPlaying);

        // Each SoundBtn click flips the listener volume between 0 and 1 and swaps which of soundOn
        // and soundOff is shown.
        Play.Run("click SoundBtn");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Play.Shown("soundOff"));
        Assert.False(Play.Shown("soundOn"));
        Play.Run("click SoundBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Play.Shown("soundOn"));
    }

    [Fact]
    public void SonarSendsFreeCreaturesAwayAndIsSaved()
    {
        // Stock of two sonars; one shark goes into its pen first so the sonar's effect on penned
        // and free creatures can be told apart.
        Play.Game(0, 0, 2, 0);
        var fenced = Play.Spawn(1, 0, 0);
        Play.Drag(fenced, -11, 0);
        // Kinds 0, 2 and 4 stay free; after the sonar the saved stock drops to 1, and within 5
        // seconds all three are gone while the penned shark remains.
        var creatures = new[] { Play.Spawn(0, 0, -2), Play.Spawn(2, 0, 2), Play.Spawn(4, 1, 1) };
        Play.Run("click sonarBTN");
        Assert.True(Play.Shown("sonarScreen"));
        Assert.False(Play.Enabled("sonarBTN"));
        Assert.Equal(1, Play.Saved(2));
        Play.Run("wait 5");
        Assert.All(creatures, creature => Assert.True(Play.Gone(creature)));
        Assert.False(Play.Gone(fenced));
    }

    [Fact]
    public void HourglassGivesFifteenSecondsOfHalfSpeedThenWorksAgainWhileStockRemains()
    {
        Play.Game(0, 2, 0, 0);
        // Stock of two hourglasses: one use sets the time scale to 0.5, stores 1 left and disables
        // the button.
        Play.Run("click hourglassBTN", "wait 0.1");
        Assert.True(Play.Shown("clockScreen"));
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(1, CloudVariables.Variables[1]);
        Assert.False(Play.Enabled("hourglassBTN"));
        // Half speed lasts past 14.5 seconds and is over by 15.5; within 3 more seconds the button
        // works again because one hourglass is left, and clockText's component prints that it was
        // enabled.
        Play.Run("wait 14.5");
        Assert.Equal(0.5f, Time.timeScale);
        Play.Run("wait 1");
        Assert.Equal(1f, Time.timeScale);
        Play.Run("wait 3");
        Assert.True(Play.Enabled("hourglassBTN"));
        Assert.True(Play.Printed("clockText: enabled"));
    }

    [Fact]
    public void ContinueCountsDownTwicePerRunAndHidesAdsOnTheSecond()
    {
        // One heart in stock; gameOver is called directly, not through a creature.
        Play.Game(0, 0, 0, 1);
        var shark = Play.Spawn(0, 0, 0);
        Play.Data.gameOver();
        Assert.True(Play.Shown("adsBtn"));
        Assert.True(Play.Shown("itemBtn"));
        // One second into the continue screen its countdown reads 4; taking the ad clears the
        // creatures and starts the 3-2-1 countdown.
        Play.Run("wait 1");
        Assert.Equal("4", Play.Text("continueSeconds"));
        Play.Run("click adsBtn", "wait 0.1");
        Assert.False(Play.Shown("continueScreen"));
        Assert.True(Play.Gone(shark));
        Assert.True(Play.Shown("bora321Screen"));

        // The second game over of the run offers no ad, and with no choice made the game-over
        // screen comes between 5.9 and 6.1 seconds later.
        Play.Run("wait 5");
        Play.Data.gameOver();
        Assert.False(Play.Shown("adsBtn"));
        Play.Run("wait 5.9");
        Assert.False(Play.Shown("gameOverScreen"));
        Play.Run("wait 0.2");
        Assert.True(Play.Shown("gameOverScreen"));
    }

    [Fact]
    public void GameOverKeepsHighScoreAndReportsOnlyANewOne()
    {
        Play.Game(0, 0, 2, 0);
        // One point is scored and then a sonar is used, so both the high score and the sonar stock
        // change before the round ends.
        Play.Drag(Play.Spawn(1, 0, 0), -11, 0);
        Play.Run("click sonarBTN");
        Play.Data.gameOver();
        Play.Run("wait 6.1");
        Assert.Equal("1", Play.Text("gameOverScoreText"));
        Assert.Equal("1", Play.Text("gameOverHighScoreText"));
        Assert.True(Play.Printed("leaderboard: LEADERBOARD_ID_PLACEHOLDER gets 1"));

        // Clearing the stock first means the values seen in the menu come from the saves: high
        // score 1, no hourglass, the one sonar left, no heart.
        Array.Clear(CloudVariables.Variables);
        Play.Run("click backToMainMenu");
        Assert.Equal("MainMenu", Play.Scene);
        Assert.Equal(new[] { 1, 0, 1, 0 }, CloudVariables.Variables);

        // A second round ending at 0 keeps the high score of 1 and sends no score to the
        // leaderboard.
        Play.Run("click StartBtn", "click SkipTutorial", "wait 5.1");
        Play.Data.gameOver();
        Play.Run("wait 6.1");
        Assert.Equal("0", Play.Text("gameOverScoreText"));
        Assert.Equal("1", Play.Text("gameOverHighScoreText"));
        Assert.False(Play.Printed("gets 0"));
    }

    [Theory]
    [InlineData(1, -11, "blueFence")]
    [InlineData(0, 11, "orangeFence")]
    public void FullPenEmptiesAndPlayGoesOn(int kind, float x, string fence)
    {
        Play.Game();
        // Fifty of one kind are placed straight into that kind's pen, which scores 50 and starts
        // emptying the pen.
        var sharks = Enumerable.Range(0, 50).Select(i => UnityEngine.Object.Instantiate(Play.Spawner.shark[kind], new Vector3(x, 0, 0), Quaternion.identity)).ToList();
        Play.Run("wait 0.1");
        Assert.Equal(50, Play.Data.score);
        Assert.True(Play.Data.isVaziandoFence);
        // Half a second on, the horn, the clearing sound and the pen's highlight run; 3.5 seconds
        // later every creature is gone, the flag is cleared, and within another second spawning
        // has added creatures.
        Play.Run("wait 0.5");
        Assert.True(Play.Sound("shipHorn").isPlaying);
        Assert.True(Play.Sound("fenceClearing").isPlaying);
        Assert.True(Play.Shown(fence + "Highlight"));
        Play.Run("wait 3.5");
        Assert.All(sharks, shark => Assert.True(Play.Gone(shark)));
        Assert.False(Play.Data.isVaziandoFence);
        Assert.False(Play.Shown(fence + "Highlight"));
        int before = Play.Data.sharkAmount;
        Play.Run("wait 1");
        Assert.True(Play.Data.sharkAmount > before);
    }

    [Fact]
    public void TappedOctopusDyesScreenAndUntouchedOneLeaves()
    {
        Play.Game();
        // Kind 2 is tapped; kind 3 beside it is never touched.
        var tapped = Play.Spawn(2, -2, 0);
        var left = Play.Spawn(3, 2, 0);
        Play.Press(tapped);
        Play.Run("up");
        Assert.True(Play.Gone(tapped));
        Assert.True(Play.Shown("octDyeScreen"));
        Assert.True(Play.Printed("device: vibrates"));
        var smoke = GameObject.Find("smoke0(Clone)") ?? GameObject.Find("smoke1(Clone)");
        // The smoke appears where the tapped octopus was, within 0.1 on each axis.
        Assert.Equal(tapped.transform.position.x, smoke.transform.position.x, 0.1);
        Assert.Equal(tapped.transform.position.y, smoke.transform.position.y, 0.1);
        // The smoke lasts past 0.9 seconds but not 1.1; the dye screen lasts past 1.9 seconds but
        // not 2.1.
        Play.Run("wait 0.9");
        Assert.True(Play.Shown(smoke.name));
        Play.Run("wait 0.2");
        Assert.False(Play.Shown(smoke.name));
        Play.Run("wait 0.8");
        Assert.True(Play.Shown("octDyeScreen"));
        Play.Run("wait 0.2");
        Assert.False(Play.Shown("octDyeScreen"));
        Assert.False(Play.Gone(left));
        // The untouched octopus is still there at about 2.1 seconds and is gone 6 seconds later.
        Play.Run("wait 6");
        Assert.True(Play.Gone(left));
    }

    [Fact]
    public void TappedSpikeShowsHitScreenForHalfASecond()
    {
        Play.Game();
        var spike = Play.Spawn(4, 0, 0);
        Play.Press(spike);
        Play.Run("up");
        Assert.True(Play.Gone(spike));
        Assert.True(Play.Shown("hitScreen"));
        Assert.True(Play.Printed("device: vibrates"));
        // The hit screen lasts past 0.4 seconds and is gone by 0.6.
        Play.Run("wait 0.4");
        Assert.True(Play.Shown("hitScreen"));
        Play.Run("wait 0.2");
        Assert.False(Play.Shown("hitScreen"));
    }
}
