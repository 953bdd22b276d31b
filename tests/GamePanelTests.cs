using System.Collections.Generic;
using Xunit;

public class GamePanelTests
{
    private class RecordingView : GamePanelView
    {
        public List<string> calls = new List<string>();
        public void onAmazingScore(bool reachTargetScore) => calls.Add("amazing " + reachTargetScore);
        public void onBestInTheWorldScore(bool reachTargetScore) => calls.Add("best " + reachTargetScore);
        public void onScoreUpdated(int score, bool reachTargetScore) => calls.Add("score " + score + " " + reachTargetScore);
        public void onScoreUpdate4Logic(int score) => calls.Add("logic " + score);
        public void onLevelSuccess() => calls.Add("success");
        public void onLevelFailure() => calls.Add("failure");
        public void boomAll() => calls.Add("boom");
        public void updateProgress(float progress) => calls.Add("progress " + progress);
        public void updateCurrentScore(int score) => calls.Add("current " + score);
    }

    [Fact]
    public void aClearedGroupScoresFiveThenTenMorePerCell()
    {
        using TestGame game = new TestGame();
        RecordingView view = new RecordingView();
        GamePanelPresenterImpl presenter = new GamePanelPresenterImpl();
        presenter.Attach(view);
        presenter.setAmazingCount(6);
        presenter.setBestInTheWorldCount(9);
        presenter.setGameLevelModel(new GameLevelModel { targetScore = 1000 });
        presenter.onGameCellDismissed(2);
        presenter.onGameCellDismissed(3);
        Assert.Contains("score 20 False", view.calls);
        Assert.Contains("score 45 False", view.calls);
        Assert.Contains("logic 65", view.calls);
    }
}
