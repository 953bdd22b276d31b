// The game's scene as its Unity scene holds it: the Player object, the splash window, the fight
// window (inactive) with its panels and the withdraw dialog, and the prefabs of dialogs, cells,
// effects and popups. Plain fields (texts, images, audio, clips, sprites) are left to the engine
// stand-in, which fills them with blank ones.
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Objects made without a parent are roots. show's path stops at them, and its popup check
    /// looks for the direct parent FightWindow.
    /// </summary>
    private static GameObject make(string name, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform);
        }
        return gameObject;
    }

    /// <summary>
    /// Casts the transform to RectTransform, so every sized object must have one. Returns it so the
    /// caller can store the rect in a field on the same line.
    /// </summary>
    private static RectTransform sized(GameObject gameObject, float width, float height)
    {
        RectTransform rect = (RectTransform)gameObject.transform;
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    /// <summary>
    /// Builds a template carrying component T and hands it to Engine.prefab. The caller stores what
    /// that call returns, not the object made here.
    /// </summary>
    private static GameObject prefab<T>(string name) where T : Component
    {
        GameObject gameObject = make(name);
        gameObject.AddComponent<T>();
        return Engine.prefab(gameObject);
    }

    /// <summary>
    /// Replaces the animator's clips with a single one. The cell rotation, for example, lasts 0.5 s
    /// and names OnGameCellRotateAnimationEnd as its event function.
    /// </summary>
    private static Animator animator(GameObject gameObject, string clip, float length, string eventFunction)
    {
        Animator animator = gameObject.AddComponent<Animator>();
        animator.clips = new[] { new AnimationClip { name = clip, length = length, eventFunction = eventFunction } };
        return animator;
    }

    /// <summary>
    /// The three prefabs made first are shared: the same loading widget, tips dialog and pocket
    /// dialog go to Player, the splash, the fight window and the withdraw dialog.
    /// </summary>
    public static void build()
    {
        GameObject loadingWidget = prefab<LoadingWidget>("LoadingWidget");
        GameObject tipsDialog = prefab<TipsDialog>("TipsDialog");
        GameObject redbagInThePocket = prefab<RedbagInThePocketDialog>("RedbagInThePocketDialog");

        Player player = make("Player").AddComponent<Player>();
        player.gameObjectLoadingDialog = loadingWidget;

        SplashWindowController splash = make("SplashWindow").AddComponent<SplashWindowController>();
        splash.rectTransform = sized(splash.gameObject, 1080, 1920);
        splash.prefbTipsDialog = tipsDialog;
        SplashLoading splashLoading = make("SplashLoading", splash.gameObject).AddComponent<SplashLoading>();
        splashLoading.rectTransformBackgroudImage = sized(make("ProgressBackground", splashLoading.gameObject), 500, 40);
        splashLoading.rectTransformForegroundImage = sized(make("ProgressForeground", splashLoading.gameObject), 0, 40);
        splash.splashLoadingGameobject = splashLoading.gameObject;

        GameObject fightWindow = make("FightWindow");
        FightWindowController fight = fightWindow.AddComponent<FightWindowController>();
        // The splash is given the fight window object, which is still inactive when build returns.
        splash.gameobjectFightWindow = fightWindow;
        fight.rectTransform = sized(fightWindow, 1080, 1920);
        // These 10 rows and 10 columns match the 10 by 10 grid Commands.show draws. With side 100,
        // ten cells span 1000 of the panel's 1080 width.
        fight.rowCount = 10;
        fight.columnCount = 10;
        fight.side = 100;
        fight.marginBottom = 8;
        fight.marginRight = 8;
        fight.gameDisappearTime = 0.42f;
        fight.prefbGameObjeLoading = loadingWidget;
        fight.prefbTipsDialog = tipsDialog;
        fight.prefbRedbagInThePocket = redbagInThePocket;
        fight.gameObjectDailyRedbagInfo = prefab<DailyRedbagInfoDialog>("DailyRedbagInfoDialog");
        fight.gameObjectGamePassRedbagTips = prefab<GamepassRedbagTipsDialog>("GamepassRedbagTipsDialog");
        fight.gameObjectGamingRedbagInfo = prefab<GamingRedbagInfoDialog>("GamingRedbagInfoDialog");
        fight.gameObjectLevelFailure = prefab<LevelFailureWidget>("LevelFailureWidget");
        // These four are bare named objects with no component of the game's own.
        fight.gameObjectAmazing = Engine.prefab(make("Amazing"));
        fight.gameObjectFuckingGood = Engine.prefab(make("BestInTheWorld"));
        fight.gameObjectGoalComplete = Engine.prefab(make("GoalComplete"));
        fight.gameObjectLevelSuccess = Engine.prefab(make("LevelSuccess"));

        GameObject gradient = make("FightingGradientImage", fightWindow);
        gradient.AddComponent<RawImage>().material = new Material { name = "FightingGradient" };
        fight.fightGradientImage = gradient.AddComponent<FightingGradientImage>();

        GamePanelController panel = make("GamePanel", fightWindow).AddComponent<GamePanelController>();
        fight.gamePanel = panel.gameObject;
        panel.rectTransformSelf = sized(panel.gameObject, 1080, 1080);
        // Image, GameCell and animator are added before Engine.prefab is called, so the template
        // carries all three. rectTrans points at the template's own transform.
        GameObject cell = make("GameCell");
        cell.AddComponent<Image>();
        GameCell gameCell = cell.AddComponent<GameCell>();
        gameCell.rectTrans = (RectTransform)cell.transform;
        gameCell.animator = animator(cell, "GameCellRotate", 0.5f, "OnGameCellRotateAnimationEnd");
        panel.gameCellObjectPrefab = Engine.prefab(cell);
        // One disappear prefab per colour, five in all, as many as the letters in Commands' colour
        // string.
        panel.gameCellDisappearBlue = Engine.prefab(make("GameCellDisappearBlue"));
        panel.gameCellDisappearGreen = Engine.prefab(make("GameCellDisappearGreen"));
        panel.gameCellDisappearPurple = Engine.prefab(make("GameCellDisappearPurple"));
        panel.gameCellDisappearRed = Engine.prefab(make("GameCellDisappearRed"));
        panel.gameCellDisappearYellow = Engine.prefab(make("GameCellDisappearYellow"));

        ProgressBar progressBar = make("ProgressBar", fightWindow).AddComponent<ProgressBar>();
        panel.progressBar = progressBar;
        progressBar.UIImageBG = make("UIImageBG", progressBar.gameObject);
        // The background bar is 432 wide, while the foreground starts at width 0.
        progressBar.rectTransformUIImageBG = sized(progressBar.UIImageBG, 432, 40);
        progressBar.UIImageFG = make("UIImageFG", progressBar.gameObject);
        progressBar.rectTransformUIImageFG = sized(progressBar.UIImageFG, 0, 40);
        TextCurrentScore textCurrentScore = make("TextCurrentScore", progressBar.gameObject).AddComponent<TextCurrentScore>();
        // The score text animation runs 0.3 s and names onAnimationMiddle as its event function.
        textCurrentScore.animator = animator(textCurrentScore.gameObject, "ScoreBig2Normal", 0.3f, "onAnimationMiddle");
        progressBar.textCurrentScore = textCurrentScore;
        progressBar.UITextCurrentScore = textCurrentScore.gameObject;

        fight.currentMoneyContainer = make("CurrentMoneyContainer", fightWindow).AddComponent<CurrentMoneyContainer>();
        fight.currentMoneyContainer.oneCharactorLength = 40;
        fight.highScoreContainer = make("HighScoreContainer", fightWindow).AddComponent<HighScoreContainer>();
        fight.highScoreContainer.oneCharactorLength = 30;
        fight.gamingRedbag = make("GamingRedbag", fightWindow).AddComponent<GamingRedbag>();
        fight.gamingRedbag.maskTotalHeight = 200;
        fight.gamingRedbag.delayTime = 0.5f;

        // Unlike the other dialogs, the withdraw dialog is a child object of the fight window
        // rather than a prefab. Commands' tap check finds it by type name.
        GameObject withdrawMain = make("WithdrawMainDialog", fightWindow);
        WithdrawMainDialog withdraw = withdrawMain.AddComponent<WithdrawMainDialog>();
        fight.gameObjectWithdrawMain = withdrawMain;
        withdraw.gameObjectWithdrawBindUserInfo = prefab<WithdrawBindUserinfoWidget>("WithdrawBindUserinfoWidget");
        withdraw.prefbTipsGameObject = tipsDialog;
        withdraw.prefbGameObjeLoading = loadingWidget;
        withdraw.prefbRedbagInThePocket = redbagInThePocket;
        withdraw.prefbSharedRedbagTips = prefab<SharedRedbagTipsDialog>("SharedRedbagTipsDialog");
        WithdrawItemsWidget items = make("WithdrawItems", withdrawMain).AddComponent<WithdrawItemsWidget>();
        withdraw.gameObjetWithdrawItemsContainer = items.gameObject;
        items.rectTransform = (RectTransform)items.transform;
        // Items are 440 by 180 inside 480 by 200 slots, which leaves 40 horizontally and 20
        // vertically for margins.
        items.itemWidthWithMargin = 480;
        items.itemHeightWithMargin = 200;
        GameObject item = make("WithdrawItemWidget");
        item.AddComponent<WithdrawItemWidget>().rectTransform = sized(item, 440, 180);
        items.gameObjectWithdrawItem = Engine.prefab(item);
        // Switched off on its own, so it stays hidden when the fight window is later activated.
        withdrawMain.SetActive(false);

        // Deactivated last, after all its children are wired. The panel under it is inactive too,
        // so show prints no board until the fight window is activated.
        fightWindow.SetActive(false);
    }
}
