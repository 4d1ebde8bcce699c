// Stand-in for the native share/album service: SaveImage writes the image into an album folder under persistentDataPath.
using System.IO;
using UnityEngine;

public class SharePlugin
{
    protected readonly string callbackObjectName;

    /// <summary>
    /// callbackObjectName is the object whose IShareInterface methods get the answers.
    /// </summary>
    public SharePlugin(string callbackObjectName)
    {
        this.callbackObjectName = callbackObjectName;
    }

    /// <summary>
    /// Writes the first length bytes of data as the next IMG_nnnn.jpg in
    /// persistentDataPath/Album/albumName and answers OnSaveImageSuccessed with the file's path.
    /// </summary>
    public void SaveImage(string albumName, byte[] data, int length)
    {
        string folder = Application.persistentDataPath + "/Album/" + albumName;
        Directory.CreateDirectory(folder);
        string file = folder + "/IMG_" + (Directory.GetFiles(folder).Length + 1).ToString("D4") + ".jpg";
        using (FileStream stream = File.Create(file))
        {
            stream.Write(data, 0, length);
        }
        UnityPlayer.UnitySendMessage(callbackObjectName, "OnSaveImageSuccessed", file);
    }
}
