/*
 * Boundary and error-path checks on the same Play harness: the score needed for a continue offer,
 * a crash counting once, points per level, ignored input, which collisions score, and queued
 * message boxes.
 */
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary> The rules, branches and error paths that the game rests on. </summary>
public class RuleTests : Play
{
    /// <summary>
    /// A score of 3 ends the run, while 4 gets the continue offer.
    /// </summary>
    [Theory]
    [InlineData(3, "screens=Screen_Tutorial")]
    [InlineData(4, "screens=Screen_Continue2")]
    public void ContinueOffer_NeedsTheMinimumScore(int i_Score, string i_Expected)
    {
        Launch();
        Do("click TapToStart");
        Global.Level.Score = i_Score;
        Assert.Contains(i_Expected, Do("hit Ball Pendulum", "wait 0.6"));
    }

    [Fact]
    public void Crash_CountsOnce()
    {
        Launch();
        Do("click TapToStart", "hit Ball Pendulum", "hit Ball Pendulum");
        // Splitting on the text and subtracting one counts how often it occurs.
        Assert.Equal(1, Output.ToString().Split("sound: Explosion").Length - 1);
    }

    [Fact]
    public void LevelComplete_NeedsTwicePointsOfTheLevelNumber()
    {
        Launch();
        Global.Level.SelectLevel(1);
        // Index 1 is Level 2, which needs 4 points, so three passes leave the run going.
        Assert.Contains("score=3 level=Level 2", Do("click TapToStart", "key space", "wait 0.3", "key space", "wait 0.3", "key space", "wait 0.3"));
        Assert.Contains("screens=-", Program.Status());
        Assert.Contains("screens=Screen_LevelComplete", Do("key space", "wait 0.3"));
        Assert.Equal("Level 2 Complete", Find<Text>("LevelCleared").text);
    }

    [Fact]
    public void TouchButtons_DoNothingWhenNotPlayingOrAfterLevelComplete()
    {
        LaunchWelcome();
        // Touch buttons change nothing on the welcome screen or once a level is complete.
        Assert.Contains("timescale=1.00", Do("down LeftTouchButton", "wait 0.5"));

        Do("click TapToStart", "key space", "wait 0.3", "key space", "wait 0.3");
        Assert.Contains("timescale=1.00", Do("down RightTouchButton", "wait 0.5"));
        Assert.Equal(0f, HUD.SpeedUpFill.fillAmount);
    }

    [Fact]
    public void PassThroughRing_CountsOnlyThePlayerWhilePlaying()
    {
        Launch();
        Assert.Contains("score=0", Do("enter PendulumTrigger Ball", "wait 0.5"));
        // Points count only while playing and only for the ball; the pendulum entering the trigger
        // is ignored.
        Assert.Contains("score=0", Do("click TapToStart", "enter PendulumTrigger Pendulum", "wait 0.5"));
    }

    [Fact]
    public void MessageBox_ASecondMessageWaitsUntilTheFirstHasClosed()
    {
        LaunchWelcome();
        var box = Global.Menu.MenuScreensRefs.MessageBox;
        box.Open("First");
        // The second message waits in a queue. It shows only after the first has closed, which is
        // still under way 0.2 s after OK and done within another 0.5 s.
        box.Open("Second");
        Do("wait 0.5");
        Assert.Equal("First", Find<Text>("Message Text").text);

        Do("click Ok Button", "wait 0.2");
        Assert.Equal("First", Find<Text>("Message Text").text);
        Assert.Contains("MessageBox", Do("wait 0.5"));
        Assert.Equal("Second", Find<Text>("Message Text").text);
    }
}
