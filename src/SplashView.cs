/*
 * Receives splash fetch results, each with a success flag and error code: a key message, a User,
 * GameData with a from-network flag, and RB lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface SplashView
{
   public void onFetchedSecretKeyResult(bool isSuccess, int errorCode, string message);
   public void onFetchedUserInfoResult(bool isSuccess, int errorCode, User user);
   public void onFetchedGameLevelDataResult(bool isSuccess, int errorCode, GameData gameData, bool fromnet);
   public void onFetchedDailyRedbagsResult(bool isSuccess, int errorCode, List<RB> redbags);
   public void onFetchedStageRedbagsResult(bool isSuccess, int errorCode, List<RB> redbags);
   /// <summary>
   /// Matches MonoBehaviour.StartCoroutine, so a MonoBehaviour implementer already satisfies it.
   /// </summary>
   public Coroutine StartCoroutine(IEnumerator routine);
}
