/*
 * Defines and implements the score rules for a board. The view reports how many tiles a click
 * removed, and the presenter adds points to the level model and tells the view which message,
 * progress and score to show. At game end it picks success or failure. Attach and
 * setGameLevelModel must be called before onGameCellDismissed or onGameEnd.
 */
using UnityEngine;

public interface GamePanelPresenter
{
    void Attach(GamePanelView gamePanelView);

    void setGameLevelModel(GameLevelModel gameLevelModel);

    void setAmazingCount(int amazingCount);

    void setBestInTheWorldCount(int bestInTheWorldCount);

    void onGameCellDismissed(int count);

    void onClickedErrorCell();

    void onGameEnd();
}

public class GamePanelPresenterImpl : GamePanelPresenter
{
    private GameLevelModel _gameLevelModel;

    private GamePanelView _gamePanelView;

    private int _amazingCount;

    private int _bestInTheWorldCount;

    public void Attach(GamePanelView gamePanelView) { _gamePanelView = gamePanelView; }

    public void setGameLevelModel(GameLevelModel gameLevelModel) { _gameLevelModel = gameLevelModel; }

    public void setAmazingCount(int amazingCount) { this._amazingCount = amazingCount; }

    public void setBestInTheWorldCount(int bestInTheWorldCount) { this._bestInTheWorldCount = bestInTheWorldCount; }

    public void onGameCellDismissed(int count)
    {
        //score  for one item is calculated by its order
        int score = 0;
        // The i-th tile is worth 10·i+5, so n tiles give 5·n². For example, 4 tiles score
        // 5+15+25+35 = 80.
        for (int i = 0; i < count; i++)
        {
            score += i * 10 + 5;
        }

        LogUtils.Log("onGameCellDismissed score:" + score);
        int targetScore = this._gameLevelModel.targetScore;

        this._gameLevelModel.currentScore += score;
        //cur score has been updated

        //1. Game Score UI -- continue similar games
        if (count >= _bestInTheWorldCount)
        {
            // The larger threshold is tested first, so a group that meets both counts gets only
            // the best-in-world message.
            this._gamePanelView.onBestInTheWorldScore(_gameLevelModel.currentScore >= targetScore &&
                                                      !_gameLevelModel.showScoreSuccess);
        }
        else if (count >= this._amazingCount)
        {
            this._gamePanelView.onAmazingScore(_gameLevelModel.currentScore >= targetScore &&
                                               !_gameLevelModel.showScoreSuccess);
        }
        else
        {
            //normal score ui
            this._gamePanelView.onScoreUpdated(score, _gameLevelModel.currentScore >= targetScore &&
                                                      !_gameLevelModel.showScoreSuccess);
        }

        // Setting the flag after the messages makes their reach-target argument true only on the
        // click that first meets the target; later clicks pass false.
        if (_gameLevelModel.currentScore >= targetScore)
        {
            _gameLevelModel.showScoreSuccess = true;
        }

        //2. Game Score UI -- Update Progress
        float progress = this._gameLevelModel.currentScore * 1.0f / this._gameLevelModel.targetScore;
        LogUtils.Log("onGameCellDismissed progress:" + progress);
        // Progress goes past 1 once the score passes the target.
        this._gamePanelView.updateProgress(progress);
        this._gamePanelView.updateCurrentScore(this._gameLevelModel.currentScore);

        //3. Game notify fragment the score has been updated, Game may have success status.
        _gamePanelView.onScoreUpdate4Logic(this._gameLevelModel.currentScore);
    }

    public void onClickedErrorCell()
    {
    }

    public void onGameEnd()
    {
        //分两种情况，一：达到了分数要求，消除了足够的格子，二：消除格子，然后检查 不存在相同的两个格子
        LogUtils.Log("onGameEnd....");
        if (_gamePanelView != null)
        {
            // Equality counts as success; for example, 300 against a target of 300 succeeds.
            if (_gameLevelModel.currentScore >= _gameLevelModel.targetScore)
            {
                _gamePanelView.onLevelSuccess();
            }
            else
            {
                _gamePanelView.onLevelFailure();
            }
        }
    }
}
