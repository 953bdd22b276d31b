/*
 * Tests the game panel presenter and the cell flood fill apart from the full game. A recording
 * view turns each presenter callback into a line of text, so the tests can assert on scores,
 * praise and the end-of-level result in the order they arrive. The flood-fill test builds a 3×3
 * grid of cells and checks which ones join the first cell's group.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class GamePanelTests
{
    /// <summary>
    /// Each callback becomes one string carrying its arguments, so order and values can be checked
    /// with plain list asserts.
    /// </summary>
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

    /// <summary>
    /// The presenter as GamePanelController sets it up (6 cells amazing, 9 best in the world).
    /// </summary>
    private static GamePanelPresenterImpl presenter(RecordingView view, GameLevelModel model)
    {
        GamePanelPresenterImpl presenter = new GamePanelPresenterImpl();
        presenter.Attach(view);
        presenter.setAmazingCount(6);
        presenter.setBestInTheWorldCount(9);
        presenter.setGameLevelModel(model);
        return presenter;
    }

    [Fact]
    public void aClearedGroupScoresFiveThenTenMorePerCell()
    {
        using TestGame game = new TestGame();
        RecordingView view = new RecordingView();
        GamePanelPresenterImpl presenter = GamePanelTests.presenter(view, new GameLevelModel { targetScore = 1000 });
        // Cell i of a group (counting from 0) scores 5 + 10i, so a group of n scores 5n². Two
        // cells give 5 + 15 = 20, three give 5 + 15 + 25 = 45, and the logic callback carries the
        // running total of 65.
        presenter.onGameCellDismissed(2);
        presenter.onGameCellDismissed(3);
        Assert.Contains("score 20 False", view.calls);
        Assert.Contains("score 45 False", view.calls);
        Assert.Contains("logic 65", view.calls);
    }

    [Fact]
    public void praiseFollowsTheGroupSizeAndTheTargetIsReportedOnce()
    {
        using TestGame game = new TestGame();
        RecordingView view = new RecordingView();
        GameLevelModel model = new GameLevelModel { targetScore = 700 };
        GamePanelPresenterImpl presenter = GamePanelTests.presenter(view, model);
        // The running totals are 125 after five cells, 305 after six (+180), 710 after nine
        // (+405), which passes the 700 target, and then 1115. Groups of 6 and 9 give praise but no
        // score line, and only the group that crosses the target passes true.
        presenter.onGameCellDismissed(5);
        presenter.onGameCellDismissed(6);
        presenter.onGameCellDismissed(9);
        presenter.onGameCellDismissed(9);
        Assert.Equal(new[] { "score 125 False", "amazing False", "best True", "best False" }, view.calls.FindAll(c => !c.StartsWith("progress") && !c.StartsWith("current") && !c.StartsWith("logic")));
        presenter.onGameEnd();
        Assert.Equal("success", view.calls[view.calls.Count - 1]);
        // Dropping the model's score to 699 turns the same call into a failure, so the result
        // depends on the model's current score against its target.
        model.currentScore = 699;
        presenter.onGameEnd();
        Assert.Equal("failure", view.calls[view.calls.Count - 1]);
    }

    [Fact]
    public void theFloodFillTakesSameColouredNeighboursButNotDiagonals()
    {
        using TestGame game = new TestGame();
        // Reading by rows, indices 0, 1, 4, 5 and 8 hold colour 1 and touch edge to edge. Index 6
        // is also colour 1, but it meets that group only at a corner of index 4.
        int[,] colours = { { 1, 1, 2 }, { 2, 1, 1 }, { 1, 2, 1 } };
        List<GameCell> cells = new List<GameCell>();
        for (int row = 0; row < 3; row++)
        {
            for (int column = 0; column < 3; column++)
            {
                GameCell cell = UnityEngine.Engine.prefab(new UnityEngine.GameObject("cell")).AddComponent<GameCell>();
                cell.bindGameCellData(new GameCellData(row, column, colours[row, column]));
                cells.Add(cell);
            }
        }
        List<GameCell> group = new List<GameCell> { cells[0] };
        GameCell.findSameSeries(GameCell.buildArray(cells, 3, 3), 3, 3, cells[0], group);
        Assert.Equal(new[] { 0, 1, 4, 5, 8 }, group.ConvertAll(c => cells.IndexOf(c)).OrderBy(i => i).ToArray());
    }
}
