/// <summary>
/// Receives the GameCell that was clicked.
/// </summary>
public interface OnItemClickListener
{
    public void onItemClicked(GameCell gameCell);
}
