/*
 * Writes every message to the player's info log under the fixed tag "Unity3D".
 */
using UnityEngine;

public class LogUtils {
    public static void Log(string message) {
        Player.getPlayer().logI("Unity3D", message);
    }
}
