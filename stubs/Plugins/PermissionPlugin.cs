// Stand-in for the native permission dialog (album access): permission is always granted.
public class PermissionPlugin
{
    protected readonly string callbackObjectName;

    /// <summary>
    /// callbackObjectName is the object whose IPermissionInterface methods get the answers.
    /// </summary>
    public PermissionPlugin(string callbackObjectName)
    {
        this.callbackObjectName = callbackObjectName;
    }

    public void RequestPermission()
    {
        UnityPlayer.UnitySendMessage(callbackObjectName, "onPermissionGranted", string.Empty);
    }
}
