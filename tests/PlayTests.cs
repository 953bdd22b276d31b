/*
 * Plays the game end to end through TestGame. Scripted taps, clicks and waits drive it, and the
 * text from show() is read for the board, scores and open dialogs, with Prefmanager checked for
 * what is saved. Most tests start from a hand-made 10×10 board with a target of 800, built by
 * withBoard. They cover clearing, falling cells, closing up emptied columns to the left, success,
 * failure, restarting, the progress bar and the level background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// The game screen with the daily packet closed, and a board of the given colours on level 1.
    /// </summary>
    private static TestGame withBoard(Func<int, int, int> colour, Action<GameServer.Account> account = null)
    {
        TestGame game = new TestGame(account);
        game.toGameScreen();
        game.run("click DailyRedbagInfoDialog.onCloseClicked");
        game.find<GamePanelController>().boomAll();
        game.wait(1);
        List<GameCellData> cells = new List<GameCellData>();
        for (int row = 0; row < 10; row++)
        {
            for (int column = 0; column < 10; column++)
            {
                cells.Add(new GameCellData(row, column, colour(column, row)));
            }
        }
        game.find<FightWindowController>().bindGameCellData(new GameLevelModel { level = 0, rowCount = 10, columnCount = 10, gameCellDatas = cells, targetScore = 800 });
        game.wait(1);
        return game;
    }

    /// <summary>
    /// No two neighbours share a colour, but for column 0, which is all blue.
    /// </summary>
    private static int stripes(int column, int row)
    {
        // Odd columns alternate colours 1 and 2 by row, and even columns alternate 3 and 4, so no
        // two neighbours match. For example, column 3 gives 1 on row 0 and 2 on row 1, and column
        // 4 gives 3 and 4.
        return column == 0 ? 0 : (column % 2 == 1 ? 1 : 3) + row % 2;
    }

    private static string[] board(TestGame game)
    {
        // Keeps the ten lines after the board: header, top row first, and drops the first two
        // characters of each line. Character c of rows[i] is therefore column c of row 9 - i.
        return game.show().Split('\n').SkipWhile(l => l != "board:").Skip(1).Take(10).Select(l => l.Substring(2)).ToArray();
    }

    [Fact]
    public void playingLevelOneToAWinOpensLevelTwoAndSurvivesARestart()
    {
        using TestGame game = new TestGame(user => user.remainCount = 0);
        game.untilShown("第1关");
        game.wait(0.5f);
        string[] rows = board(game);
        // Since rows[9 - r] is row r, this finds the lowest row whose leftmost cell matches the
        // one above it, giving a pair to tap.
        int row = Enumerable.Range(0, 10).First(r => rows[9 - r][0] == rows[9 - r - 1][0]);
        game.run("tap 0 " + row);
        game.wait(1);
        Assert.Contains("textScore: 最佳:", game.show());
        // The smallest clearable group, two cells, scores 20.
        Assert.True(Prefmanager.get().getCurrentScore() >= 20);
        // Keeps tapping any cell that has a same-coloured neighbour until the success popup shows,
        // closing GamingRedbagInfoDialog each round. The assert fails if no such cell is left.
        while (!game.show().Contains("popup: LevelSuccess"))
        {
            game.run("click GamingRedbagInfoDialog.onCloseClicked");
            GameCell cell = Engine.sceneObjects().Select(o => o.GetComponent<GameCell>()).Where(c => c != null && !c.isDestroy())
                .FirstOrDefault(c => GameCellSame(c));
            Assert.True(cell != null, "stuck below the target:\n" + game.show());
            game.run("tap " + cell.GetGameCellData().x + " " + cell.GetGameCellData().y);
            game.wait(1);
        }
        game.untilShown("第2关");
        game.wait(1);
        Assert.Contains("textTargetScore: 1650", game.show());
        Assert.Equal(1, Prefmanager.get().getLastLevel());
        int score = Prefmanager.get().getLastLevelScore();
        Assert.True(score >= 800);

        game.start();
        game.untilShown("第2关");
        game.wait(1);
        // After the restart, the saved level and score must come back.
        Assert.Contains("textScore: " + score, game.show());
    }

    private static bool GameCellSame(GameCell cell)
    {
        // True when the flood fill from this cell over the live cells finds at least one
        // same-coloured neighbour.
        List<GameCell> cells = Engine.sceneObjects().Select(o => o.GetComponent<GameCell>()).Where(c => c != null && !c.isDestroy()).ToList();
        List<GameCell> group = new List<GameCell> { cell };
        GameCell.findSameSeries(GameCell.buildArray(cells, 10, 10), 10, 10, cell, group);
        return group.Count >= 2;
    }

    [Fact]
    public void aLoneCellClearsNothingAndLeavesTheBoardUnlocked()
    {
        using TestGame game = withBoard(stripes);
        string[] before = board(game);
        // Cell (5, 5) has no same-coloured neighbour under stripes, so the board must not change.
        // The next tap, on the blue column, then shows that taps still work.
        game.run("tap 5 5");
        game.wait(1);
        Assert.Equal(before, board(game));
        game.run("tap 0 3");
        game.wait(1);
        Assert.StartsWith("PY", board(game)[0]);
    }

    [Fact]
    public void aClearedColumnClosesToTheLeftAndAStuckBoardBelowTheTargetFails()
    {
        using TestGame game = withBoard(stripes);
        game.run("tap 0 0");
        game.wait(1);
        string[] rows = board(game);
        // The blue column scores 5 × 10² = 500, and the columns to its right move one place left,
        // leaving column 9 empty. No neighbours match after that, so the board is stuck below 800
        // and the failure dialog follows.
        Assert.Equal("PYPYPYPYP.", rows[0]);
        Assert.Equal("GRGRGRGRG.", rows[9]);
        GameCell moved = Engine.tree(game.find<GamePanelController>().gameObject).Select(o => o.GetComponent<GameCell>()).Where(c => c != null).First(c => !c.isDestroy() && c.GetGameCellData().x == 0 && c.GetGameCellData().y == 0);
        Assert.Equal(50f, moved.rectTrans.localPosition.x);
        Assert.Equal(50f, moved.rectTrans.localPosition.y);
        game.untilShown("dialog: LevelFailureWidget");
        Assert.Equal(500, Prefmanager.get().getCurrentScore());
    }

    [Fact]
    public void aPairJoinedByTheLeftShiftKeepsTheLevelGoing()
    {
        using TestGame game = withBoard((column, row) => column == 5 ? 0 : stripes(column + 2, row));
        // Column 5 is blue, and columns 4 and 6 both hold colours 3 and 4 by row. Once column 5 is
        // cleared and column 6 moves left, they meet side by side and form pairs.
        game.run("tap 5 0");
        game.wait(2);
        Assert.Equal("YPYPYYPYP.", board(game)[0]);
        Assert.DoesNotContain("LevelFailureWidget", game.show());
    }

    [Fact]
    public void theProgressBarStartsFromAnInstantSetAndAnInstantSetStopsTheAnimation()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        ProgressBar bar = game.find<ProgressBar>();
        // Ten 0.05 s steps must take the bar from the instantly set half to the full 400 width.
        bar.setProgressWithoutAnimation(0.5f);
        bar.setProgress(1);
        float widest = 0;
        for (int i = 0; i < 10; i++)
        {
            Engine.step(0.05f);
            widest = Math.Max(widest, bar.rectTransformUIImageFG.sizeDelta.x);
        }
        Assert.Equal(400f, widest);
        bar.setProgress(0.5f);
        Engine.step(0.05f);
        // An instant set to 0 during an animation toward 0.5 must leave the width at 0 after
        // waiting.
        bar.setProgressWithoutAnimation(0);
        game.wait(1);
        Assert.Equal(0f, bar.rectTransformUIImageFG.sizeDelta.x);
    }

    [Fact]
    public void cellsAboveAClearedGroupDrop()
    {
        using TestGame game = withBoard((column, row) => column == 3 && row < 2 ? 0 : stripes(column, row));
        // The two blue cells in rows 0 and 1 of column 3 clear, and the eight cells above them
        // fall two rows, leaving the top two places empty.
        game.run("tap 3 1");
        game.wait(1);
        string[] rows = board(game);
        Assert.Equal("..PGPGPGPG", new string(rows.Select(r => r[3]).ToArray()));
        Assert.Equal("BPY.YPYPYP", rows[0]);
    }

    [Fact]
    public void anEmptiedBoardAtTheTargetSucceeds()
    {
        using TestGame game = withBoard((column, row) => 2);
        game.run("tap 4 4");
        game.untilShown("popup: LevelSuccess");
        // Clearing all 100 cells at once scores 5 × 100² = 50000.
        Assert.Equal(50000, Prefmanager.get().getCurrentScore());
        game.untilShown("dialog: GamepassRedbagTipsDialog");
    }

    [Fact]
    public void restartAfterAFailureStartsLevelOneFromZero()
    {
        using TestGame game = withBoard(stripes);
        Prefmanager.get().setLastLevel(4);
        Prefmanager.get().setLastLevelScore(4000);
        game.run("tap 0 0");
        game.untilShown("dialog: LevelFailureWidget");
        game.run("click LevelFailureWidget.btnRestar");
        game.wait(3);
        Assert.Contains("textScore: 0", game.show());
        Assert.Equal(0, Prefmanager.get().getLastLevel());
        Assert.Equal(0, Prefmanager.get().getLastLevelScore());
        Assert.Equal(0, Prefmanager.get().getCurrentScore());
    }

    [Fact]
    public void theLevelTextAndBackgroundFollowTheLevel()
    {
        using TestGame game = new TestGame();
        game.toGameScreen();
        FightWindowController fight = game.find<FightWindowController>();
        FightingGradientImage background = game.find<FightingGradientImage>();
        // The background's bottom colour is checked at levels 0, 15, 25, 35 and 45, each on one
        // channel. Level 15 is shown as 第16关, one more than the model's index.
        Assert.Equal(0.5058824f, background.GetColorBot().b);
        fight.updateLevelInfo(new GameLevelModel { level = 15 });
        Assert.Contains("第16关", game.show());
        Assert.Equal(0.627451f, background.GetColorBot().b);
        fight.updateLevelInfo(new GameLevelModel { level = 25 });
        Assert.Equal(0.73333335f, background.GetColorBot().b);
        fight.updateLevelInfo(new GameLevelModel { level = 35 });
        Assert.Equal(0.43137255f, background.GetColorBot().g);
        fight.updateLevelInfo(new GameLevelModel { level = 45 });
        Assert.Equal(0.77254903f, background.GetColorBot().g);
    }
}
