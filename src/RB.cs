/// <summary>
/// 红包
/// </summary>
public class RB
{
    /// <summary>
    /// reCode is matched against these exact strings with case-sensitive Equals.
    /// </summary>
    public static string NOVICE = "novice";
    public static string GAMING = "inGame";
    public static string GAMEPASS = "gamePass";
    public static string DAILY = "daily";

    public int point { get; set; }
    public string reCode { get; set; }
    public string reId { get; set; }
    public int remainCount { get; set; }

    //isDaily
    public bool is4Daily()
    {
        // The constant is the receiver of Equals, so a null reCode returns false instead of
        // throwing; the other three checks work the same way.
        return DAILY.Equals(reCode);
    }

    //isNovice
    public bool is4Novice()
    {
        return NOVICE.Equals(reCode);
    }

    //isGameIng
    public bool is4Gaming()
    {
        return GAMING.Equals(reCode);
    }

    //isGamePass
    public bool is4GamePass()
    {
        return GAMEPASS.Equals(reCode);
    }

    public string getRedbagType()
    {
        // The checks run in a fixed order, and an unknown or null reCode gets the generic reward
        // label.
        if (is4Novice()) return "新手红包";
        if (is4Daily()) return "每日红包";
        if (is4Gaming()) return "游戏红包";
        if (is4GamePass()) return "过关红包";
        return "红包奖励";
    }
}
