/*
 * Shows the level-failure dialog. On restart, it zeroes the saved level and scores, then has the
 * controller reset the game panel.
 */
using UnityEngine;

public class LevelFailureAction : OnLevelFailureActionListener
{
	private FightWindowController _fightWindowController;

	private GameObject _prefbGameobjectLevelFailure;

	private LevelFailureWidget _levelFailureDialog;

	public LevelFailureAction(FightWindowController fightWindowController, GameObject prefbLebelFailure)
	{
		_fightWindowController = fightWindowController;
		_prefbGameobjectLevelFailure = prefbLebelFailure;
	}

	public void onRestartClicked()
	{
		dismissDialog();
		// The saved values are zeroed before resetGamePanelData runs, so the panel reset sees them
		// already cleared.
		Prefmanager.get().setLastLevel(0);
		Prefmanager.get().setCurrentScore(0);
		Prefmanager.get().setLastLevelScore(0);
		_fightWindowController.resetGamePanelData();
		Player.getPlayer().sendEvent(Event.Game_Fail_TryAgain_Click);
	}

	public void showDialog()
	{
		GameObject gameObject = _fightWindowController.forceInstantiate(_prefbGameobjectLevelFailure);
		_levelFailureDialog = gameObject.GetComponent<LevelFailureWidget>();
		_levelFailureDialog.setOnRestartClickListener(this);
		_levelFailureDialog.show(_fightWindowController.gameObject);
	}

	public void dismissDialog()
	{
		if (_levelFailureDialog != null)
		{
			_levelFailureDialog.dismiss();
			_levelFailureDialog = null;
		}
	}
}
