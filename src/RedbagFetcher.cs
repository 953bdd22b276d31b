/*
 * Requests the stage red bags for a level and stores them in DataManager when the request succeeds
 * with code 0. HTTP, network and nonzero-code failures are dropped without any report to the
 * caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;


public class RedbagFetcher
{

    public static IEnumerator fetchStageRedbag(int level)
    {
        string deviceId = Prefmanager.get().getDeviceId();
        // A new GUID is generated for each request and sent as the key.
        string key = Guid.NewGuid().ToString();
        using UnityWebRequest postReq =  HttpUtils.getStageRedbags(deviceId,key,level);
        yield return postReq.SendWebRequest();
        HttpUtils.printHttpRequestInfo(postReq);
        if (!postReq.isHttpError && !postReq.isNetworkError)
        {
            var response = RedbagListResponse.parse(postReq.downloadHandler.text);
            if (response.code == 0)
            {
                List<RB> redbags = response.data;
                DataManager.get().saveRedbags(redbags);
            }
        }
    }
}
