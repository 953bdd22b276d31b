/*
 * Handles the red packet offered during play: an info dialog with a single claim and a doubled
 * claim that sits behind a rewarded video. A single claim goes straight to the presenter's
 * coroutine. The doubled path plays the in-game rewarded ad and, when the video closes, picks the
 * plain or the doubled claim depending on whether the reward callback fired. A failed video load
 * falls back to the plain claim. The presenter reports back through the result methods, which open
 * the in-pocket dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamingRedbagAction : OnGamingRedbagInfoActionListener, OnRedbagInThePocketDialogActionListener, GamingRedbagView, OnRewardedVideoLoadListener, OnDismissListener
{
	private FightWindowController _fightWindowController;

	private GameObject _gameingRedTipGameObjectPrefb;

	private GamingRedbagInfoDialog _gameRedbagInfoDialog;

	private GameObject _prefbRedbagInThePocket;

	private RedbagInThePocketDialog _redbagInThePocketDialog;

	private GamingRedbagPresenterImpl _gamingRedbagPresenter;

	/// <summary>
	/// Stored when the info dialog opens. Every claim and result dialog uses it, and a doubled
	/// result doubles its point in place.
	/// </summary>
	private RB _redBag;

	private RewardedVideoAdLoader _rewardedVideoAdLoader;

	private bool _isRewarded;

	public GamingRedbagAction(FightWindowController fightWindowController, GameObject gameObjectPrefb, GameObject prefbRedbagInThePocket)
	{
		_fightWindowController = fightWindowController;
		_gameingRedTipGameObjectPrefb = gameObjectPrefb;
		_prefbRedbagInThePocket = prefbRedbagInThePocket;
		_gamingRedbagPresenter = new GamingRedbagPresenterImpl();
		_gamingRedbagPresenter.Attach(this);
	}

	public void showGamingRedbagDialog(RB redbag)
	{
		// Only one info dialog exists at a time; a repeat call keeps the first packet and sends no
		// show event.
		if (_gameRedbagInfoDialog == null)
		{
			_redBag = redbag;
			GameObject gameObject = _fightWindowController.forceInstantiate(_gameingRedTipGameObjectPrefb);
			_gameRedbagInfoDialog = gameObject.GetComponent<GamingRedbagInfoDialog>();
			_gameRedbagInfoDialog.setOnGamingRedbagInfoActionListener(this);
			_gameRedbagInfoDialog.setOnDismissListener(this);
			_gameRedbagInfoDialog.initWithRedbag(redbag);
			_gameRedbagInfoDialog.show(_fightWindowController.gameObject);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("number", string.Empty + Prefmanager.get().getLastLevel());
			Player.getPlayer().sendEventWithValue(Event.InGame_HongBao_Show, dictionary);
		}
	}

	public void dismissGamingRedbagDialog()
	{
		if (_gameRedbagInfoDialog != null)
		{
			_gameRedbagInfoDialog.dismiss();
			_gameRedbagInfoDialog = null;
		}
	}

	public void showRedbagInThePocket(RB redbag)
	{
		if (_redbagInThePocketDialog == null)
		{
			GameObject gameObject = _fightWindowController.forceInstantiate(_prefbRedbagInThePocket);
			_redbagInThePocketDialog = gameObject.GetComponent<RedbagInThePocketDialog>();
			_redbagInThePocketDialog.initWithRedbag(redbag, "gaming");
			_redbagInThePocketDialog.setOnRedbagTipsActionListener(this);
			_redbagInThePocketDialog.setOnDismissListener(this);
			_redbagInThePocketDialog.show(_fightWindowController.gameObject);
		}
	}

	public void dismissRedbagInThePocketDialog()
	{
		if (_redbagInThePocketDialog != null)
		{
			_redbagInThePocketDialog.dismiss();
			_redbagInThePocketDialog = null;
		}
	}

	public void onCloseClicked(GamingRedbagInfoDialog dialog)
	{
		dismissGamingRedbagDialog();
	}

	public void onGamingRedbagGetDoubleClicked(GamingRedbagInfoDialog dialog)
	{
		dismissGamingRedbagDialog();
		// Both claim paths clear DataManager's gaming packet before anything else happens.
		DataManager.get().clearGamingRedbag();
		_isRewarded = false;
		Player.getPlayer().sendEvent(Event.InGame_HongBao_DoubleGet_Click);
		// Loaded but used: prepare a fresh ad. Loaded and unused: show it now. Idle: prepare.
		// Loading: wait. The listener is then added in every case, so a later load plays the
		// video.
		RewardedAdScene rewardedAdSceneInGaming = AdSceneManager.getInstance().getRewardedAdSceneInGaming();
		if (rewardedAdSceneInGaming.isLoaded())
		{
			if (rewardedAdSceneInGaming.isUsed())
			{
				rewardedAdSceneInGaming.prepare();
			}
			else
			{
				_rewardedVideoAdLoader = rewardedAdSceneInGaming.GetRewardedVideoAd();
				_rewardedVideoAdLoader.ShowRewardedVideo();
			}
		}
		else if (!rewardedAdSceneInGaming.isLoading())
		{
			rewardedAdSceneInGaming.prepare();
		}
		_rewardedVideoAdLoader = rewardedAdSceneInGaming.GetRewardedVideoAd();
		_rewardedVideoAdLoader.addOnRewardedVideoLoadListener(this);
	}

	public void onGamingRedbagGetClicked(GamingRedbagInfoDialog dialog)
	{
		dismissGamingRedbagDialog();
		DataManager.get().clearGamingRedbag();
		_fightWindowController.ShowBottomToast("正在领取红包中...");
		// Claims the plain packet at once, with no ad involved.
		_fightWindowController.StartCoroutine(_gamingRedbagPresenter.prepareReceiveGamingRedbag(_redBag));
		Player.getPlayer().sendEvent(Event.InGame_HongBao_SingleGet_Click);
	}

	public void onCloseClicked(RedbagInThePocketDialog dialog)
	{
		dismissRedbagInThePocketDialog();
	}

	public void showReceiveGamingRedbagLoading()
	{
	}

	public void dismissReceiveGamingRedbagLoading()
	{
	}

	public void onReceiveGamingRedbagResult(bool isSuccess, int code, RB redbag)
	{
		dismissGamingRedbagDialog();
		if (!isSuccess)
		{
			_fightWindowController.ShowBottomToast("领取失败");
			return;
		}
		Player.getPlayer().sendEvent(Event.InGame_HongBao_Get_Success);
		_fightWindowController.ShowBottomToast("领取成功");
		showRedbagInThePocket(_redBag);
		Player.getPlayer().sendEvent(Event.Ingame_HongBao_Get_Success_Single);
	}

	public void onRewardedVideoLoaded(RewardedVideoAdLoader loader)
	{
		_rewardedVideoAdLoader.ShowRewardedVideo();
		// Both the pass-game and in-game loading events are sent for this load.
		Player.getPlayer().sendEvent(Event.PassGame_RewardVideo_Loading_Success);
		Player.getPlayer().sendEvent(Event.InGame_RewardVideo_Loading_Success);
	}

	public void onRewardedVideoLoadFailure(RewardedVideoAdLoader loader, int errorCode)
	{
		_rewardedVideoAdLoader = null;
		_fightWindowController.ShowBottomToast("网络异常，领取不翻倍红包.");
		dismissGamingRedbagDialog();
		// Falls back to the plain claim so the player still receives the packet.
		_fightWindowController.StartCoroutine(_gamingRedbagPresenter.prepareReceiveGamingRedbag(_redBag));
	}

	public void onRewardedVideoRewared(RewardedVideoAdLoader loader)
	{
		_isRewarded = true;
	}

	public void onRewardedVideoDismissed(RewardedVideoAdLoader loader)
	{
		dismissGamingRedbagDialog();
		_rewardedVideoAdLoader = null;
		// The reward flag decides the claim: without it the plain packet is claimed, and with it
		// the doubled one.
		if (!_isRewarded)
		{
			_fightWindowController.ShowBottomToast("翻倍失败，领取不翻倍红包.");
			_fightWindowController.StartCoroutine(_gamingRedbagPresenter.prepareReceiveGamingRedbag(_redBag));
		}
		else
		{
			_fightWindowController.ShowBottomToast("翻倍成功，领取红包.");
			_fightWindowController.StartCoroutine(_gamingRedbagPresenter.prepareReceiveGamingDoubleRedbag(_redBag));
		}
		// Prepares the in-game rewarded ad again for the next offer.
		AdSceneManager.getInstance().getRewardedAdSceneInGaming().prepare();
	}

	public void onReceiveGamingDoubleRedbagResult(bool isSuccess, int code, RB redbag)
	{
		dismissGamingRedbagDialog();
		if (!isSuccess)
		{
			_fightWindowController.ShowBottomToast("领取翻倍红包失败");
			return;
		}
		// For example, point 50 becomes 100 before the in-pocket dialog shows it.
		_redBag.point *= 2;
		_fightWindowController.ShowBottomToast("领取翻倍红包成功");
		showRedbagInThePocket(_redBag);
		Player.getPlayer().sendEvent(Event.Ingame_HongBao_Get_Success_Double);
	}

	public void onDismissed(BaseDialog baseDialog)
	{
		// Runs for both dialogs, since each one registers this object as its dismiss listener.
		_fightWindowController.updateUserInfo();
	}

	public void onRewardedVideoShown(RewardedVideoAdLoader loader)
	{
		Player.getPlayer().sendEvent(Event.InGame_RewardVideo_Show);
	}

	public void onRewardedVideoComplete(RewardedVideoAdLoader loader)
	{
		Player.getPlayer().sendEvent(Event.InGame_RewardVideo_Finish);
	}
}
