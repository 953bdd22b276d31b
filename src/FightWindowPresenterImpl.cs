/*
 * Builds a level model and turns game panel events into calls on the attached view.
 * initGamePanelData fills a row-by-column grid with random cell types. It takes the target score
 * from the level's game data and the starting score from the saved last-level score, then hands
 * the model to the view. Score updates save the current score, advance the gaming red bag step
 * count and keep the high score. Each view call is skipped when no view is attached.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightWindowPresenterImpl:FightWindowPresenter,GamePanelListener
{
    private FightWindowView _fightWindowView;
    private int _currentLevel;
    /// <summary>
    /// Keeps showLevelSuccess to once per level; initGamePanelData resets it.
    /// </summary>
    private bool _isTipsLevelSuccess;
    
    public void attach(FightWindowView fightWindowView)
    {
        this._fightWindowView = fightWindowView;
    }

    public void initGamePanelData(int row, int column,int level)
    {
        this._currentLevel = level;
        _isTipsLevelSuccess = false;
        List<GameCellData> gameCellDatas = new List<GameCellData>();
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {
                // Random.Range with ints excludes the upper bound, so types run from 0 to 4.
                int type = Random.Range(0, 5);
                GameCellData gameCellData = new GameCellData(i, j, type);
                gameCellDatas.Add(gameCellData);
            }
        }

        GameData gameData = DataManager.get().GetGameData();
        GameLevelModel gameLevelModel = new GameLevelModel();
        gameLevelModel.level = level;
        gameLevelModel.columnCount = column;
        gameLevelModel.rowCount = row;
        gameLevelModel.gameCellDatas = gameCellDatas;
        // Throws if level has no entry in gameLevelDatas.
        gameLevelModel.targetScore =gameData.gameLevelDatas[level].score;
        
        // The saved score from the previous level is carried in, so the score adds up across
        // levels.
        gameLevelModel.currentScore = Prefmanager.get().getLastLevelScore();
        if (_fightWindowView != null)
        {
            _fightWindowView.bindGameCellData(gameLevelModel);
        }


    }

    public int getCurrentLevel()
    {
        return _currentLevel;
    }

    public void onAmazingScore(bool reachTargetScore)
    {
        if (_fightWindowView != null)
        {
            if (reachTargetScore)
            {
                _fightWindowView.showReachedScore();
            }
            else
            {
                _fightWindowView.showAmazing();
            }
        }
    }

    public void onBestInTheWorldScore(bool reachTargetScore)
    {
        if (_fightWindowView != null)
        {
            if (reachTargetScore)
            {
                _fightWindowView.showReachedScore();
            }
            else
            {
                _fightWindowView.showBestInTheWorld();
            }
        }
    }

    public void onLevelFailure()
    {
        if (_fightWindowView != null)
        {
            _fightWindowView.showLevelFailure();
        }
    }

    public void onLevelSuccess()
    {
        if (_fightWindowView != null && !_isTipsLevelSuccess)
        {
            _isTipsLevelSuccess = true;
            _fightWindowView.showLevelSuccess();
        }
    }

    /// <summary>
    /// The order matters: the step is incremented before checkGamingRewarded reads it. The high
    /// score changes only when the new score is strictly higher.
    /// </summary>
    public void onScoreUpdate4Logic(int score)
    {
        Prefmanager.get().setCurrentScore(score);
        DataManager.get().incCurrentStep();
        if (_fightWindowView != null)
        {
            _fightWindowView.checkGamingRewarded();
        }
        int highScore = Prefmanager.get().getHighScore();
        if (score > highScore)
        {
            Prefmanager.get().setHighScore(score);
            if (_fightWindowView != null)
            {
                _fightWindowView.updateHighscore();
            }
        }
        Player.getPlayer().sendEvent(Event.MainPage_GameStep_Click);
    }

    public void onScoreUpdated(int score, bool reachTargetScore)
    {
        if (_fightWindowView != null)
        {
            if (reachTargetScore)
            {
                _fightWindowView.showReachedScore();
            }
        }
    }
}
