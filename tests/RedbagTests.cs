/*
 * Drives the game through its red-packet flows and checks balances, dialogs, ad calls and log
 * lines against the test server's account. The flows are the daily packet, the level-pass packet
 * and the in-game packet that fills with scoring taps. Each test builds a fresh TestGame and
 * reaches the game screen, then clicks through dialogs with run commands or calls controllers
 * found in the scene. Money shown in yuan maps to account points at 1000 per yuan, so 0.5 becomes
 * 500 and 0.21 becomes 210. Ad-load failures and early closes are forced through the ad SDK's
 * static test switches, which TestGame.start resets.
 */
using System;
using System.Linq;
using TaurusXAdSdk.Api;
using UnityEngine;
using Xunit;

public class RedbagTests
{
    /// <summary>
    /// The level-pass dialog on a won level 1: a board of one colour cleared in one tap.
    /// </summary>
    private static void winLevelOne(TestGame game)
    {
        game.find<GamePanelController>().boomAll();
        game.wait(1);
        // Builds all 100 cells of a 10 by 10 board in colour 2: index i maps to row i / 10 and
        // column i % 10, so i = 37 lands at row 3, column 7.
        System.Collections.Generic.List<GameCellData> cells = new System.Collections.Generic.List<GameCellData>();
        for (int i = 0; i < 100; i++)
        {
            cells.Add(new GameCellData(i / 10, i % 10, 2));
        }
        game.find<FightWindowController>().bindGameCellData(new GameLevelModel { level = 0, rowCount = 10, columnCount = 10, gameCellDatas = cells, targetScore = 800 });
        game.wait(1);
        game.run("click GamingRedbagInfoDialog.onCloseClicked");
        game.run("tap 0 0");
        game.untilShown("dialog: GamepassRedbagTipsDialog");
    }

    /// <summary>
    /// Reads the balance from the server's stored account, reloaded on each call, so it reflects
    /// what the server recorded rather than what the screen shows.
    /// </summary>
    private static int point(TestGame game)
    {
        return game.account.point;
    }

    [Fact]
    public void theDailyPacketIsClaimedIntoTheBalanceWithABanner()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        // A claim of 0.5 yuan should appear in three places: the balance text in the claim dialog,
        // a native ad event recorded as a string on the account, and 500 points once the dialog is
        // closed.
        game.run("click DailyRedbagInfoDialog.OnGetClicked");
        game.untilShown("txtYue: 当前余额:0.5元");
        game.until(() => game.account.ads.Contains("native daily_random"));
        Assert.Contains("ad: banner", game.output.ToString());
        Assert.Contains("txtRedbagMoney: 0.5元", game.show());
        game.run("click RedbagInThePocketDialog.OnCloseClicked");
        game.untilShown("textMoney: 0.5元");
        Assert.Equal(500, point(game));
    }

    [Fact]
    public void closingTheDailyPacketClaimsNothing()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        // Closing without claiming leaves the balance at 0 and keeps the packet with reCode novice
        // in the account's list.
        game.run("click DailyRedbagInfoDialog.onCloseClicked");
        game.wait(1);
        Assert.DoesNotContain("dialog:", game.show());
        Assert.Equal(0, point(game));
        Assert.Contains(game.account.packets, p => p.reCode == "novice");
    }

    [Fact]
    public void aRefusedClaimShowsTheFailureToast()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        // Emptying the server-side packet list before the click leaves the claim with no packet on
        // the server, so the failure toast appears and the pocket dialog does not.
        game.edit(user => user.packets.Clear());
        game.run("click DailyRedbagInfoDialog.OnGetClicked");
        game.until(() => game.output.ToString().Contains("toast: 领取红包失败"));
        Assert.DoesNotContain("RedbagInThePocketDialog", game.show());
    }

    [Fact]
    public void theLevelPassPacketPlaysAVideoThenClaimsAndOpensTheNextLevel()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        // Backdating the install by three days (3 × 24 × 3600 × 1000 = 259,200,000 ms) and setting
        // the last rewarded-video init day to -1 prepare the state behind the IPU{3} line checked
        // in the log below.
        Prefmanager.get().setInstallTimeStamp(Timestamp.GetTimeStamp() - 3L * 24 * 3600 * 1000);
        Prefmanager.get().setLastRewardedVideoInitAtDay(-1);
        game.run("click DailyRedbagInfoDialog.onCloseClicked");
        winLevelOne(game);
        // The remaining-count text shows 10 before the claim, and the account's remainCount is 9
        // after it.
        Assert.Contains("今日红包剩余 10 个", game.show());
        game.run("click GamepassRedbagTipsDialog.OnOpenClicked");
        game.untilShown("dialog: RedbagInThePocketDialog");
        // 0.21 yuan becomes 210 points. displayState True in the log is the reward flag, which the
        // failure theory below expects to be False.
        Assert.Contains("txtRedbagMoney: 0.21元", game.show());
        Assert.Equal(210, point(game));
        Assert.Equal(9, game.account.remainCount);
        Assert.Contains("displayState,value:True", game.log);
        string output = game.output.ToString();
        // The rewarded video must be requested before the fight music pauses. The last pause must
        // also come before the last play, so the music is running again after the video.
        Assert.True(output.IndexOf("ad: RewardedVideoAd") < output.IndexOf("sound: pause fightAudioClip"));
        Assert.True(output.LastIndexOf("sound: pause fightAudioClip") < output.LastIndexOf("sound: play fightAudioClip"));
        Assert.Contains("IPU_RewardVideo IPU{3}", game.log);
        Assert.Single(game.log.Split('\n'), line => line.Contains("[ShowRewardedVideo]"));
        // After the claim the game moves on to level 2, and the server adds a packet for stage 2.
        game.untilShown("第2关");
        game.until(() => game.account.packets.Any(p => p.stage == 2));
    }

    [Fact]
    public void closingTheLevelPassPacketShowsAnInterstitialAndClaimsNothing()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        game.run("click DailyRedbagInfoDialog.onCloseClicked");
        winLevelOne(game);
        game.run("click GamepassRedbagTipsDialog.OnCloseClicked");
        // Closing instead records an interstitial event with the stage number on the account and
        // shows an interstitial. The game then moves on to level 2 with the balance still 0.
        game.until(() => game.account.ads.Contains("ge Stage:1"));
        Assert.Contains("ad: InterstitialAd", game.output.ToString());
        game.untilShown("第2关");
        Assert.Equal(0, point(game));
        game.until(() => game.account.packets.Any(p => p.stage == 2));
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void aLevelPassVideoThatFailsOrClosesEarlyClaimsWithoutTheRewardFlag(bool failLoads, bool closeEarly)
    {
        using TestGame game = new TestGame();
        // Each case ends the video without its reward: the first fails the load and the second
        // closes it early. The claim still goes through at the single 0.21 yuan (210 points), with
        // displayState False in the log.
        TaurusXAds.testFailLoads = failLoads;
        TaurusXAds.testCloseBeforeReward = closeEarly;
        game.toGameScreen();
        game.run("click DailyRedbagInfoDialog.onCloseClicked");
        winLevelOne(game);
        game.run("click GamepassRedbagTipsDialog.OnOpenClicked");
        game.untilShown("dialog: RedbagInThePocketDialog");
        Assert.Contains("displayState,value:False", game.log);
        Assert.Equal(210, point(game));
    }

    /// <summary>
    /// Five scoring taps fill the in-game packet (configVerC is 5) and open its dialog.
    /// </summary>
    private static void fillInGamePacket(TestGame game)
    {
        game.toGameScreen();
        game.run("click DailyRedbagInfoDialog.onCloseClicked");
        for (int i = 0; i < 5; i++)
        {
            // The step counter is raised directly rather than by tapping, so the board layout does
            // not matter before checkGamingRewarded runs.
            DataManager.get().incCurrentStep();
        }
        game.find<FightWindowController>().checkGamingRewarded();
        game.untilShown("dialog: GamingRedbagInfoDialog");
        Assert.Contains("txtMoney: 0.11", game.show());
    }

    [Fact]
    public void theInGamePacketFillsWithScoringTaps()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        game.run("click DailyRedbagInfoDialog.onCloseClicked");
        GamingRedbag widget = game.find<GamingRedbag>();
        // Reads the ten rows printed after the board: line and drops each row's two-character
        // prefix. rows[9 - r] is tapped as row r, so the printed rows run from row 9 down to row
        // 0.
        string[] rows = game.show().Split('\n').SkipWhile(l => l != "board:").Skip(1).Take(10).Select(l => l.Substring(2)).ToArray();
        // Finds the lowest row r whose first cell matches the one above it; for example, r = 0
        // when the last two printed rows start with the same colour. Range 0..8 keeps 8 - r in
        // bounds, and First throws if the seeded board has no such pair.
        int row = Enumerable.Range(0, 9).First(r => rows[9 - r][0] == rows[8 - r][0]);
        game.run("tap 0 " + row);
        game.wait(1);
        // One scoring tap grows the packet's mask to a height of 40.
        Assert.Equal(40f, widget.maskRectTransform.sizeDelta.y);
    }

    [Fact]
    public void theInGamePacketIsClaimedOnce()
    {
        using TestGame game = new TestGame();
        fillInGamePacket(game);
        // A single claim pays the 0.11 yuan shown in the dialog, which is 110 points.
        game.run("click GamingRedbagInfoDialog.OnGetClicked");
        game.untilShown("dialog: RedbagInThePocketDialog");
        Assert.Contains("txtRedbagMoney: 0.11元", game.show());
        Assert.Equal(110, point(game));
    }

    [Fact]
    public void theInGamePacketIsDoubledAfterAVideo()
    {
        using TestGame game = new TestGame();
        fillInGamePacket(game);
        // The double claim plays a rewarded video first and then pays twice the amount: 0.22 yuan,
        // or 220 points.
        game.run("click GamingRedbagInfoDialog.OnGetDoubleClicked");
        game.untilShown("dialog: RedbagInThePocketDialog");
        Assert.Contains("txtRedbagMoney: 0.22元", game.show());
        Assert.Equal(220, point(game));
    }

    [Theory]
    [InlineData(true, false, "toast: 网络异常，领取不翻倍红包.")]
    [InlineData(false, true, "toast: 翻倍失败，领取不翻倍红包.")]
    public void anInGameVideoThatFailsOrClosesEarlyFallsBackToTheSingleClaim(bool failLoads, bool closeEarly, string toast)
    {
        using TestGame game = new TestGame();
        // A failed load and an early close each fall back to the single 0.11 yuan claim, and each
        // case has its own toast.
        TaurusXAds.testFailLoads = failLoads;
        TaurusXAds.testCloseBeforeReward = closeEarly;
        fillInGamePacket(game);
        game.run("click GamingRedbagInfoDialog.OnGetDoubleClicked");
        game.untilShown("dialog: RedbagInThePocketDialog");
        Assert.Contains(toast, game.output.ToString());
        Assert.Contains("txtRedbagMoney: 0.11元", game.show());
        Assert.Equal(110, point(game));
    }

    private class CountingListener : OnFullScreenLoadListener
    {
        /// <summary>
        /// Counts only successful loads; the other callbacks do nothing.
        /// </summary>
        public int loaded;
        public void onFullscreenLoaded(FullscreenAdLoader loader) => loaded++;
        public void onFullscreenLoadFailure(FullscreenAdLoader loader, int errorCode) { }
        public void onFullscreenAdShowd(FullscreenAdLoader loader) { }
        public void onFullscreenAdDismissed(FullscreenAdLoader loader) { }
        public void onFullscreenAdClicked(FullscreenAdLoader loader) { }
    }

    [Fact]
    public void aReloadedInterstitialCallsItsListenerOnceAndAReprepareIsNotLoaded()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        CountingListener listener = new CountingListener();
        FullscreenAdLoader loader = new FullscreenAdLoader();
        loader.InitAd();
        // The first load must call onFullscreenLoaded once, and loading the same loader again must
        // add exactly one more call. The half-second wait gives any duplicate callback time to
        // arrive before the count is checked against 2.
        loader.LoadAd(listener);
        game.until(() => listener.loaded == 1);
        loader.LoadAd(listener);
        game.until(() => listener.loaded >= 2);
        game.wait(0.5f);
        Assert.Equal(2, listener.loaded);

        FullScreenBeforeNextLevel beforeNextLevel = new FullScreenBeforeNextLevel();
        beforeNextLevel.Prepare();
        game.until(() => beforeNextLevel.IsLoaded());
        // A second Prepare after the ad has loaded starts over, so IsLoaded is false right after
        // it.
        beforeNextLevel.Prepare();
        Assert.False(beforeNextLevel.IsLoaded());
    }

    [Fact]
    public void adScenesKeepAReadyAdAndReloadAUsedOne()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        FullscreenAdScene fullscreen = new FullscreenAdScene();
        // prepare starts a load. While an ad is ready, a repeat prepare keeps the same loader.
        // Once that ad is reported shown, prepare swaps in a new loader that has not loaded yet.
        fullscreen.prepare();
        Assert.True(fullscreen.isLoading());
        game.until(() => fullscreen.isLoaded());
        FullscreenAdLoader loaded = fullscreen.getFullscreenAdLoader();
        fullscreen.prepare();
        Assert.Same(loaded, fullscreen.getFullscreenAdLoader());
        fullscreen.onFullscreenAdShowd(loaded);
        fullscreen.prepare();
        Assert.NotSame(loaded, fullscreen.getFullscreenAdLoader());
        Assert.False(fullscreen.isLoaded());

        RewardedAdScene rewarded = new RewardedAdScene();
        rewarded.prepare();
        game.until(() => rewarded.isLoaded());
        RewardedVideoAdLoader video = rewarded.GetRewardedVideoAd();
        rewarded.prepare();
        Assert.Same(video, rewarded.GetRewardedVideoAd());
        // After a rewarded video is shown and dismissed, the scene drops it, GetRewardedVideoAd
        // returns null, and the next prepare starts loading again.
        rewarded.onRewardedVideoShown(video);
        rewarded.onRewardedVideoDismissed(video);
        Assert.Null(rewarded.GetRewardedVideoAd());
        rewarded.prepare();
        Assert.True(rewarded.isLoading());

        // With loads forced to fail, the scene stops loading without ever being loaded. until
        // fails the test if loading never ends within its timeout.
        TaurusXAds.testFailLoads = true;
        RewardedAdScene failing = new RewardedAdScene();
        failing.prepare();
        game.until(() => !failing.isLoading());
        Assert.False(failing.isLoaded());
    }

    [Fact]
    public void theDayDiffCountsCalendarDaysBetweenMillisecondTimestamps()
    {
        // With the install at noon UTC, one hour later is the same day (0), 24 hours later is 1
        // and 30 days later is 30.
        long install = new DateTimeOffset(2026, 3, 1, 12, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        Assert.Equal(0, Timestamp.GetDayDiff(install, install + 3600 * 1000));
        Assert.Equal(1, Timestamp.GetDayDiff(install, install + 24L * 3600 * 1000));
        Assert.Equal(30, Timestamp.GetDayDiff(install, install + 30L * 24 * 3600 * 1000));
    }
}
