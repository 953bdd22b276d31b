/// <summary>
/// One parameterless callback reporting that the gaming step is OK.
/// </summary>
public interface OnGamingRedbagActionListener
{
    public void onGamingStepOk();
}
