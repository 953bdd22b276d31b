/// <summary>
/// Listener for game panel events: score milestones with a flag, score updates, level success or
/// failure, and a separate logic-side score update.
/// </summary>
public interface GamePanelListener
{
    public void onAmazingScore(bool showScoreSuccess);
    public void onBestInTheWorldScore(bool showScoreSuccess);
    public void onScoreUpdated(int score, bool showScoreSuccess);
    public void onLevelSuccess();
    public void onLevelFailure();
    public void onScoreUpdate4Logic(int score);
}
