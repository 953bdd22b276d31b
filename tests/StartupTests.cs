/*
 * Checks start-up: what a new install shows on level 1, what a returning player gets, and the
 * dialogs that block the game for a flagged account or a wrong clock. It also checks where level
 * data comes from when the server or the cache is missing. Some tests restart with start on the
 * same save folder to see what persists between runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartupTests
{
    [Fact]
    public void newInstallReachesLevelOneWithTheDailyPacket()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        string screen = game.show();
        Assert.Contains("txtGuanka: 第1关", screen);
        Assert.Contains("textMoney: 0元", screen);
        Assert.Contains("textScore: 最佳:0", screen);
        Assert.Contains("txtRedbagTitle: 新手红包", screen);
        Assert.Contains("txtRdbagMoney: 0.5元", screen);
        // Counts non-empty cells in the ten rows after the board: line, skipping each row's
        // two-character prefix; 100 means a full 10 by 10 board.
        Assert.Equal(100, screen.Split('\n').SkipWhile(l => l != "board:").Skip(1).Take(10).Sum(l => l.Skip(2).Count(c => c != '.')));
        Assert.NotNull(game.account.secretData);
        Assert.False(string.IsNullOrEmpty(Prefmanager.get().getSecretKey()));
    }

    [Fact]
    public void returningPlayerSkipsTheKeyReportAndSeesTheSplashAd()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        // After the stored secret is cleared and the game restarted, secretData stays null and a
        // splash ad is shown.
        game.edit(user => user.secretData = null);
        game.start();
        game.until(() => game.account.ads.Contains("fs "));
        game.untilShown("txtGuanka: 第1关");
        Assert.Null(game.account.secretData);
        Assert.Contains("ad: splash", game.output.ToString());
        Assert.Single(game.log.Split('\n'), line => line.Contains("Response Sucess.URL:") && line.Contains("/config?"));
    }

    [Theory]
    [InlineData(401, "行为异常")]
    [InlineData(407, "发现您游戏中存在欺骗行为")]
    public void blockedOrCheatingUserGetsADialogThatEndsTheGame(int status, string text)
    {
        using TestGame game = new TestGame(user => user.status = status);
        // The status is set on the account before start. Its dialog appears in place of level 1,
        // and OK asks the engine to quit.
        game.untilShown(text);
        Assert.DoesNotContain("第1关", game.show());
        game.run("click TipsDialog.btnOk");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void wrongClockShowsTheTimeDialog()
    {
        using TestGame game = new TestGame();
        // Puts the server clock 20 minutes (1,200,000 ms) away from the device's clock.
        game.server.clockOffsetMs = 20 * 60 * 1000;
        game.untilShown("本地时间异常");
        game.run("click TipsDialog.btnOk");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void levelDataComesFromTheServerThenTheCacheThenTheBundle()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        Assert.Equal("v2.0", DataManager.get().GetGameData().configVer);

        // On the second start, the data URL points at a path the server lacks and the last-fetch
        // time is zeroed, yet the cached v2.0 is still used. On the third start, with the cache
        // also cleared, the bundled v1.0 is loaded.
        game.start();
        Constants.HTTP_GAMEDATA = game.server.baseUrl + "missing";
        Prefmanager.get().setLastFetchGameDataTime(0);
        game.untilShown("第1关");
        Assert.Equal("v2.0", DataManager.get().GetGameData().configVer);

        game.start();
        Constants.HTTP_GAMEDATA = game.server.baseUrl + "missing";
        Prefmanager.get().setGameData(null);
        game.untilShown("第1关");
        Assert.Equal("v1.0", DataManager.get().GetGameData().configVer);
    }
}
