/*
 * Runs the red-packet offer shown after a level is passed and pairs it with full-screen and
 * rewarded-video ads. showGamePassTipsDialog stores the packet and the next level. Closing the
 * offer plays a full-screen ad, and opening it plays a rewarded video; both ads come from shared
 * scene objects in AdSceneManager. This object registers as the ad loader's listener, so load,
 * show and dismiss callbacks arrive here. A dismissed or failed rewarded video hands the packet to
 * the presenter's claim coroutine together with the rewarded flag. The presenter reports back
 * through onReceiveGamePassRedbagResult, which opens the in-pocket dialog. Dismissing the offer
 * dialog advances the controller to the next level.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamepassRedbagTipsAction : OnGamepassRedbagTipsActionListener, OnRedbagInThePocketDialogActionListener, GamepassRedbagActionView, OnDismissListener, OnFullScreenLoadListener, OnRewardedVideoLoadListener
{
	private FightWindowController _fightWindowController;

	private GameObject _gameObjectGamePassRedbagTips;

	private GameObject _prefRedbagInThePocket;

	private GamepassRedbagTipsDialog _gamePassRedbagTipsDialog;

	private RedbagInThePocketDialog _redbagInThePocketDialog;

	private GamepassRedbagActionPresenterImpl _gamepassRedbagPresenterImpl;

	private RB _redbag;

	private FullscreenAdLoader _fullscreenAdLoader;

	private RewardedVideoAdLoader _rewardedVideoAdLoader;

	/// <summary>
	/// Reset to false when the video flow starts and set only by the reward callback; its value is
	/// passed to the claim when the video is dismissed.
	/// </summary>
	private bool _isRewarded;

	/// <summary>
	/// The level after the last saved one, fixed when the offer is shown. For example, last level 4
	/// gives 5 here, and the stage fetches then ask for 6.
	/// </summary>
	private int _nextLevel;

	public GamepassRedbagTipsAction(FightWindowController fightWindowController, GameObject gameObjectGamePassRedbag, GameObject prefbRedbagInThePocket)
	{
		_fightWindowController = fightWindowController;
		_gameObjectGamePassRedbagTips = gameObjectGamePassRedbag;
		_prefRedbagInThePocket = prefbRedbagInThePocket;
		_gamepassRedbagPresenterImpl = new GamepassRedbagActionPresenterImpl();
		_gamepassRedbagPresenterImpl.Attach(this);
	}

	public void showGamePassTipsDialog(RB redbag)
	{
		// Set before the null check, so a repeat call refreshes it even while a dialog is already
		// open.
		_nextLevel = Prefmanager.get().getLastLevel() + 1;
		log("showGamePassTipsDialog");
		// Only one offer dialog exists at a time. A second call while it is open sends no event
		// and keeps the first packet.
		if (_gamePassRedbagTipsDialog == null)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			// The event carries the last level, not _nextLevel.
			dictionary.Add("number", string.Empty + Prefmanager.get().getLastLevel());
			Player.getPlayer().sendEventWithValue(Event.PassGame_HongBao_Show, dictionary);
			_redbag = redbag;
			GameObject gameObject = _fightWindowController.forceInstantiate(_gameObjectGamePassRedbagTips);
			_gamePassRedbagTipsDialog = gameObject.GetComponent<GamepassRedbagTipsDialog>();
			_gamePassRedbagTipsDialog.setOnGamepassRedbagTipsActionListener(this);
			_gamePassRedbagTipsDialog.initWithRedbag(_redbag);
			_gamePassRedbagTipsDialog.setOnDismissListener(this);
			_gamePassRedbagTipsDialog.show(_fightWindowController.gameObject);
		}
	}

	public void dismissGamePassTipsDialog()
	{
		log("dismissGamePassTipsDialog");
		if (_gamePassRedbagTipsDialog != null)
		{
			_gamePassRedbagTipsDialog.dismiss();
			_gamePassRedbagTipsDialog = null;
		}
	}

	public void showRedbagInThePocketDialog()
	{
		log("showRedbagInThePocketDialog");
		if (_redbagInThePocketDialog == null)
		{
			GameObject gameObject = _fightWindowController.forceInstantiate(_prefRedbagInThePocket);
			_redbagInThePocketDialog = gameObject.GetComponent<RedbagInThePocketDialog>();
			_redbagInThePocketDialog.initWithRedbag(_redbag, "GamePass");
			_redbagInThePocketDialog.setOnRedbagTipsActionListener(this);
			_redbagInThePocketDialog.setOnDismissListener(this);
			_redbagInThePocketDialog.show(_fightWindowController.gameObject);
		}
	}

	public void dismissRedbagInThePocketDialog()
	{
		log("dismissRedbagInThePocketDialog");
		if (_redbagInThePocketDialog != null)
		{
			_redbagInThePocketDialog.dismiss();
			_redbagInThePocketDialog = null;
		}
	}

	public void onCloseClicked(GamepassRedbagTipsDialog dialog)
	{
		log("onCloseClicked");
		Player.getPlayer().sendEvent(Event.PassGame_HongBao_Close_Click);
		dismissGamePassTipsDialog();
		// There are four cases. Loaded but already used: prepare a fresh ad and show nothing now.
		// Loaded and unused: show it at once. Not loaded and idle: start preparing. Already
		// loading: just wait. This object is then added as a listener in every case, so a later
		// load shows the ad through onFullscreenLoaded.
		FullscreenAdScene fullscreenAdScene = AdSceneManager.getInstance().GetFullscreenAdScene();
		if (fullscreenAdScene.isLoaded())
		{
			if (fullscreenAdScene.isUsed())
			{
				fullscreenAdScene.prepare();
			}
			else
			{
				_fullscreenAdLoader = fullscreenAdScene.getFullscreenAdLoader();
				_fullscreenAdLoader.ShowAd();
			}
		}
		else if (!fullscreenAdScene.isLoading())
		{
			fullscreenAdScene.prepare();
		}
		// Re-read after the branches so the listener is added to whichever loader the scene holds
		// now.
		_fullscreenAdLoader = fullscreenAdScene.getFullscreenAdLoader();
		_fullscreenAdLoader.addOnFullScreenLoadListener(this);
		// Fetches the stage packet two past the last level; with last level 4, this asks for 6.
		_fightWindowController.fetchStageRedbag(_nextLevel + 1);
	}

	public void onOpenClicked(GamepassRedbagTipsDialog dialog)
	{
		log("onOpenClicked");
		dismissGamePassTipsDialog();
		Player.getPlayer().sendEvent(Event.PassGame_HongBao_Get_Click);
		_isRewarded = false;
		// Uses the same four-case pattern as the full-screen path, but for the pass-game rewarded
		// ad.
		RewardedAdScene rewardedAdSceneInGamepass = AdSceneManager.getInstance().getRewardedAdSceneInGamepass();
		if (rewardedAdSceneInGamepass.isLoaded())
		{
			if (rewardedAdSceneInGamepass.isUsed())
			{
				rewardedAdSceneInGamepass.prepare();
			}
			else
			{
				_rewardedVideoAdLoader = rewardedAdSceneInGamepass.GetRewardedVideoAd();
				_rewardedVideoAdLoader.ShowRewardedVideo();
			}
		}
		else if (!rewardedAdSceneInGamepass.isLoading())
		{
			rewardedAdSceneInGamepass.prepare();
		}
		_rewardedVideoAdLoader = rewardedAdSceneInGamepass.GetRewardedVideoAd();
		_rewardedVideoAdLoader.addOnRewardedVideoLoadListener(this);
	}

	public void onCloseClicked(RedbagInThePocketDialog dialog)
	{
		log("RedbagInThePocketDialog onCloseClicked");
		dismissRedbagInThePocketDialog();
	}

	public void onReceiveGamePassRedbagResult(bool isSuccess, int code, RB redbag)
	{
		log("onReceiveGamePassRedbagResult");
		// The next stage packet is fetched whether or not the claim succeeded.
		_fightWindowController.fetchStageRedbag(_nextLevel + 1);
		if (isSuccess)
		{
			Player.getPlayer().sendEvent(Event.PassGame_HongBao_Get_Success);
			showRedbagInThePocketDialog();
		}
		else
		{
			_fightWindowController.ShowBottomToast("领取红包失败");
		}
	}

	public void showReceiveGamePassRedbagLoading()
	{
		_fightWindowController.showLoading();
	}

	public void dismissReceiveGamePassRedbagLoading()
	{
		_fightWindowController.dismissLoading();
	}

	public void onDismissed(BaseDialog baseDialog)
	{
		_fightWindowController.updateUserInfo();
		log("onDismissed,dialog isRedbagInThePocketDialog " + (baseDialog is RedbagInThePocketDialog) + ",isGamepassRedbagTipsDialog" + (baseDialog is GamepassRedbagTipsDialog));
		// Only closing the offer dialog advances the level; closing the in-pocket dialog only
		// refreshes user info.
		if (baseDialog is GamepassRedbagTipsDialog)
		{
			_fightWindowController.nextLevel();
		}
	}

	public void onFullscreenLoaded(FullscreenAdLoader loader)
	{
		log("onFullscreenLoaded");
		// Shows the ad through the stored loader rather than the loader argument.
		_fullscreenAdLoader.ShowAd();
		dismissGamePassTipsDialog();
		Player.getPlayer().sendEvent(Event.PassGame_AdInterstitial_Loading_Success);
	}

	public void onFullscreenLoadFailure(FullscreenAdLoader loader, int errorCode)
	{
		log("onFullscreenLoadFailure");
		// On this path no ad is shown and no packet is claimed.
		_fullscreenAdLoader = null;
		dismissGamePassTipsDialog();
	}

	public void onFullscreenAdShowd(FullscreenAdLoader loader)
	{
		log("onFullscreenAdShowd");
		Player.getPlayer().sendEvent(Event.PassGame_AdInterstitial_Show);
		// Records last level + 1, e.g. last level 4 gives "Stage:5".
		Player.getPlayer().recordFullscreenAD("Stage:" + (Prefmanager.get().getLastLevel() + 1));
	}

	public void onFullscreenAdDismissed(FullscreenAdLoader loader)
	{
		log("onFullscreenAdDismissed");
		// The loader is destroyed and the scene is asked to prepare a new ad, so the next close
		// finds an ad either loading or loaded.
		_fullscreenAdLoader.destroy();
		_fullscreenAdLoader = null;
		AdSceneManager.getInstance().GetFullscreenAdScene().prepare();
	}

	public void onRewardedVideoLoaded(RewardedVideoAdLoader loader)
	{
		log("onRewardedVideoLoaded");
		// The video plays as soon as it finishes loading.
		_rewardedVideoAdLoader.ShowRewardedVideo();
	}

	public void onRewardedVideoLoadFailure(RewardedVideoAdLoader loader, int errorCode)
	{
		log("onRewardedVideoLoadFailure");
		_rewardedVideoAdLoader = null;
		dismissGamePassTipsDialog();
		// A failed video still claims the packet, with the rewarded flag set to false.
		_fightWindowController.StartCoroutine(_gamepassRedbagPresenterImpl.prepareReceiveGamePassRedbag(_redbag, false));
		_fightWindowController.fetchStageRedbag(_nextLevel + 1);
	}

	public void onRewardedVideoRewared(RewardedVideoAdLoader loader)
	{
		log("onRewardedVideoRewared");
		_isRewarded = true;
	}

	public void onRewardedVideoDismissed(RewardedVideoAdLoader loader)
	{
		log("onRewardedVideoDismissed");
		_rewardedVideoAdLoader = null;
		dismissGamePassTipsDialog();
		// Tells the presenter whether the reward callback fired before the video was closed.
		_fightWindowController.StartCoroutine(_gamepassRedbagPresenterImpl.prepareReceiveGamePassRedbag(_redbag, _isRewarded));
		// Prepares the scene's next rewarded ad for the following offer.
		AdSceneManager.getInstance().getRewardedAdSceneInGamepass().prepare();
	}

	private void log(string message)
	{
		LogUtils.Log(string.Format("[GamepassRedbagAction]-[{0}]", message));
	}

	public void onFullscreenAdClicked(FullscreenAdLoader loader)
	{
		Player.getPlayer().sendEvent(Event.PassGame_AdInterstitial_Click);
	}

	public void onRewardedVideoShown(RewardedVideoAdLoader loader)
	{
		Player.getPlayer().sendEvent(Event.PassGame_HongBao_RewardVideo_Show);
	}

	public void onRewardedVideoComplete(RewardedVideoAdLoader loader)
	{
		Player.getPlayer().sendEvent(Event.PassGame_HongBao_RewardVideo_Finish);
	}
}
