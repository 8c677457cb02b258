using Xunit;

/// <summary>
/// One test per job, through the game as it is started: the example's host part and GameStart,
/// each in a fresh persistent-data folder. With seed 1 the car meets a cone at mileage 199,
/// some 980 frames after Start.
/// </summary>
public class JobTests
{
    const string Run = "frames 60;tap btn_gameStart";
    const string Crash = Run + ";frames 990";

    [Fact]
    public void StartOpensTheLobbyWithItsMusicAfterTheSceneIsReady()
    {
        GameRun run = new GameRun();
        run.Play("frames 10;show;frames 50;show;tap btn_gameStart;show");
        Assert.DoesNotContain("audio ui_bgm_new", run.Show(0));
        Assert.Contains("audio ui_bgm_new volume 0.75 loop", run.Show(1));
        Assert.Contains("window GameLoginWindow", run.Show(1));
        Assert.Equal("0", run.Text("n21", 1));
        Assert.Contains("window GameMainWindow", run.Show(2));
    }

    [Fact]
    public void StartingARunLaysTheRoadAndTheCar()
    {
        GameRun run = new GameRun();
        run.Play(Run + ";show");
        Assert.Contains("window GameMainWindow", run.Show());
        Assert.DoesNotContain("window GameLoginWindow", run.Show());
        Assert.Equal(-8f, run.CarZ());
        Assert.Contains("road 7 pieces from (0.0, 0.0, 0.0) to (0.0, 0.0, 100.0)", run.Show());
    }

    [Fact]
    public void DrivingCountsMileageFollowsWithTheCameraAndExtendsAndRecyclesTheRoad()
    {
        GameRun run = new GameRun();
        run.Play(Run + ";frames 450;show");
        int mileage = int.Parse(run.Text("tfd_showMileage"));
        Assert.InRange(mileage, 80, 100);
        Assert.Contains("Adjust: track event mile50", run.Output);
        Assert.Contains("img_start [GImage] hidden", run.Show());
        Assert.Contains("camera at (0.0, 8.0, " + (run.CarZ() - 12).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + ")", run.Show());
        Assert.Contains("road 9 pieces from (0.0, 0.0, 140.0) to (0.0, 0.0, 300.0)", run.Show());
    }

    [Fact]
    public void TheJoystickSteersTheCar()
    {
        GameRun run = new GameRun();
        run.Play(Run + ";frames 90;drag joystick 100 0;frames 45;show;release joystick");
        Assert.Contains("img_hand [GImage] hidden", run.Show());
        Assert.InRange(run.Heading(), 30f, 45f);
    }

    [Fact]
    public void TapsAndKeysSteerTheCarInTapMode()
    {
        GameRun run = new GameRun();
        run.Play("frames 60;tap btn_set;tap btn_tap;tap btn_close;tap btn_gameStart;frames 90;"
            + "press touch_Left;frames 30;release touch_Left;show;key D down;frames 60;key D up;show");
        Assert.Contains("controller gameMian = 1", run.Show(0));
        Assert.Contains("img_TapBg [GImage] hidden", run.Show(0));
        Assert.True(run.Heading(0) < -30f);
        Assert.True(run.Heading(1) > run.Heading(0) + 30f);
    }

    [Fact]
    public void ACoinFliesInAndIsCounted()
    {
        GameRun run = new GameRun();
        run.Play(Run + ";frames 400;show;frames 60;show");
        Assert.Contains("\nimg_gold [GImage]", run.Show(0));
        Assert.Equal("0", run.Text("n21", 0));
        Assert.DoesNotContain("img_gold", run.Show(1));
        Assert.Equal("1", run.Text("n21", 1));
    }

    [Fact]
    public void PauseStopsTheRunAndResumeGoesOn()
    {
        GameRun run = new GameRun();
        run.Play(Run + ";frames 100;tap btn_suspend;frames 100;show;tap btn_suspend;frames 100;show");
        Assert.Contains("suspendMask [GGraph]\n", run.Show(0).Replace("\r", ""));
        Assert.Contains("scale 0", run.Show(0));
        Assert.Equal("19", run.Text("tfd_showMileage", 0));
        Assert.True(int.Parse(run.Text("tfd_showMileage", 1)) > 30);
    }

    [Fact]
    public void ACrashOnAConeShowsTheResultsAndSavesTheCoins()
    {
        GameRun run = new GameRun();
        run.Play(Crash + ";show");
        Assert.Contains("window GameOverWindow", run.Show());
        Assert.DoesNotContain("car at", run.Show());
        Assert.Equal("199", run.Text("tfd_mileage"));
        Assert.Equal("Best:0", run.Text("tfd_best"));
        Assert.Contains("n34 [GImage]\n", run.Show().Replace("\r", ""));
        Assert.Equal("3", run.Text("n21"));
        Assert.Contains("\"Coins\":3,", run.SavedJson);
    }

    [Fact]
    public void ReviveCountsDownThenGoesOnWithTheMileage()
    {
        GameRun run = new GameRun();
        run.Play(Crash + ";show;frames 45;show;tap com_continue;frames 100;show");
        Assert.Contains("controller ContrilShare = 1", run.Show(0));
        Assert.Contains("Ads: show", run.Output);
        Assert.Contains("window GameMainWindow", run.Show(2));
        Assert.True(int.Parse(run.Text("tfd_showMileage", 2)) > 199);

        GameRun keyed = new GameRun();
        keyed.Play(Crash + ";key R down;frames 1;key R up;frames 100;show");
        Assert.Contains("window GameMainWindow", keyed.Show());
        Assert.True(int.Parse(keyed.Text("tfd_showMileage")) > 199);
    }

    [Fact]
    public void TheRewardVideoAddsFiftyCoins()
    {
        GameRun run = new GameRun();
        run.Play(Crash + ";tap btn_Ads;show");
        Assert.Equal("53", run.Text("n21"));
        Assert.Contains("btn_Ads [GButton] hidden", run.Show());
        Assert.Contains("\"Coins\":53,", run.SavedJson);
    }

    [Fact]
    public void RestartBeginsANewRun()
    {
        GameRun run = new GameRun();
        run.Play(Crash + ";tap btn_repoen;show;frames 100;show");
        Assert.Contains("window GameMainWindow", run.Show(0));
        Assert.Equal("0", run.Text("tfd_showMileage", 0));
        Assert.Equal("0", run.Text("n21", 0));
        Assert.InRange(int.Parse(run.Text("tfd_showMileage", 1)), 1, 30);
    }

    [Fact]
    public void ReturnGoesBackToTheLobbyWithTheCoins()
    {
        GameRun run = new GameRun();
        run.Play(Crash + ";tap btn_return;show");
        Assert.Contains("window GameLoginWindow", run.Show());
        Assert.DoesNotContain("window GameOverWindow", run.Show());
        Assert.Equal("3", run.Text("n21"));
    }

    [Fact]
    public void ShareFromTheLobbyAndFromTheResults()
    {
        GameRun run = new GameRun();
        run.Play("frames 60;tap btn_share;tap btn_gameStart;frames 990;tap btn_share;show");
        Assert.Contains("Share: ShareType:0", run.Output);
        Assert.Contains("Share: ShareType:1", run.Output);
        Assert.Contains("transition Share playing", run.Show());
        Assert.Contains("controller ContrilShare = 0", run.Show());
    }

    [Fact]
    public void TheShopSellsACarOnlyForEnoughCoinsThenPutsOwnedCarsFirst()
    {
        GameRun run = new GameRun();
        run.Play("frames 60;tap btn_skin;scroll Carlist 2;tap btn_buy;show;tap btn_ok;tap btn_ads;tap btn_ads;show;"
            + "tap btn_buy;show;tap btn_s;show;scroll Carlist -1;tap btn_start;frames 10;show");
        Assert.Equal("Coupe", run.Text("n31", 0));
        Assert.DoesNotContain("com_carParent [GComponent] scale", run.Show(0));
        Assert.Equal("Not enough coins. Watch a video for coins?", run.Text("showDescribe", 0));
        Assert.Equal("150", run.Text("n21", 1));
        Assert.Contains("btn_ads [GButton] hidden", run.Show(1));
        Assert.Equal("Bought!", run.Text("showDescribe", 2));
        Assert.Equal("0", run.Text("n21", 2));
        Assert.Equal("Jeep", run.Text("n31", 3));
        Assert.Contains("controller swith = 2", run.Show(3));
        Assert.Contains("url=ui://GameMainPanel/wheel_1003", run.Show(4));
        Assert.Contains("\"ownedCarList\":[{\"0\":1001},{\"1\":1003}]", run.SavedJson);
    }

    [Fact]
    public void SettingsChangeTheControlsAndTheMusicAndShowTheVersion()
    {
        GameRun run = new GameRun();
        run.Play("frames 60;tap btn_set;show;tap btn_tap;tap btn_disable;show;tap btn_enabled;show;tap btn_close;show");
        Assert.Equal("Ver:1.0", run.Text("n21", 0));
        Assert.Contains("btn_spin [GButton] \"Joystick\" selected", run.Show(0));
        Assert.Contains("btn_tap [GButton] \"Tap\" selected", run.Show(1));
        Assert.DoesNotContain("btn_spin [GButton] \"Joystick\" selected", run.Show(1));
        Assert.Contains("audio ui_bgm_new volume 0.00 loop", run.Show(1));
        Assert.Contains("audio ui_bgm_new volume 0.75 loop", run.Show(2));
        Assert.Contains("window GameLoginWindow", run.Show(3));
    }

    [Fact]
    public void TheReviewButtonOpensTheStorePage()
    {
        GameRun run = new GameRun();
        run.Play("frames 60;tap btn_discuss");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.endlesshighway", run.Output);
    }

    [Fact]
    public void CoinsAreSavedAndLoadedAcrossStarts()
    {
        GameRun run = new GameRun();
        run.Play(Crash + ";tap btn_Ads");
        run.Play("frames 60;show");
        Assert.Equal("53", run.Text("n21"));
        Assert.Contains("\"Coins\":53,", run.SavedJson);
    }
}
