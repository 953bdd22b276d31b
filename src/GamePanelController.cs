/*
 * Runs the play board: it turns level data into tile objects, handles tile clicks, animates
 * removals and refills, and reports to a presenter that owns the score rules.
 * setGameLevelModelData creates the presenter, fills the progress bar and, when a prefab is set,
 * builds and places the tiles. A click locks the panel and flood-fills the tapped colour group.
 * For two or more tiles it destroys them, shows colour effects and drops the tiles above. After
 * one move time it closes empty columns and checks for the end, and after two move times it
 * unlocks. The presenter calls back through the view methods, which pass events on to the panel
 * listener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePanelController : MonoBehaviour, OnItemClickListener, GamePanelView
{
    public GameObject gameCellObjectPrefab;

    public RectTransform rectTransformSelf;

    public ProgressBar progressBar;

    public GameObject gameCellDisappearPurple;
    public GameObject gameCellDisappearYellow;
    public GameObject gameCellDisappearBlue;
    public GameObject gameCellDisappearRed;
    public GameObject gameCellDisappearGreen;

    /// <summary>
    /// 多少个算 出类拔萃
    /// </summary>
    public int amazingCount = 6;

    /// <summary>
    /// 多少个算 世界第一
    /// </summary>
    public int bestInTheWorldCount = 9;

    /// <summary>
    /// Seconds that a removal effect stays before it is destroyed. It is also the wait before the
    /// end is reported when no move remains.
    /// </summary>
    public float gameDisappearTime = 0.42f;

    /// <summary>
    /// Seconds that realCheckGameEnd waits before it scans the board.
    /// </summary>
    public float checkGameEndDelay = 0;

    private List<GameCellData> _gameCellDatas;

    /// <summary>
    /// Tile objects in the same order as the level data. Destroyed tiles stay in the list with
    /// their flag set, so every loop over it skips them.
    /// </summary>
    private List<GameCell> _gameCells;

    private int _gameCellSide;

    private int _marginBottom;

    private int _marginRight;

    private int _rowCount;

    private int _columnCount;

    private float _aniMoveTime;

    private GamePanelListener _gamePanelListener;

    /// <summary>
    /// True from a successful click until both move animations finish; clicks that arrive meanwhile
    /// are dropped.
    /// </summary>
    private bool _isLocked = false;

    private GamePanelPresenterImpl _presenter;

    private void initPresenter()
    {
        _presenter = new GamePanelPresenterImpl();
        _presenter.Attach(this);

        _presenter.setAmazingCount(amazingCount);
        _presenter.setBestInTheWorldCount(bestInTheWorldCount);
    }

    /// <summary>
    /// Tile size and margins are read when the tiles are placed here, so setGameCellSize must be
    /// called first or every tile gets zero size and position. A fresh presenter is made on every
    /// call, and the inspector counts are copied into it each time.
    /// </summary>
    public void setGameLevelModelData(GameLevelModel gameLevelModel)
    {
        //1.初始化Presenter
        initPresenter();

        //2.设置模型数据
        this._presenter.setGameLevelModel(gameLevelModel);

        //3.更新View数据
        int targetScore = gameLevelModel.targetScore;
        int currentScore = gameLevelModel.currentScore;
        progressBar.setTargetScore(targetScore);
        progressBar.setCurrentScore(currentScore);
        // A target of 200 with a current score of 50 gives a progress of 0.25.
        float progress = currentScore * 1.0f / targetScore;
        progressBar.setProgress(progress);
        this._gameCellDatas = gameLevelModel.gameCellDatas;
        this._rowCount = gameLevelModel.rowCount;
        this._columnCount = gameLevelModel.columnCount;
        if (this.gameCellObjectPrefab != null)
        {
            initView();
        }
    }

    public void setGameCellSize(int gameCellSide, int marginBottom, int marginRight)
    {
        this._gameCellSide = gameCellSide;
        this._marginBottom = marginBottom;
        this._marginRight = marginRight;
    }

    public void setAnimationMoveTime(float moveTime) { this._aniMoveTime = moveTime; }

    public void setGamePanelListener(GamePanelListener gamePanelListener) { this._gamePanelListener = gamePanelListener; }

    public void LockGamePanel() { this._isLocked = true; }

    public void UnLockGamePanel() { this._isLocked = false; }

    /// <summary>
    /// Removes every live tile at once with its colour effect and a click sound. Grid data, score
    /// and the end check are not updated here.
    /// </summary>
    public void boomAll()
    {
        Player.getPlayer().playUIClick();
        for (int i = 0; i < _gameCells.Count; i++)
        {
            GameCell gameCell = _gameCells[i];
            if (gameCell.isDestroy()) continue;

            GameObject gameDisappearObj = createGameDisappearObject(gameCell);
            createDisappear(gameDisappearObj, gameCell);
        }
    }

    /// <summary>
    /// Runs the same steps as createDisappear after waiting the given number of seconds.
    /// </summary>
    IEnumerator createDisappearDelay(GameObject gameDisappearObj, GameCell gameCell, float time)
    {
        yield return new WaitForSeconds(time);
        attachGameDisappearObject(gameDisappearObj, gameCell);
        gameCell.Destroy();
        Destroy(gameDisappearObj, gameDisappearTime);
    }

    /// <summary>
    /// The effect is positioned from the tile before the tile is destroyed. The engine removes the
    /// tile only at the end of the frame, so its transform is still readable.
    /// </summary>
    private void createDisappear(GameObject gameDisappearObj, GameCell gameCell)
    {
        attachGameDisappearObject(gameDisappearObj, gameCell);
        gameCell.Destroy();
        Destroy(gameDisappearObj, gameDisappearTime);
    }

    // Start is called before the first frame update
    void Start()
    {
        LogUtils.Log("GamePanelController Start");
    }

    // Update is called once per frame
    void Update()
    {
    }

    void initView()
    {
        //生成Cell
        this._gameCells = generateGameCell();

        //放置Cell
        attachGameCell(this._gameCells);
    }

    List<GameCell> generateGameCell()
    {
        List<GameCell> gameCells = new List<GameCell>();
        for (int i = 0; i < _gameCellDatas.Count; i++)
        {
            GameCellData gameCellData = _gameCellDatas[i];
            // Each data entry gets one prefab copy. The tile keeps a reference to the same
            // GameCellData object, so later x and y changes made through the tile also change the
            // level's data list.
            GameObject gameCellObject = GameObject.Instantiate(this.gameCellObjectPrefab);
            GameCell gameCell = gameCellObject.GetComponent<GameCell>();
            gameCell.bindGameCellData(gameCellData);
            gameCell.setOnItemClickListener(this);
            gameCells.Add(gameCell);
        }

        LogUtils.Log("generateGameCells,Count is :" + gameCells.Count);
        return gameCells;
    }

    void attachGameCell(List<GameCell> gameCells)
    {
        LogUtils.Log("attachGameCell");
        RectTransform myTransform = this.gameObject.GetComponent<RectTransform>();
        for (int i = 0; i < gameCells.Count; i++)
        {
            GameCell gameCell = gameCells[i];
            if (gameCell.isDestroy()) { continue; }

            GameCellData gameCellData = gameCell.GetGameCellData();
            RectTransform rectTransform = gameCell.rectTrans;
            rectTransform.SetParent(myTransform);
            LogUtils.Log("_marginRight:" + _marginRight + ",_marginBottom:" + _marginBottom);
            // Tile centres sit at column·(side+marginRight)+side/2 and
            // row·(side+marginBottom)+side/2, with integer division for the half side. For
            // example, side 100, margins of 10, column 2 and row 0 give (270, 50). Row 0 is the
            // lowest line.
            rectTransform.localPosition = new Vector3(gameCellData.x * (_gameCellSide + _marginRight) + _gameCellSide / 2,
                gameCellData.y * (_gameCellSide + _marginBottom) + _gameCellSide / 2, 0);
            rectTransform.sizeDelta = new Vector2(this._gameCellSide, this._gameCellSide);
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            //Image Resource
            Sprite sprite = Resources.Load<Sprite>(gameCellData.resource);
            gameCell.gameObject.GetComponent<Image>().sprite = sprite;
            gameCell.playAnimation();
        }
    }

    void deleteGameCells(List<GameCell> gameCellDataSame)
    {
        for (int i = 0; i < gameCellDataSame.Count; i++)
        {
            GameCell gameCell = gameCellDataSame[i];
            // Tiles that are already flagged are skipped, so Destroy runs once per tile.
            if (gameCell.isDestroy()) { continue; }

            gameCell.Destroy();
        }
    }

    private GameObject createGameDisappearObject(GameCell gameCell)
    {
        GameCellData gameCellData = gameCell.GetGameCellData();

        GameObject gameDisappearObject = null;
        // The index order matches the colour names in GameCellData, so 0 takes the blue effect and
        // 4 the yellow; only 0 to 4 produce an object.
        switch (gameCellData.resourceIndex)
        {
            case 0:
                gameDisappearObject = GameObject.Instantiate(this.gameCellDisappearBlue);
                break;
            case 1:
                gameDisappearObject = GameObject.Instantiate(this.gameCellDisappearGreen);
                break;
            case 2:
                gameDisappearObject = GameObject.Instantiate(this.gameCellDisappearPurple);
                break;
            case 3:
                gameDisappearObject = GameObject.Instantiate(this.gameCellDisappearRed);
                break;
            case 4:
                gameDisappearObject = GameObject.Instantiate(this.gameCellDisappearYellow);
                break;
        }

        gameDisappearObject.SetActive(true);
        return gameDisappearObject;
    }

    private void attachGameDisappearObject(GameObject gameDisappearObject, GameCell gameCell)
    {
        RectTransform rectTransform = gameDisappearObject.GetComponent<RectTransform>();

        rectTransform.SetParent(rectTransformSelf);
        rectTransform.localPosition = new Vector3(gameCell.rectTrans.localPosition.x, gameCell.rectTrans.localPosition.y, 0);

        rectTransform.pivot = new Vector2(0.5f, 0.5f);
        rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /**
     * 播放消除动画
     */
    private List<GameObject> attachGameDisappearObjects(List<GameCell> gameCellDataSame)
    {
        List<GameObject> gameDisappearObjects = new List<GameObject>();
        LogUtils.Log("playGameCellDisappearAnimation Count:" + gameCellDataSame.Count);
        for (int i = 0; i < gameCellDataSame.Count; i++)
        {
            GameCell gameCell = gameCellDataSame[i];

            GameObject gameDisappearObj = createGameDisappearObject(gameCell);

            attachGameDisappearObject(gameDisappearObj, gameCell);

            gameDisappearObjects.Add(gameDisappearObj);
        }

        return gameDisappearObjects;
    }

    /// <summary>
    /// 水平方向的移动，第0列没有内容时触发，把第一列，第二列，第三列..一次移动
    /// </summary>
    private void moveGameCellHorizental()
    {
        GameCell[,] gameCells = GameCell.buildArray(_gameCells, _rowCount, _columnCount);
        int[] columnMoveCount = new int[_columnCount];
        //全空，垂直全空使用
        for (int i = 0; i < _columnCount; i++)
        {
            bool isEmpty = true;
            for (int j = 0; j < _rowCount; j++)
            {
                GameCell gameCell = gameCells[j, i];
                if (gameCell != null && !gameCell.isDestroy())
                {
                    isEmpty = false;
                }
            }

            if (isEmpty) // 第I列已经空，整个右边移动
            {
                // Each empty column adds one step to every column on its right. For example, five
                // columns with columns 1 and 3 empty give shifts of 0, 0, 1, 1 and 2.
                for (int k = i + 1; k < _columnCount; k++)
                {
                    columnMoveCount[k] += 1;
                }
            }
        }

        for (int i = 0; i < _columnCount; i++)
        {
            int moveCount = columnMoveCount[i];
            for (int j = 0; j < _rowCount; j++)
            {
                if (moveCount > 0)
                {
                    GameCell gameCell = gameCells[j, i];
                    if (gameCell == null || gameCell.isDestroy())
                    {
                        continue;
                    }

                    Vector3 curPosition = gameCell.rectTrans.localPosition;
                    // Moves the tile left by whole slots and lowers x by the same count, which
                    // keeps the screen position and the grid data in step.
                    Vector3 targetPosition = new Vector3(curPosition.x - moveCount * (_gameCellSide + _marginRight), curPosition.y, 0);
                    gameCell.movePositionInTime(curPosition, targetPosition, this._aniMoveTime);
                    gameCell.GetGameCellData().x -= moveCount;
                }
            }
        }
    }

    private void moveGameCellsVertical(List<GameCell> gameCellDataSame)
    {
        // For each removed tile, every row above it in its column gets one more step down. For
        // example, removing rows 1 and 3 of column 2 gives row 2 a drop of 1 and rows 4 and above
        // a drop of 2. This reads the removed tiles' y before any y changes.
        int[,] moveCountArray = new int[_rowCount, _columnCount];
        for (int i = 0; i < gameCellDataSame.Count; i++)
        {
            GameCellData gameCellData = gameCellDataSame[i].GetGameCellData();

            for (int row = 0; row < _rowCount; row++)
            {
                if (row > gameCellData.y)
                {
                    moveCountArray[row, gameCellData.x]++;
                }
            }
        }

        // The grid is built after the removal flags are set, so removed tiles are not in it and
        // only the survivors above the gaps move.
        GameCell[,] gameCells = GameCell.buildArray(_gameCells, _rowCount, _columnCount);
        for (int j = 0; j < _rowCount; j++)
        {
            for (int i = 0; i < _columnCount; i++)
            {
                GameCell gameCell = gameCells[j, i];
                int moveCountUp = moveCountArray[j, i];
                if (gameCell != null && moveCountUp > 0)
                {
                    if (gameCell.isDestroy()) continue;

                    Vector3 curPosition = gameCell.rectTrans.localPosition;
                    Vector3 nextTargetPosition = new Vector3(curPosition.x, curPosition.y - moveCountUp * (_gameCellSide + _marginBottom), 0);
                    gameCell.movePositionInTime(curPosition, nextTargetPosition, this._aniMoveTime);
                    gameCell.GetGameCellData().y -= moveCountUp;
                }
            }
        }
    }

    /// <summary>
    /// The list starts with the clicked tile, as findSameSeries requires, so a count of 1 means the
    /// tile has no same-colour neighbour.
    /// </summary>
    private List<GameCell> findSameGames(GameCell gameCell)
    {
        List<GameCell> gameCellDataSame = new List<GameCell>();
        gameCellDataSame.Add(gameCell);
        GameCell[,] gameCells = GameCell.buildArray(_gameCells, _rowCount, _columnCount);
        GameCell.findSameSeries(gameCells, _rowCount, _columnCount, gameCell, gameCellDataSame);
        return gameCellDataSame;
    }

    public void onItemClicked(GameCell gameCell)
    {
        if (this._isLocked) return;

        LockGamePanel();
        List<GameCell> gameCellDataSame = findSameGames(gameCell);

        // A single tile is not removed and the panel unlocks at once; a group of two or more goes
        // through the removal sequence.
        if (gameCellDataSame.Count <= 1)
        {
            UnLockGamePanel();
            LogUtils.Log("Find No xiaochu!");
            _presenter.onClickedErrorCell();
        }
        else
        {
            Player.getPlayer().playClickAudio();
            LogUtils.Log("Find " + gameCellDataSame.Count + " items.");
            // The flags are set before the drop is computed. Effect placement then still reads the
            // tiles' positions, which stay valid until the frame ends.
            deleteGameCells(gameCellDataSame);

            List<GameObject> gameDisappearObjects = attachGameDisappearObjects(gameCellDataSame);
            StartCoroutine(removeGameDisappearObjects(gameDisappearObjects, gameDisappearTime));
            moveGameCellsVertical(gameCellDataSame);

            // Closing the columns waits one move time, so it starts after the drop animation. The
            // unlock at twice the move time covers both animations.
            StartCoroutine(moveGameCellHorizentalDely(_aniMoveTime));
            StartCoroutine(resetIsProcessingFlag2FalseDelay(2 * _aniMoveTime));
            // The presenter scores from the group size, which includes the tapped tile.
            _presenter.onGameCellDismissed(gameCellDataSame.Count);
        }
    }

    /// <summary>
    /// Destroys the effect objects after the given seconds; the list was filled before any tile
    /// moved.
    /// </summary>
    private IEnumerator removeGameDisappearObjects(List<GameObject> gameObjects, float sec)
    {
        yield return new WaitForSeconds(sec);
        for (int i = 0; i < gameObjects.Count; i++)
        {
            Destroy(gameObjects[i]);
        }
    }

    private IEnumerator moveGameCellHorizentalDely(float sec)
    {
        yield return new WaitForSeconds(sec);
        moveGameCellHorizental();
        // The end check looks at the board once empty columns have closed up.
        checkGameEnd();
    }

    /// <summary>
    /// Clears the lock that onItemClicked set.
    /// </summary>
    private IEnumerator resetIsProcessingFlag2FalseDelay(float sec)
    {
        yield return new WaitForSeconds(sec);
        UnLockGamePanel();
    }

    /// <summary>
    /// Presenter callbacks are forwarded only when a panel listener is set; with none set, they do
    /// nothing.
    /// </summary>
    public void onAmazingScore(bool reachTargetScore)
    {
        if (this._gamePanelListener != null)
        {
            _gamePanelListener.onAmazingScore(reachTargetScore);
        }
    }

    public void onBestInTheWorldScore(bool reachTargetScore)
    {
        if (this._gamePanelListener != null)
        {
            _gamePanelListener.onBestInTheWorldScore(reachTargetScore);
        }
    }

    public void onLevelSuccess()
    {
        if (this._gamePanelListener != null)
        {
            _gamePanelListener.onLevelSuccess();
        }
    }

    public void onLevelFailure()
    {
        if (this._gamePanelListener != null)
        {
            _gamePanelListener.onLevelFailure();
        }
    }

    public IEnumerator realCheckGameEnd(float time)
    {
        yield return new WaitForSeconds(time);
        // Live tiles are those not flagged as destroyed. With none left, the level ends at once.
        List<GameCell> unDisappearGameCell = new List<GameCell>();
        for (int i = 0; i < _gameCells.Count; i++)
        {
            GameCell cur = _gameCells[i];
            if (!cur.isDestroy())
            {
                unDisappearGameCell.Add(cur);
            }
        }

        LogUtils.Log("checkGameEnd...unDisappearGameCell Count:" + unDisappearGameCell.Count);
        if (unDisappearGameCell.Count == 0)
        {
            _presenter.onGameEnd();
            yield break;
        }
        else
        {
            // Becomes true as soon as any live tile belongs to a group of two or more, which means
            // a move remains and the level goes on.
            bool cannotFindMore = false;
            for (int i = 0; i < unDisappearGameCell.Count; i++)
            {
                GameCell cur = unDisappearGameCell[i];

                // Each check rebuilds the grid and flood-fills, and the loop stops at the first
                // playable tile.
                List<GameCell> findGames = findSameGames(cur);
                LogUtils.Log("Check Game End,find " + findGames.Count + " same cells." + "X:" + cur.GetGameCellData().x + ",Y:" +
                          cur.GetGameCellData().y);
                if (findGames.Count >= 2)
                {
                    cannotFindMore = true;
                    break;
                }
            }

            if (!cannotFindMore)
            {
                // With no move left, the end is reported after one effect duration.
                StartCoroutine(delayGameEnd(this.gameDisappearTime));
            }
        }
    }

    private IEnumerator delayGameEnd(float time)
    {
        yield return new WaitForSeconds(time);
        _presenter.onGameEnd();
    }


    /// <summary>
    /// Called from the column-closing coroutine after each successful removal; the scan waits
    /// checkGameEndDelay seconds.
    /// </summary>
    public void checkGameEnd() { StartCoroutine(realCheckGameEnd(checkGameEndDelay)); }

    public void onScoreUpdated(int score, bool reachTargetScore)
    {
        if (this._gamePanelListener != null)
        {
            _gamePanelListener.onScoreUpdated(score, reachTargetScore);
        }
    }

    public void updateProgress(float progress) { progressBar.setProgress(progress); }

    public void updateCurrentScore(int score) { progressBar.setCurrentScore(score); }

    public void onScoreUpdate4Logic(int score)
    {
        if (this._gamePanelListener != null)
        {
            _gamePanelListener.onScoreUpdate4Logic(score);
        }
    }
}
