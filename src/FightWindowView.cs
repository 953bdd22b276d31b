/// <summary>
/// Fight window view that binds level model cells, shows score milestones and level outcomes, and
/// refreshes the high score.
/// </summary>
public interface FightWindowView
{
    public void bindGameCellData(GameLevelModel gameLevelModel);
    public void showAmazing();
    public void showBestInTheWorld();
    public void showReachedScore();
    public void showLevelFailure();
    public void showLevelSuccess();
    public void updateHighscore();
    public void checkGamingRewarded();
}
