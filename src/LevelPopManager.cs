/*
 * Shows a level popup whose image and voice are loaded from the page name passed to ShowLevelPop,
 * and closes it when the voice ends. The page name is kept in a static field because Awake reads
 * it, so it is set before Show is called.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Collections;
using UnityEngine.UI;

public class LevelPopManager : PopUpUIManager {
    static string _showPage;
    private string soundPath;
    private string audioGuid;
    public Image _levelImg;
    public static void ShowLevelPop(string showpage){
         _showPage = showpage;
        Show(GameData.Instance.projectPrivateSymbol+"/LevelPop");
    }
    public static  void ShowLevelPop(string showpage,Action cb){
       _showPage = showpage;
        Show(GameData.Instance.projectPrivateSymbol+"/LevelPop",cb);
    }
	 protected override void Awake()
	    {
	        base.Awake();
	         if (_levelImg != null)
        {
	        // The sprite arrives asynchronously and is applied only if it is found.
	        ResourcesLoader.Instance.loadStreamingAssets<Sprite>("LevelPop/"+_showPage, (obj) =>
	            {
	                if(obj!=null)
	                    _levelImg.sprite = obj as Sprite;
	        });
	        }

        soundPath ="LevelPop/" + _showPage;
            AudioClip aClip = Resources.Load<AudioClip>(soundPath);
            if (aClip)
            {
            
                audioGuid = AudioManager.Instance.PlayMusic(aClip,1.0f,true,false);
            }
        // Without a clip the wait is zero, so the popup closes right away.
        StartCoroutine(delayClose(aClip ? aClip.length : 0f));

	    }
    private IEnumerator delayClose(float lengthd)
    {
        yield return new WaitForSeconds(lengthd);
        Close();
    }

    protected override void Close()
    {
        // Stops the music by the id that PlayMusic returned, then runs the base close.
        AudioManager.Instance.StopMusicByGUID(audioGuid);
        base.Close();
    }
}
