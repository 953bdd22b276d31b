/// <summary>
/// Presenter that takes a fight window view and builds panel data from row, column and level.
/// </summary>
public interface FightWindowPresenter 
{
    public void attach(FightWindowView fightWindowView);
    public void initGamePanelData(int row, int column, int level);
}
