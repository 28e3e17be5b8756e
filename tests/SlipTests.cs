/*
 * Checks spawn limits, heart revives and random heading draws. It sets GameData fields directly
 * and calls a private method by reflection where no screen shows the effect.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SlipTests
{
    [Fact]
    public void SpawningHoldsAtTheLiveLimitWhichRisesOncePerFiftyPoints()
    {
        Play.Game();
        // At score 0 a live count of 15 is already the limit, so a second passes with no spawn and
        // the spawner logs why.
        Play.Data.sharkAmount = 15;
        Play.Run("wait 1");
        Assert.Equal(15, Play.Data.sharkAmount);
        Assert.True(Play.Printed("Can't spawn yet"));

        // At 50 points the limit is 20: 19 live lets a spawn through, 20 does not.
        Play.Data.score = 50;
        Play.Data.sharkAmount = 19;
        Play.Run("wait 4");
        Assert.True(Play.Data.sharkAmount > 19);
        Play.Data.sharkAmount = 20;
        Play.Run("wait 4");
        Assert.Equal(20, Play.Data.sharkAmount);
    }

    [Fact]
    public void HeartRevivesOncePerRunAndIsSaved()
    {
        Play.Game(0, 0, 0, 2);
        Play.Data.gameOver();
        Play.Run("click itemBtn", "wait 0.1");
        Assert.False(Play.Shown("continueScreen"));
        Assert.True(Play.Shown("bora321Screen"));
        Assert.Equal(1, Play.Saved(3));

        Play.Run("wait 5");
        Play.Data.gameOver();
        Assert.False(Play.Shown("itemBtn"));
        Assert.True(Play.Shown("gameOverScreen"));
    }

    [Fact]
    public void SharksAndOctopusesDrawAllEightDirections()
    {
        Play.Game();
        foreach (var movement in new MonoBehaviour[] { Play.Spawn(0, 0, 0).GetComponent<SharkMovement>(), Play.Spawn(2, 0, 0).GetComponent<OctopusMovement>() })
        {
            // Across 200 calls of the private draw, each of the eight directions 1 to 8 must come
            // up for both kinds.
            var drawn = new HashSet<int>();
            for (int i = 0; i < 200; i++)
            {
                movement.GetType().GetMethod("SwimmingDirection", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(movement, null);
                drawn.Add(Play.Field<int>(movement, "direction"));
            }
            Assert.Equal(new HashSet<int> { 1, 2, 3, 4, 5, 6, 7, 8 }, drawn);
        }
    }
}
