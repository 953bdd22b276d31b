/// <summary>
/// Splash presenter that fetches a secret key, user info, daily and stage RB lists and level data,
/// or builds GameData from configuration.
/// </summary>
public interface SplashPresenter
{
    public void fetchSecretKey(string secretKey);
    public void fetchUserInfo();
    public void fetchDailyRedbag();
    public void fetchStageRedbag();
    public void fetchGameLevelData();
    public GameData gameDataFromConfiguration();
}
