/*
 * Persists game and account state in Unity PlayerPrefs through one lazily created shared instance.
 * Each value lives under a fixed key string. Objects (User, GameData, RB) are stored as LitJson
 * text and parsed on read, and the long install timestamp is stored as decimal text. Getters fall
 * back to different defaults when a key is absent: 0 or -1 for ints, null or empty for strings.
 * clear resets only part of the state.
 */
using LitJson;
using UnityEngine;

public class Prefmanager
{
    /// <summary>
    /// Stored data is found by these string values, not by the field names, so changing a string
    /// orphans whatever was saved under the old one.
    /// </summary>
    private static string KEY_STRING_DEVICEID = "KEY_STRING_DEVICEID";
    private static string KEY_STRING_USERINFO = "KEY_STRING_USERINFO";
    private static string KEY_STRING_GAMEDATA = "KEY_STRING_GAMEDATA";
    private static string KEY_INT_CURRENTSCORE = "KEY_INT_CURRENTSCORE";
    private static string KEY_INT_LASTLEVELSCORE = "KEY_INT_LASTLEVELSCORE";
    private static string KEY_INT_MOSTHIGHSCORE = "KEY_INT_MOSTHIGHSCORE";
    private static string KEY_INT_LASTLEVEL = "KEY_INT_LASTLEVEL";
    private static string KEY_STRING_SECRET_KEY = "KEY_STRING_SECRET_KEY";
    private static string KEY_STRING_COUNTRY = "KEY_STRING_COUNTRY";
    private static string KEY_STRING_LANGUAGE = "KEY_STRING_LANGUAGE";
    private static string KEY_STRING_SHARE_REDBAG = "KEY_STRING_SHARE_REDBAG";
    private static string KEY_LONG_LAST_FETCHGAMEDATA_TIME = "KEY_LONG_LAST_FETCHGAMEDATA_TIME";

    //渠道号
    private static string KEY_STRING_CHANNEL = "KEY_STRING_ABTEST_WHICH";

    private static string KEY_INT_VERSIONCODE = "KEY_INT_VERSIONCODE";

    private static string KEY_STRING_INSTALL_TIMESTAMP = "KEY_STRING_INSTALL_TIMESTAMP";
    private static string KEY_INT_LAST_REWARDED_VIDEO_INIT = "KEY_INT_LAST_REWARDED_VIDEO_INIT";
    private static string KEY_INT_LAST_FULLSCREEN_VIDEO_INIT = "KEY_INT_LAST_FULLSCREEN_VIDEO_INIT";

    //单例模式
    private static Prefmanager sInstance = null;

    /// <summary>
    /// The instance is created on the first call and returned unchanged on every later call.
    /// </summary>
    public static Prefmanager get()
    {
        if (sInstance == null)
        {
            sInstance = new Prefmanager();
        }

        return sInstance;
    }

    //构造函数私有化【禁止外部构造】
    private Prefmanager()
    {
    }

    /// <summary>
    /// 设备id
    /// </summary>
    /// <returns></returns>
    public string getDeviceId()
    {
        // This returns null when nothing is stored; after clear it returns the empty string
        // instead.
        return PlayerPrefs.GetString(KEY_STRING_DEVICEID, null);
    }

    public void setDeviceId(string deviceId)
    {
        PlayerPrefs.SetString(KEY_STRING_DEVICEID, deviceId);
    }

    public void setUserInfo(User user)
    {
        if (user != null)
        {
            string jsonData = JsonMapper.ToJson(user);
            PlayerPrefs.SetString(KEY_STRING_USERINFO, jsonData);
        }
        else
        {
            PlayerPrefs.SetString(KEY_STRING_USERINFO, null);
        }
    }

    public User getUserInfo()
    {
        // Only a null result counts as absent here, so any other stored string, empty included, is
        // handed to JsonMapper.
        string result = PlayerPrefs.GetString(KEY_STRING_USERINFO, null);
        if (result == null)
        {
            return null;
        }
        else
        {
            return JsonMapper.ToObject<User>(result);
        }
    }

    public void setGameData(GameData gameData)
    {
        if (gameData != null)
        {
            string jsonData = JsonMapper.ToJson(gameData);
            PlayerPrefs.SetString(KEY_STRING_GAMEDATA, jsonData);
        }
        else
        {
            PlayerPrefs.SetString(KEY_STRING_GAMEDATA, null);
        }
    }

    public GameData GetGameData()
    {
        string result = PlayerPrefs.GetString(KEY_STRING_GAMEDATA, null);
        // GetGameData, unlike getUserInfo, treats an empty stored string as no data, using
        // TextUtils.isEmpty.
        if (TextUtils.isEmpty(result))
        {
            return null;
        }
        else
        {
            return JsonMapper.ToObject<GameData>(result);
        }
    }

    public void setCurrentScore(int score)
    {
        PlayerPrefs.SetInt(KEY_INT_CURRENTSCORE, score);
    }

    public int getCurrentScore()
    {
        return PlayerPrefs.GetInt(KEY_INT_CURRENTSCORE, 0);
    }

    public void setLastLevelScore(int score)
    {
        PlayerPrefs.SetInt(KEY_INT_LASTLEVELSCORE, score);
    }

    public int getLastLevelScore()
    {
        return PlayerPrefs.GetInt(KEY_INT_LASTLEVELSCORE, 0);
    }

    public void setHighScore(int score)
    {
        PlayerPrefs.SetInt(KEY_INT_MOSTHIGHSCORE, score);
    }

    public int getHighScore()
    {
        return PlayerPrefs.GetInt(KEY_INT_MOSTHIGHSCORE, 0);
    }

    public void setLastLevel(int level)
    {
        PlayerPrefs.SetInt(KEY_INT_LASTLEVEL, level);
    }

    public int getLastLevel()
    {
        return PlayerPrefs.GetInt(KEY_INT_LASTLEVEL, 0);
    }

    public void setSecretKey(string secretKey)
    {
        PlayerPrefs.SetString(KEY_STRING_SECRET_KEY, secretKey);
    }

    public string getSecretKey()
    {
        // With no default argument, PlayerPrefs.GetString returns an empty string for a missing
        // key, so the secret key, country, language and channel getters never fall back to null.
        return PlayerPrefs.GetString(KEY_STRING_SECRET_KEY);
    }

    public string getCountry()
    {
        return PlayerPrefs.GetString(KEY_STRING_COUNTRY);
    }

    public void setCountry(string country)
    {
        PlayerPrefs.SetString(KEY_STRING_COUNTRY, country);
    }

    public string getLanguage()
    {
        return PlayerPrefs.GetString(KEY_STRING_LANGUAGE);
    }

    public void setLanguage(string language)
    {
        PlayerPrefs.SetString(KEY_STRING_LANGUAGE, language);
    }


    /// <summary>
    /// Writes empty or zero values rather than deleting keys. It resets device id, secret key,
    /// current score, last level and user info, and leaves the scores, game data, locale, channel,
    /// version, timestamps, redbag and ad-day values untouched.
    /// </summary>
    public void clear()
    {
        setDeviceId("");
        setSecretKey("");
        setCurrentScore(0);
        setLastLevel(0);
        setUserInfo(null);
    }

    /// <summary>
    /// 获取当前通过分享获得的红包
    /// </summary>
    public RB getShareRedbag()
    {
        string result = PlayerPrefs.GetString(KEY_STRING_SHARE_REDBAG);
        if (TextUtils.isEmpty(result))
        {
            return null;
        }
        else
        {
            return JsonMapper.ToObject<RB>(result);
        }
    }

    public void setShareRedbag(RB sharedRedbag)
    {
        // Storing "" for null lets getShareRedbag's emptiness check turn it back into null, so a
        // null value survives the round trip.
        if (sharedRedbag == null)
        {
            PlayerPrefs.SetString(KEY_STRING_SHARE_REDBAG, "");
            return;
        }

        string jsonData = JsonMapper.ToJson(sharedRedbag);
        PlayerPrefs.SetString(KEY_STRING_SHARE_REDBAG, jsonData);
    }

    public float getLastFetchGameDataTime()
    {
        // The time is kept as a float and reads 0 when it was never set.
        float time = PlayerPrefs.GetFloat(KEY_LONG_LAST_FETCHGAMEDATA_TIME);
        return time;
    }

    public void setLastFetchGameDataTime(float time)
    {
        PlayerPrefs.SetFloat(KEY_LONG_LAST_FETCHGAMEDATA_TIME, time);
    }

    public void setChannel(string channel)
    {
        PlayerPrefs.SetString(KEY_STRING_CHANNEL, channel);
    }

    public string getChannel()
    {
        return PlayerPrefs.GetString(KEY_STRING_CHANNEL);
    }

    public void setVersionCode(int version)
    {
        PlayerPrefs.SetInt(KEY_INT_VERSIONCODE, version);
    }

    public int getVersionCode()
    {
        return PlayerPrefs.GetInt(KEY_INT_VERSIONCODE);
    }

    public long getInstallTimeStamp()
    {
        string strTimeStamp = PlayerPrefs.GetString(KEY_STRING_INSTALL_TIMESTAMP);

        // An absent key reads as "" and maps to -1. A non-numeric stored string makes long.Parse
        // throw a FormatException.
        if (strTimeStamp == null || "".Equals(strTimeStamp))
        {
            return -1;
        }

        return long.Parse(strTimeStamp);
    }

    public void setInstallTimeStamp(long installTimeStamp)
    {
        // PlayerPrefs has no long setter, so the value is stored as text: 12345 is saved as
        // "12345" and getInstallTimeStamp parses it back to 12345.
        PlayerPrefs.SetString(KEY_STRING_INSTALL_TIMESTAMP, installTimeStamp + "");
    }

    public void setLastRewardedVideoInitAtDay(int dayGap)
    {
        PlayerPrefs.SetInt(KEY_INT_LAST_REWARDED_VIDEO_INIT, dayGap);
    }

    public int getLastRewardedVideoInitAtDay()
    {
        // The -1 default tells "never recorded" apart from a stored day value of 0. The fullscreen
        // getter follows the same rule.
        return PlayerPrefs.GetInt(KEY_INT_LAST_REWARDED_VIDEO_INIT, -1);
    }

    public void setLastFullscreenInitAtDay(int dayGap)
    {
        PlayerPrefs.SetInt(KEY_INT_LAST_FULLSCREEN_VIDEO_INIT, dayGap);
    }

    public int getLastFullscreenInitDay()
    {
        return PlayerPrefs.GetInt(KEY_INT_LAST_FULLSCREEN_VIDEO_INIT, -1);
    }
}
