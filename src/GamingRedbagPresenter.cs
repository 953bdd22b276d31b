/*
 * Presenter exposing a coroutine that prepares receiving an in-game RB.
 */
using System.Collections;
using System.Collections.Generic;


public interface GamingRedbagPresenter
{
    public IEnumerator prepareReceiveGamingRedbag(RB redbag);
}
