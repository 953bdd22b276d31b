/*
 * Holds one tile's grid position, its colour index and the sprite path built from that index, with
 * helpers that compare position and colour.
 */
using System;
using UnityEngine;

public class GameCellData
{
    public GameCellData(int row, int column, int resourceIndex)
    {
        this.y = row;
        this.x = column;
        this.resourceIndex = resourceIndex;
        // Field initialisers run before the constructor body, so the name table is already filled
        // here. resourceIndex must be 0 to 4; for example, 3 gives Images/cell_red_new.
        this.resource = "Images/" + _resources[this.resourceIndex];
    }

    public int x;
    public int y;
    public int resourceIndex;
    public String resource;

    public bool isDestroy;

    public bool isSamePosition(GameCellData gameCellData)
    {
        if (gameCellData == null) { return false; }

        return this.y == gameCellData.y && this.x == gameCellData.x;
    }

    public bool isSameResource(GameCellData gameCellData)
    {
        if (gameCellData == null) { return false; }
        return this.resourceIndex == gameCellData.resourceIndex;
    }

    private string[] _resources = {
        "cell_blue_new", "cell_green_new", "cell_purple_new", "cell_red_new", "cell_yellow_new"
    };

    public string getString() { return "Row:" + y + ",Column:" + x + "Resource:" + resourceIndex; }
}
