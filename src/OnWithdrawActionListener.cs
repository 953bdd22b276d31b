/// <summary>
/// Notified when the withdraw view is shown and when it is dismissed.
/// </summary>
public interface OnWithdrawActionListener
{
   public void onWithdrawShow(); 
   public void onWithdrawDismiss();
}
