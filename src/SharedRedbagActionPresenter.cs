/*
 * Presenter coroutine that prepares receiving a shared RB.
 */
using System.Collections;
using System.Collections.Generic;

public interface SharedRedbagActionPresenter
{
    public IEnumerator prepareDoReceiveSharedRedbag(RB redbag);
}
