/*
 * Holds per-level settings (level number, score, panel background) that LitJson builds from server
 * JSON and can write back as JSON. parse and toJson are plain LitJson round trips, and
 * Base64Decode unwraps text that was base64-encoded twice.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 每个关卡的数据
/// </summary>
public class GameLevelData
{
    public int level { get; set; }
    public int score { get; set; }
    public string gpanel_bg { get; set; }
}

/// <summary>
/// 服务器返回的数据集合
/// </summary>
public class GameData
{
    public string configVer = "1.0";
    public int configVerC = 0;
    public List<GameLevelData> gameLevelDatas { get; set; }

    public static GameData parse(string gameLevelData)
    {
        return JsonMapper.ToObject<GameData>(gameLevelData);
    }

    public string toJson()
    {
        return JsonMapper.ToJson(this);
    }

    public bool isVersionMatch()
    {
        return true;
    }

    public static string Base64Decode(string str)
    {
        byte[] bytes = System.Convert.FromBase64String(str);
        // This is the second pass: the first decode yields base64 text, so "WVE9PQ==" gives the
        // text "YQ==", which decodes here to the bytes of "a".
        bytes = System.Convert.FromBase64String(System.Text.Encoding.Default.GetString(bytes));
        return System.Text.Encoding.Default.GetString(bytes);
    }
}
