using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level state shared with the presenter; the presenter adds to currentScore in place.
/// </summary>
public class GameLevelModel
{
    /// <summary>
    /// 关卡
    /// </summary>
    public int level;

    /// <summary>
    /// 关卡的格子数据集合
    /// </summary>
    public List<GameCellData> gameCellDatas;

    /// <summary>
    /// 行数
    /// </summary>
    public int rowCount;

    /// <summary>
    /// 列数
    /// </summary>
    public int columnCount;

    /// <summary>
    /// 目标分数
    /// </summary>
    public int targetScore;

    /// <summary>
    /// 当前分数
    /// </summary>
    public int currentScore;

    /// <summary>
    /// 是否已经显示过 关卡分数完成的提示信息
    /// </summary>
    public bool showScoreSuccess;
}
