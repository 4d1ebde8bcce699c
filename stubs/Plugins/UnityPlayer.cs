// Stand-in for the native side's UnitySendMessage (UnityPlayer.UnitySendMessage on Android, UnitySendMessage on iOS): how a native plugin answers a script.
using UnityEngine;

public static class UnityPlayer
{
    /// <summary>
    /// Calls methodName with message on the active object named objectName; the answer is lost
    /// when no such object exists, as on a device.
    /// </summary>
    public static void UnitySendMessage(string objectName, string methodName, string message)
    {
        GameObject go = GameObject.Find(objectName);
        if (go != null)
        {
            go.SendMessage(methodName, message);
        }
    }
}
