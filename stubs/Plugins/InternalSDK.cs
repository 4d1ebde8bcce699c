// Stand-in for the native platform SDK: the network check answers ready; alert and rate-us dialogs are logged.
using UnityEngine;

public class InternalSDK
{
    protected readonly string callbackObjectName;

    /// <summary>
    /// callbackObjectName is the object whose IInternalSDKInterface methods get the answers.
    /// </summary>
    public InternalSDK(string callbackObjectName)
    {
        this.callbackObjectName = callbackObjectName;
    }

    public void checkNetwork()
    {
        UnityPlayer.UnitySendMessage(callbackObjectName, "OnNetworkIsReady", string.Empty);
    }

    public void popAlertDialog(string message)
    {
        Debug.Log("[InternalSDK] alert: " + message);
    }

    public void rateUs()
    {
        Debug.Log("[InternalSDK] rate us");
    }
}
