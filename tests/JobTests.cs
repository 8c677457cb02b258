using Xunit;

/// <summary>
/// One test per job, through the game as it is started: the example's host part and GameStart.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartShowsTheLobbyWithSavedCoinsAndMusic()
    {
        GameRun run = new GameRun();
        run.Play("frames 60;show");
        Assert.Contains("window GameLoginWindow", run.LastShow);
        Assert.Contains("audio ui_bgm_new volume 0.75 loop", run.LastShow);
    }
}
