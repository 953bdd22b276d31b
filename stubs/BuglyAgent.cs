// Stand-in for the Bugly crash reporter: with its exception handler on, unhandled exceptions are
// written to the game's log instead of being reported.
using System;
using UnityEngine;

public static class BuglyAgent
{
    private static bool _debugMode;
    private static bool _handlerEnabled;

    public static void ConfigDebugMode(bool enable)
    {
        _debugMode = enable;
    }

    public static void InitWithAppId(string appId)
    {
        Debug.Log("Bugly init " + appId + (_debugMode ? " (debug)" : ""));
    }

    public static void EnableExceptionHandler()
    {
        if (!_handlerEnabled)
        {
            _handlerEnabled = true;
            AppDomain.CurrentDomain.UnhandledException += (sender, args) => Debug.Log("Bugly crash: " + args.ExceptionObject);
        }
    }
}
