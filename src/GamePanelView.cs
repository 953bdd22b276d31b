/// <summary>
/// Panel view callbacks that mirror the listener's score and level events using a
/// reach-target-score flag, plus boomAll, a float progress update and a current score update.
/// </summary>
public interface GamePanelView
{
    public void onAmazingScore(bool reachTargetScore);
    public void onBestInTheWorldScore(bool reachTargetScore);
    public void onScoreUpdated(int score, bool reachTargetScore);
    //注意logic层更新(两者延后问题)
    public void onScoreUpdate4Logic(int score);
    public void onLevelSuccess();
    public void onLevelFailure();
    public void boomAll();
    public void updateProgress(float progress);
    public void updateCurrentScore(int score);
}
