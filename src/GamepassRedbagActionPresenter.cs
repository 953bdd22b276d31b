/*
 * Presenter coroutine that prepares receiving a game pass RB, optionally with a rewarded video.
 */
using System.Collections;
using System.Collections.Generic;


public interface GamepassRedbagActionPresenter
{
    public IEnumerator prepareReceiveGamePassRedbag(RB redbag, bool withRewardedVideo);
}
