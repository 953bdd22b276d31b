/*
 * Drives the daily random red-packet flow on the fight window: an info dialog, a claim run by a
 * presenter, and an in-pocket result dialog. The constructor attaches this object to the presenter
 * as its view, so claim results come back through onReceiveDailyRedbagResult. The claim coroutine
 * runs on the FightWindowController and uses the packet stored when the info dialog was shown.
 * Both dialogs are instantiated from prefabs and register this object as their dismiss listener,
 * so closing either one refreshes the controller's user info and state.
 */
using UnityEngine;

public class DailyRedbagAction : OnDailyRedbagInfoActionListener, DailyRedbagActionView, OnRedbagInThePocketDialogActionListener, OnDismissListener
{
	private FightWindowController _fightWindowController;

	private DailyRedbagInfoDialog _dailyRedbagInfoDialog;

	private RedbagInThePocketDialog _redbagInThePocketDialog;

	private GameObject _prefbGameObjectDailyRedbagInfo;

	private GameObject _prefbRedbagInThePocket;

	/// <summary>
	/// Set by showDailyRedbagDialog and reused for the claim and the result dialog, so a claim
	/// depends on an earlier show.
	/// </summary>
	private RB _redbag;

	private DailyRedbagActionPresenterImpl _dailyRedbagPresenterImpl;

	public DailyRedbagAction(FightWindowController pFightWindowController, GameObject gameObjectDailyRedbagInfo, GameObject prefbRedbagInThePocket)
	{
		_fightWindowController = pFightWindowController;
		_prefbGameObjectDailyRedbagInfo = gameObjectDailyRedbagInfo;
		_prefbRedbagInThePocket = prefbRedbagInThePocket;
		_dailyRedbagPresenterImpl = new DailyRedbagActionPresenterImpl();
		// Registers this object as the presenter's view, so its loading and result calls land in
		// the methods below.
		_dailyRedbagPresenterImpl.Attach(this);
	}

	public void onCloseClicked()
	{
		Player.getPlayer().sendEvent(Event.Random_HongBao_Close_Click);
		dismissDailyRedbagDialog();
	}

	public void onDailyRedbagGetClicked()
	{
		// The info dialog closes before the claim starts. The coroutine is hosted on the
		// controller.
		dismissDailyRedbagDialog();
		Player.getPlayer().sendEvent(Event.Random_HongBao_Get_Click);
		_fightWindowController.StartCoroutine(_dailyRedbagPresenterImpl.prepareDoReceiveDailyRedbag(_redbag));
	}

	public void showDailyRedbagDialog(RB redbag)
	{
		_redbag = redbag;
		GameObject gameObject = _fightWindowController.forceInstantiate(_prefbGameObjectDailyRedbagInfo);
		_dailyRedbagInfoDialog = gameObject.GetComponent<DailyRedbagInfoDialog>();
		_dailyRedbagInfoDialog.initWithRedbag(redbag);
		_dailyRedbagInfoDialog.setOnDailyRedbagInfoActionListener(this);
		_dailyRedbagInfoDialog.setOnDismissListener(this);
		_dailyRedbagInfoDialog.show(_fightWindowController.gameObject);
		Player.getPlayer().sendEvent(Event.Random_HongBao_Show);
	}

	public void showRedbagInThePocket(RB redbag)
	{
		Player.getPlayer().sendEvent(Event.Random_HongBao_Get_Success);
		GameObject gameObject = _fightWindowController.forceInstantiate(_prefbRedbagInThePocket);
		_redbagInThePocketDialog = gameObject.GetComponent<RedbagInThePocketDialog>();
		_redbagInThePocketDialog.initWithRedbag(redbag, "daily_random");
		_redbagInThePocketDialog.setOnRedbagTipsActionListener(this);
		_redbagInThePocketDialog.setOnDismissListener(this);
		_redbagInThePocketDialog.show(_fightWindowController.gameObject);
	}

	public void dismissRedbagInThePocketDialog()
	{
		if (_redbagInThePocketDialog != null)
		{
			_redbagInThePocketDialog.dismiss();
			_redbagInThePocketDialog = null;
		}
	}

	public void dismissDailyRedbagDialog()
	{
		if (_dailyRedbagInfoDialog != null)
		{
			_dailyRedbagInfoDialog.dismiss();
			_dailyRedbagInfoDialog = null;
		}
	}

	public void onReceiveDailyRedbagResult(bool isSuccess, int responseCode, RB redbag)
	{
		// Closes the info dialog in case it is still open; if it is already gone, the null check
		// makes this a no-op.
		dismissDailyRedbagDialog();
		if (isSuccess)
		{
			// Shows the packet stored at show time rather than the redbag argument.
			showRedbagInThePocket(_redbag);
		}
		else
		{
			_fightWindowController.ShowBottomToast("领取红包失败");
		}
	}

	public void onCloseClicked(RedbagInThePocketDialog dialog)
	{
		dismissRedbagInThePocketDialog();
	}

	/// <summary>
	/// Left empty, so the daily claim shows no loading indicator.
	/// </summary>
	public void showReceiveDailyBagLoading()
	{
	}

	public void dismissReceiveDailyBagLoading()
	{
	}

	/// <summary>
	/// Runs for both dialogs, since each one registers this object as its dismiss listener.
	/// </summary>
	public void onDismissed(BaseDialog baseDialog)
	{
		_fightWindowController.updateUserInfo();
		_fightWindowController.checkUserState();
	}
}
