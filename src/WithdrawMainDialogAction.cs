/*
 * Binds the withdraw dialog found on the given GameObject to the fight window controller, which
 * receives its actions. showDialog makes it visible and reloads its data, and ignores its
 * argument.
 */
using UnityEngine;

public class WithdrawMainDialogAction
{
	private FightWindowController _fightWindowController;

	private WithdrawMainDialog withdrawMainDialog;

	public WithdrawMainDialogAction(FightWindowController fightWindowController, GameObject withdrawMain)
	{
		_fightWindowController = fightWindowController;
		withdrawMainDialog = withdrawMain.GetComponent<WithdrawMainDialog>();
		withdrawMainDialog.setOnWithdrawActionListener(fightWindowController);
	}

	public void showDialog(GameObject gameObject)
	{
		withdrawMainDialog.toggleVisible(true);
		withdrawMainDialog.initData();
	}
}
