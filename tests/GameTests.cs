/*
 * Each test drives the game through Play's Launch and Do helpers and then checks four things: the
 * status line, the console output, objects found in the scene, and the saved StorageData. Every
 * test instance starts on a fresh temporary save folder. Calling Launch again on that same folder
 * shows which values survived a restart. Because the managers are static, the tests depend on
 * parallel runs being disabled in Play.cs.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LorvaTor;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary> One test for each thing the game does, run from the launch. </summary>
public class GameTests : Play
{
    /// <summary>
    /// The tutorial flag alone does not open the welcome screen: with the tutorial finished, a high
    /// score of 5 still opens the tutorial, and only 6 opens the welcome screen.
    /// </summary>
    [Theory]
    [InlineData(5, "screens=Screen_Tutorial hud=hidden")]
    [InlineData(6, "screens=Screen_Welcome hud=shown")]
    public void Launch_OpensTutorialUntilFinishedAndHighScoreAbove5(float i_HighScore, string i_Expected)
    {
        // On an empty save folder the game opens the tutorial with score 0 on Level 1 and starts
        // the music.
        string first = Launch();
        Assert.StartsWith("status: screens=Screen_Tutorial hud=hidden score=0 level=Level 1", first);
        Assert.Contains("sound: Music", Output.ToString());
        // The ring's scale depends on the level; Level 2 gives 0.95 later in the tests.
        Assert.Equal(1f, Find("Ring").transform.localScale.x);

        Storage.IsTutorialFinished = true;
        Storage.Diamonds = 3;
        Storage.HighScore = i_HighScore;
        string status = Launch();

        Assert.Contains(i_Expected, status);
        // Only the welcome case checks that the high score and diamond fields show in the status
        // line.
        if (i_HighScore > 5)
        {
            Assert.Contains("high=6 diamonds=3", status);
        }
    }

    [Fact]
    public void TutorialTap_StartsTheRunAndSavesTheTutorialAsFinished()
    {
        Launch();
        Assert.Contains("screens=- hud=shown", Do("click TapToStart"));
        Assert.Equal(eGameState.Playing, Global.Game.GameState);

        // Relaunching on the same folder proves that the tap saved the tutorial as finished.
        Launch();
        Assert.True(Storage.IsTutorialFinished);
    }

    [Fact]
    public void WelcomeTap_StartsTheRunAndCloses()
    {
        LaunchWelcome();
        Assert.Contains("screens=- hud=shown", Do("click TapToStart"));
        Assert.Equal(eGameState.Playing, Global.Game.GameState);
    }

    [Fact]
    public void PassThroughRing_ScoresAfterTheDelay_AndLightsRingThenBall()
    {
        Launch();
        // SelectLevel counts from zero, so index 2 shows as "Level 3".
        Global.Level.SelectLevel(2);
        Do("click TapToStart", "enter PendulumTrigger Ball");
        Assert.Contains("score=0", Do("wait 0.2"));

        // The point lands between 0.2 s and 0.3 s after entering the trigger. The progress matches
        // 1 of the 6 points that Level 3 needs: 1/6 rounds to 0.17.
        Assert.Contains("score=1 level=Level 3 progress=0.17", Do("wait 0.1", "wait 0.5"));
        Assert.Equal(1, Managers.Instance.Local.Camera.m_CurrCamera);
        Assert.Equal(-25f, Physics.gravity.y);
        Assert.True(Pendulum.FireParticles.gameObject.activeSelf);
        Assert.Null(Find("BallFire"));
        Assert.Contains("sound: PassThrough", Output.ToString());
        Assert.Equal(1f, Storage.HighScore);

        // Each space press followed by 0.3 s scores one more pass. The ball fire then appears, and
        // it goes away again within 10 s.
        Do("key space", "wait 0.3");
        Assert.NotNull(Find("BallFire"));
        Do("wait 10");
        Assert.Null(Find("BallFire"));
        Assert.False(Pendulum.FireParticles.gameObject.activeSelf);
    }

    [Fact]
    public void LevelComplete_ShowsTheScreen_AndItsButtonRestartsOnTheNextLevel()
    {
        Launch();
        // Two passes clear Level 1, because a level needs twice its number in points.
        string status = Do("click TapToStart", "key space", "wait 0.3", "key space", "wait 0.3");
        float angle = PendulumAngle;

        Assert.Contains("screens=Screen_LevelComplete", status);
        Assert.Equal("Level 1 Complete", Find<Text>("LevelCleared").text);
        Assert.True(Find<ParticleSystem>("Confetti").isPlaying);
        Assert.False(Global.Input.Active);
        // After "Level 1" is cleared the stored level is 1, the zero-based index of the next
        // level.
        Assert.Equal(1, Storage.CurrentLevel);
        Assert.Null(Find("TapToContinueButton"));

        // The pendulum stays frozen while the screen is open, and the continue button appears
        // within 1.5 s.
        Do("wait 1.5");
        Assert.Equal(angle, PendulumAngle);
        Assert.Contains("level=Level 2", Do("click TapToContinueButton", "wait 0.1"));
        Assert.Equal(0.95f, Find("Ring").transform.localScale.x, 3);
    }

    [Fact]
    public void TouchButtons_EaseTheTimeScaleAndReturnIt()
    {
        Launch();
        // Holding the left button drains the slow-down fill. At 1.5 s the fill is empty with time
        // at 0.20, and within 0.25 s more time is back at 1.00 and the fill is full again.
        Do("click TapToStart", "down LeftTouchButton");
        Assert.Contains("timescale=0.20", Do("wait 1.5"));
        Assert.Equal(0f, HUD.SlowDownFill.fillAmount);
        Assert.Contains("timescale=1.00", Do("wait 0.25"));
        Assert.Equal(1f, HUD.SlowDownFill.fillAmount);

        Do("up LeftTouchButton", "down RightTouchButton");
        Assert.Contains("timescale=2.00", Do("wait 1.5"));
        // Releasing the right button eases time back to 1.00 within 0.25 s.
        Do("down RightTouchButton", "wait 0.5", "up RightTouchButton");
        Assert.Contains("timescale=1.00", Do("wait 0.25"));
    }

    [Fact]
    public void SlowMotionZone_EasesTimeDownAndBack()
    {
        Launch();
        // Inside the zone, time is still easing 0.5 s in (between 0.75 and 0.8) and is back at
        // 1.00 within another 1.2 s.
        Do("click TapToStart", "enter TimeScaleChanger Ball", "wait 0.5");
        Assert.InRange(Time.timeScale, 0.75f, 0.8f);
        Assert.Contains("timescale=1.00", Do("wait 1.2"));
    }

    [Fact]
    public void Diamond_ShowsAfterTwoSeconds_PickUpAddsOne_AndItShowsAgain()
    {
        Launch();
        // The diamond is absent at 1.9 s and placed at one of the two spots by 2.1 s.
        Do("click TapToStart", "wait 1.9");
        Assert.Null(Find("Diamond"));
        Do("wait 0.2");
        var spots = new[] { Find("DiamondSpot1").transform.position, Find("DiamondSpot2").transform.position };
        Assert.Contains(Find("DiamondParent").transform.position, spots);

        Assert.Contains("diamonds=1", Do("enter Ball Diamond"));
        Assert.Null(Find("Diamond"));
        Assert.True(Find<ParticleSystem>("DiamondParticles").isPlaying);
        Assert.Contains("sound: Diamond", Output.ToString());
        Assert.Equal(1, Storage.Diamonds);
        // After a pick-up the diamond shows again between 4.9 s and 5.1 s later.
        Do("wait 4.9");
        Assert.Null(Find("Diamond"));
        Do("wait 0.2");
        Assert.NotNull(Find("Diamond"));
    }

    [Fact]
    public void Crash_ShattersTheBall_CancelsThePass_AndRestartsBelowTheContinueScore()
    {
        Launch();
        // Entering the trigger and crashing in the same step cancels the pending point.
        Do("click TapToStart", "enter PendulumTrigger Ball", "hit Ball Pendulum");
        Assert.NotNull(Find("Shatter"));
        Assert.Null(Find("BallModel"));
        Assert.Contains("sound: Explosion", Output.ToString());
        Assert.False(Pendulum.MeshCollider.enabled);

        // The score stays 0, which is below the continue threshold of 4. With the high score still
        // at 0, the restart therefore lands on the tutorial screen.
        Assert.Contains("screens=- hud=shown score=0", Do("wait 0.45"));
        Assert.Contains("screens=Screen_Tutorial hud=hidden", Do("wait 0.1"));
    }

    [Fact]
    public void ContinueWithVideo_GoesOnWithTheBallsSpeed_AndUsesTheOnlyContinue()
    {
        Launch();
        Do("click TapToStart", "wait 0.2");
        Global.Level.Score = 4;
        var ball = Global.Game.GameManagerRefs.BallBehaviour.GetComponent<Rigidbody>();
        ball.velocity = new Vector3(0, 5, 0);
        Assert.Contains("screens=Screen_Continue2", Do("wait 0.1", "hit Ball Pendulum", "wait 0.6"));

        // The video continue resumes the run with the ball's velocity kept. The pendulum collider
        // stays off for up to 0.5 s while the pendulum swings again.
        Assert.Contains("screens=- ", Do("click AdsVideoButton", "wait 0.3"));
        Assert.Equal(eGameState.Playing, Global.Game.GameState);
        Assert.Equal(1, Global.Game.CurrContinuesAmount);
        Assert.NotNull(Find("BallModel"));
        Assert.Equal(5f, ball.velocity.y);
        Assert.False(ball.isKinematic);
        float angle = PendulumAngle;
        Assert.False(Pendulum.MeshCollider.enabled);
        Do("wait 0.5");
        Assert.True(Pendulum.MeshCollider.enabled);
        Assert.NotEqual(angle, PendulumAngle);

        // The one continue is used up, so a second crash ends the run with no offer.
        Assert.Contains("screens=Screen_Tutorial", Do("hit Ball Pendulum", "wait 0.6"));
    }

    [Theory]
    [InlineData("wait 5")]
    [InlineData("click CloseButton")]
    public void ContinueOffer_EndsTheGameWhenTheBarRunsOutOrOnClose(string i_Command)
    {
        Launch();
        Do("click TapToStart");
        Global.Level.Score = 4;
        // One second after the crash the offer is still open.
        Do("hit Ball Pendulum", "wait 0.6", "wait 0.3");
        Assert.Contains("screens=Screen_Continue2", Do("wait 0.1"));
        Assert.Contains("screens=Screen_Tutorial", Do(i_Command, "wait 0.4"));
    }

    [Fact]
    public void Pause_StopsTimePendulumAndTimers_ResumeGoesOn()
    {
        Launch();
        Do("click TapToStart", "down LeftTouchButton", "wait 0.5");
        float angle = PendulumAngle;
        float fill = HUD.SlowDownFill.fillAmount;

        // Pausing sets time to 0, which freezes the pendulum angle, the fill bar and the diamond
        // timer.
        Assert.Contains("screens=Screen_Pause", Do("click PauseButton", "wait 3"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(angle, PendulumAngle);
        Assert.Equal(fill, HUD.SlowDownFill.fillAmount);
        Assert.Null(Find("Diamond"));

        // Only 0.5 s of play passed before the pause. The diamond shows after the 3.3 s played
        // once resumed, so paused time does not count towards its 2 s delay.
        Assert.Contains("screens=- ", Do("click ResumeButton", "wait 0.3"));
        Assert.Equal(eGameState.Playing, Global.Game.GameState);
        Assert.NotEqual(angle, PendulumAngle);
        Do("wait 3");
        Assert.NotNull(Find("Diamond"));
    }

    [Fact]
    public void Pendulum_FromANegativeTilt_SwingsTowardsItsMirror()
    {
        Launch();
        // Tweens are stopped before the tilt is set, and OnCoreLoop_Awake reads -30 as the
        // starting angle.
        DG.Tweening.DOTween.Kill(Pendulum);
        Pendulum.transform.localRotation = Quaternion.Euler(new Vector3(-30, 0, 0));
        Pendulum.OnCoreLoop_Awake();
        Do("click TapToStart", "wait 0.25");
        // Unity reports -30 as 330, so an angle between 330 and 360 means the pendulum is moving
        // from -30 towards 0.
        Assert.InRange(PendulumAngle, 330f, 360f);
    }

    [Fact]
    public void CameraButton_MovesTheViewAndWalksTheListBackAndForth()
    {
        Launch();
        Do("click TapToStart", "click CameraButton", "wait 4.1");
        Assert.Equal(Find("ViewCamera2").transform.position, Find("Main Camera").transform.position);

        // The Select is lazy, so the five clicks run only when ToArray enumerates it. The index
        // turns back at 2 and at 0.
        var walk = Enumerable.Range(0, 5).Select(_ => { Do("click CameraButton"); return Managers.Instance.Local.Camera.m_CurrCamera; });
        Assert.Equal(new[] { 2, 1, 0, 1, 2 }, walk.ToArray());
    }

    [Fact]
    public void QuitBox_NoClosesIt_YesQuits()
    {
        LaunchWelcome();
        // The quit box shows only its yes and no buttons.
        Assert.Contains("MessageBox", Do("click CloseGame", "wait 0.5"));
        Assert.Equal("Do you want to quit?", Find<Text>("Message Text").text);
        Assert.Null(Find("Ok Button"));
        Assert.Null(Find("Next Button"));

        Assert.DoesNotContain("MessageBox", Do("click No Button", "wait 0.5"));
        Assert.False(Host.QuitRequested);
        Do("click CloseGame", "wait 0.5", "click Yes Button");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SettingsButton_OpensSettings()
    {
        LaunchWelcome();
        Assert.Contains("Screen_Settings", Do("click OpenSettings", "wait 0.5"));
    }

    [Fact]
    public void About_OpensTheWebsiteAndThreeStoresInARow()
    {
        LaunchWelcome();
        Do("click OpenSettings", "wait 0.5", "click AboutButton", "wait 0.5");
        var about = GlobalConfig<GameSettings>.Instance.About;
        Assert.Same(about.WebsiteSprite, Find<Image>("WebsiteButton").sprite);

        Do("click WebsiteButton", "click StoreButton", "click StoreButton2", "click StoreButton3");
        var opened = Output.ToString().Split('\n').Where(i_Line => i_Line.StartsWith("open: ")).ToArray();
        Assert.Equal("open: " + about.WebsiteLink, opened[0]);
        // Three clicks open three entries of PelteNixList in a row, wrapping at the end. For
        // example, with 4 entries and a first index of 3, the entries opened are 3, 0 and 1.
        int first = about.PelteNixList.FindIndex(i_Entry => opened[1] == "open: market://details?id=" + i_Entry.AndroidStoreId);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("open: market://details?id=" + about.PelteNixList[(first + i) % about.PelteNixList.Count].AndroidStoreId, opened[i + 1]);
        }
    }

    [Fact]
    public void ContinueScreen1_ShowsScoreAndHighScore()
    {
        Launch();
        Do("click TapToStart");
        Storage.HighScore = 7;
        Global.Level.Score = 3;
        Global.Menu.OpenMenuScreen("Screen_Continue1");
        Assert.Equal("3", Find<Text>("ScoreText").text);
        Assert.Equal("7", Find<Text>("HighScoreText").text);
    }

    [Fact]
    public void Gift_GlowsWhenDue_ResetStartsTheWaitAndIsSaved()
    {
        Launch();
        Do("wait 0.1");
        Assert.True(Find<Image>("GiftGlow").enabled);

        // Resetting starts a four-hour wait: 0.1 s later the text reads 03:59:5x and the progress
        // bar is near 0.
        Do("click ResetGiftButton", "wait 0.1");
        Assert.False(Find<Image>("GiftGlow").enabled);
        Assert.StartsWith("03:59:5", Find<Text>("GiftText").text);
        Assert.InRange(Find<Image>("GiftProgress").fillAmount, 0f, 0.01f);
        DateTime giftTime = Storage.GiftTime;
        Launch();
        Assert.Equal(giftTime, Storage.GiftTime);
    }

    [Fact]
    public void SaveFile_KeepsEveryListedValue_AndSkipsAnUnknownKey()
    {
        Launch();
        Storage.GameLaunch = 4;
        Storage.IsMusicMuted = Storage.IsSFXMuted = true;
        Storage.IsNotificationAllowed = Storage.IsVibrationOn = false;
        Storage.Coins = 8;
        Storage.GiftTime = new DateTime(2030, 1, 2, 3, 4, 5);
        Storage.Diamonds = 9;
        Storage.IsTutorialFinished = true;
        Storage.HighScore = 11;
        string file = Path.Combine(Application.persistentDataPath, "SaveFile.es3");
        // A key that the game does not know is inserted into the save file ahead of m_GameLaunch.
        File.WriteAllText(file, File.ReadAllText(file).Replace("{\"m_GameLaunch\"", "{\"Unknown\":[1],\"m_GameLaunch\""));

        Launch();
        Assert.Equal((4, true, true, false, false, 8), (Storage.GameLaunch, Storage.IsMusicMuted, Storage.IsSFXMuted, Storage.IsNotificationAllowed, Storage.IsVibrationOn, Storage.Coins));
        Assert.Equal((new DateTime(2030, 1, 2, 3, 4, 5), 9, true, 11f), (Storage.GiftTime, Storage.Diamonds, Storage.IsTutorialFinished, Storage.HighScore));
        // With music muted, the relaunch plays no music.
        Assert.DoesNotContain("sound: Music", Output.ToString());
    }

    [Fact]
    public void VersionFetch_PassesTheTextToTheCallback_AndLogsANetworkError()
    {
        // Port 0 lets the OS pick a free port. The listener acts as the HTTP proxy, records the
        // request and replies with a fixed 5-byte body.
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        int port = ((IPEndPoint)proxy.LocalEndpoint).Port;
        string request = null;
        proxy.AcceptTcpClientAsync().ContinueWith(i_Client =>
        {
            using var stream = i_Client.Result.GetStream();
            var buffer = new byte[4096];
            request = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5\r\nConnection: close\r\n\r\n1.2.3"));
        });
        Launch();
        Assert.Equal("1.2.3", Fetch("http://127.0.0.1:" + port));
        // The request goes through the proxy, so its request line carries the absolute target URL.
        Assert.StartsWith("GET http://www.studio-site.example/Version.txt", request);

        // With the proxy stopped the connection fails: the callback gets null and an error is
        // logged.
        proxy.Stop();
        Output.GetStringBuilder().Clear();
        Assert.Null(Fetch("http://127.0.0.1:" + port));
        Assert.Contains("error: ", Output.ToString());
    }

    static string Fetch(string i_Proxy)
    {
        // The request's proxy is set through http_proxy and cleared afterwards, so later requests
        // go direct.
        Environment.SetEnvironmentVariable("http_proxy", i_Proxy);
        string version = null;
        Find<WWWHelper>("WWWHelper").GetFacebookVersion(i_Text => version = i_Text);
        // Frames are polled until the callback sets the text, for at most 200 frames with 10 ms
        // sleeps; if the callback never comes, the helper returns null.
        for (int i = 0; i < 200 && version == null; i++)
        {
            Host.RunFrame();
            Thread.Sleep(10);
        }
        Environment.SetEnvironmentVariable("http_proxy", null);
        return version;
    }

    [Fact]
    public void FPSReadout_ShowsTheSmoothedFrameTime()
    {
        Launch();
        Do("wait 3");
        // At 60 frames per second the frame time is 1000/60 = 16.7 ms.
        Assert.Equal("16.7 ms (60 fps)", GUI.LastLabel);
    }

    [Fact]
    public void ImageToggle_ShowsExactlyOneImage()
    {
        Launch();
        Find<ImageToggle>("ImageToggle").Set(true);
        Assert.NotNull(Find("OnImage"));
        Assert.Null(Find("OffImage"));
        Do("click ToggleButton");
        Assert.Null(Find("OnImage"));
        Assert.NotNull(Find("OffImage"));
    }

    [Fact]
    public void Banner_RaisesTheSliderCanvas()
    {
        Launch();
        // The expected y is -800 + 230 = -570.
        Assert.Equal(-800f + 230f, HUD.SliderCanvas.transform.localPosition.y);
    }
}
