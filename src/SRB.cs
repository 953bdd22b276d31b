/// <summary>
/// 红包信息，包含红包的改版文本
/// </summary>
public class SRB
{
    /// <summary>
    /// May be null if the reply omits it; check before use.
    /// </summary>
    public RB reInfo;
    public string text;
}
