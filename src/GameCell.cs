/*
 * Drives one board tile: it holds the tile's grid data, passes clicks on to a listener and a
 * delegate, tweens its local position over a set time, and flags itself as removed. The static
 * helpers work on lists of tiles. buildArray places live tiles into a [row, column] grid, and
 * findSameSeries flood-fills that grid from one tile to collect the connected tiles that share its
 * resourceIndex. Row y grows upward and column x grows rightward, so neighbours are checked at
 * y+1, x−1, x+1 and y−1.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameCell : MonoBehaviour
{
    public delegate void onItemClickedDelegate(GameCell gamecell);

    [HideInInspector]
    public RectTransform rectTrans;

    [HideInInspector]
    public Animator animator;

    private GameCellData _gameCellData;

    private OnItemClickListener _onItemClickListener;

    private onItemClickedDelegate _onItemClickDelegate;

    /// <summary>
    /// Set by Destroy and checked by buildArray and findSameSeries. It turns true at once, while
    /// the engine removes the GameObject only at the end of the frame.
    /// </summary>
    private bool _isDestroy = false;

    private bool _isMove = false;

    private Vector3 _targetPositon = Vector3.zero;

    private Vector3 _moveVel = Vector3.zero;

    private float _moveTime;
    private float _countTime;

    public void bindGameCellData(GameCellData gameCellData) { this._gameCellData = gameCellData; }

    public void setOnItemClickListener(OnItemClickListener onItemClickListener)
    {
        this._onItemClickListener = onItemClickListener;
    }

    public void setOnItemClickDelegate(onItemClickedDelegate onItemClickedDelegate)
    {
        this._onItemClickDelegate = onItemClickedDelegate;
    }

    private void Start()
    {
    }

    public void playAnimation()
    {
        // Restarts the rotate state from time 0 on layer 0; OnGameCellRotateAnimationEnd switches
        // the animator back to the Empty state.
        animator.Play("GameCellRotate", 0, 0);
    }

    public void OnGameCellRotateAnimationEnd()
    {
        animator.Play("Empty", 0, 0);
    }

    /// <summary>
    /// Notifies the listener and then the delegate, each only when it is set; either may be null.
    /// </summary>
    public void OnItemClick()
    {
        if (this._onItemClickListener != null)
        {
            this._onItemClickListener.onItemClicked(this);
        }

        if (this._onItemClickDelegate != null)
        {
            this._onItemClickDelegate(this);
        }
    }

    public GameCellData GetGameCellData() { return this._gameCellData; }

    public void Destroy()
    {
        this._isDestroy = true;
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Velocity is the distance divided by the time, so Update covers the distance in about that
    /// many seconds. For example, moving from (0,0,0) to (0,−110,0) in 0.2 s gives a velocity of
    /// (0,−550,0). A new call made mid-move restarts the timer from the given start position.
    /// </summary>
    public void movePositionInTime(Vector3 from, Vector3 to, float time)
    {
        _countTime = 0;
        _moveTime = time;
        this.rectTrans.localPosition = from;
        _targetPositon = to;
        float x = (to.x - from.x) / time;
        float y = (to.y - from.y) / time;
        float z = (to.z - from.z) / time;
        _moveVel = new Vector3(x, y, z);
        this._isMove = true;
    }

    void Update()
    {
        if (_isMove)
        {
            float deltaTime = Time.deltaTime;
            this.rectTrans.localPosition += deltaTime * _moveVel;
            _countTime += deltaTime;
            // Frame steps rarely land exactly on the end, so once the elapsed time reaches the
            // move time the tile snaps to the target and any overshoot is removed.
            if (_countTime >= _moveTime)
            {
                this.rectTrans.localPosition = _targetPositon;
                _isMove = false;
            }
        }
    }

    public bool isDestroy() { return this._isDestroy; }

    /// <summary>
    /// Matches by grid position, not by reference, so a tile counts as present when any listed tile
    /// shares its x and y. A null list counts as empty.
    /// </summary>
    public static bool isContains(List<GameCell> gameCellDatas, GameCell gameCellData)
    {
        if (gameCellDatas == null) { return false; }

        for (int i = 0; i < gameCellDatas.Count; i++)
        {
            GameCell cur = gameCellDatas[i];
            if (cur.GetGameCellData().y == gameCellData.GetGameCellData().y
                && cur.GetGameCellData().x == gameCellData.GetGameCellData().x)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Destroyed tiles are left out, which leaves null holes. A live tile whose x or y falls
    /// outside the given counts throws an IndexOutOfRangeException.
    /// </summary>
    public static GameCell[,] buildArray(List<GameCell> gameCellDatas, int rowCount, int columnCount)
    {
        GameCell[,] result = new GameCell[rowCount, columnCount];
        for (int i = 0; i < gameCellDatas.Count; i++)
        {
            GameCell cur = gameCellDatas[i];

            if (cur.isDestroy()) { continue; }

            int y = cur.GetGameCellData().y;
            int x = cur.GetGameCellData().x;
            result[y, x] = cur;
        }

        return result;
    }

    /// <summary>
    /// The caller must already have put the start tile in the list. Each neighbour is added before
    /// the recursion, so the isContains check stops a tile from being visited twice. The recursion
    /// depth grows with the group size.
    /// </summary>
    public static void findSameSeries(GameCell[,] gameCells, int rowCount, int columnCount, GameCell gameCellData,
        List<GameCell> gameCellDataSame)
    {
        int y = gameCellData.GetGameCellData().y;
        int x = gameCellData.GetGameCellData().x;
        if (y < rowCount - 1)
        {
            GameCell upGameCell = gameCells[y + 1, x];
            if (upGameCell != null && !upGameCell.isDestroy()
                && (upGameCell.GetGameCellData().resourceIndex == gameCellData.GetGameCellData().resourceIndex)
                && !isContains(gameCellDataSame, upGameCell))
            {
                gameCellDataSame.Add(upGameCell);
                findSameSeries(gameCells, rowCount, columnCount, upGameCell, gameCellDataSame);
            }
        }

        if (x > 0)
        {
            GameCell leftGameCell = gameCells[y, x - 1];
            if (leftGameCell != null && !leftGameCell.isDestroy()
              && (leftGameCell.GetGameCellData().resourceIndex == gameCellData.GetGameCellData().resourceIndex)
              && !isContains(gameCellDataSame, leftGameCell))
            {
                gameCellDataSame.Add(leftGameCell);
                findSameSeries(gameCells, rowCount, columnCount, leftGameCell, gameCellDataSame);
            }
        }

        if (x < columnCount - 1)
        {
            GameCell rightGameCell = gameCells[y, x + 1];
            if (rightGameCell != null && !rightGameCell.isDestroy()
             && (rightGameCell.GetGameCellData().resourceIndex == gameCellData.GetGameCellData().resourceIndex)
             && !isContains(gameCellDataSame, rightGameCell))
            {
                gameCellDataSame.Add(rightGameCell);
                findSameSeries(gameCells, rowCount, columnCount, rightGameCell, gameCellDataSame);
            }
        }

        if (y > 0)
        {
            GameCell downGameCell = gameCells[y - 1, x];
            if (downGameCell != null && !downGameCell.isDestroy()
            && (downGameCell.GetGameCellData().resourceIndex == gameCellData.GetGameCellData().resourceIndex)
             && !isContains(gameCellDataSame, downGameCell))
            {
                gameCellDataSame.Add(downGameCell);
                findSameSeries(gameCells, rowCount, columnCount, downGameCell, gameCellDataSame);
            }
        }
    }
}
