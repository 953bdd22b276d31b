/*
 * Declares a coroutine-returning method that prepares receiving the given daily RB.
 */
using System.Collections;
using System.Collections.Generic;


public interface DailyRedbagActionPresenter
{
    public IEnumerator prepareDoReceiveDailyRedbag(RB redbag);
}
