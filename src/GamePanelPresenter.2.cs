public interface GamePanelPresenter 
{
    public void setGameLevelModel(GameLevelModel gameLevelModel);
    /// <summary>
    /// Takes a count, so one call can report several dismissed cells at once.
    /// </summary>
    public void onGameCellDismissed(int count);
    public void onClickedErrorCell();
    public void onGameEnd();
}
