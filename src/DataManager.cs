/*
 * Process-wide holder for session data: the red packets taken from a list, the game data and a
 * step counter. Callers reach the single instance through get(), which creates it lazily.
 * saveRedbags files each packet into one of three slots, and the clear methods empty a slot.
 */
using System.Collections.Generic;

public class DataManager
{
    private static DataManager sInstance;

    private RB dailyRedbag;
    private RB stageRedbag;
    private RB gamingRedbag;

    int currentStep;

    private IAdConfig adConfig;

    private GameData gameData;

    public static DataManager get()
    {
        if (sInstance == null)
        {
            sInstance = new DataManager();
        }
        return sInstance;
    }

    private DataManager()
    {

    }

    /// <summary>
    /// Each packet is tested against all three kinds, so one packet can fill several slots. When
    /// more than one packet matches a kind, the last one in the list wins. A null list, or a kind
    /// with no match, leaves the earlier packet in place.
    /// </summary>
    public void saveRedbags(List<RB> redbags)
    {
        if(redbags!=null)
        {
            foreach(RB rb in redbags)
            {
                if(rb.is4Novice())
                {
                    dailyRedbag = rb;
                }
                if(rb.is4Gaming())
                {
                    gamingRedbag = rb;
                }
                if(rb.is4GamePass())
                {
                    stageRedbag = rb;
                }
            }
        }

    }

    public IAdConfig GetAdConfig()
    {
        return new AndroidWebeyeAdConfig();
    }





    public RB getDailyRedbag()
    {
        return dailyRedbag;
    }

    public RB getStageRedbag()
    {
        return stageRedbag;
    }

    public void clearDailyRedbag()
    {
        dailyRedbag = null;
    }

    public void clearStageRedbag()
    {
        stageRedbag = null;
    }
    public void clearGamingRedbag()
    {
        gamingRedbag = null;
    }
    public RB getGaingRedbag()
    {
        return gamingRedbag;
    }
    public int getCurrentStep()
    {
        return currentStep;
    }
    public void incCurrentStep()
    {
        currentStep++;
    }
    public void clearCurrentStep()
    {
        currentStep = 0;
    }

    public void setGameData(GameData gameData)
    {
        this.gameData = gameData;
    }

    public GameData GetGameData()
    {
        return gameData;
    }

  

}
