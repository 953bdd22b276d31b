/*
 * One withdrawal option: server-supplied point amount, id, novice flag and availability, plus
 * plain fields numberId and itemClickedSelected for screen state. The parameterless constructor
 * lets LitJson create instances during deserialization.
 */
using UnityEngine;

public class WithdrawItemModel
{
    public static string normal = "normal";
    public static string novice = "novice";
    public int point { get; set; }
    public string itemId { get; set; }
    public int numberId;  //ui used
    public bool flagNovice { get; set; }

    public bool itemClickedSelected;

    public bool canUse { get; set; }

    public WithdrawItemModel()
    {
    }

    public WithdrawItemModel(int amount, bool flatNovice, bool canUse)
    {
        this.point = amount;
        this.flagNovice = flatNovice;
        this.canUse = canUse;
    }
}
