/*
 * Runs at launch. It loads saved game and unlock data, applies the sound setting and ad removal,
 * and seeds data on the first run. It then plays music and replaces the scene with the home scene,
 * but only inside the network check callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;

public class LanchPageViewController : MonoBehaviour {
    public AudioClip bgMusic;



	private void Awake()
	{

	}

	void Start () {

		GameData.Instance.loadDatas();
        UnlockManager.instance.loadData();


        // The listener volume is all or nothing, set from the saved AudioOn flag.
        AudioListener.volume = GameData.Instance.AudioOn?1:0;

        if (UnlockManager.instance.isFullUnlocked || UnlockManager.instance.isAdsUnlocked) {
            PluginManager.Instance.IsAdRemovedByIAP = true;
        }

        if (GameData.Instance.isFirstRun()) {
            GameData.Instance.initGameData();
        }

        PluginManager.Instance.AddNetworkCheckCallBack((msg) => {
            AudioManager.Instance.PlayBgMusic(bgMusic,true);
            MySceneManager.Instance.replaceSceneNoAds(MySceneManager.HomeScene, false,4,true);
        });
        StartCoroutine(sendscreen());
	}
    IEnumerator sendscreen()
    {
        yield return new WaitForSeconds(1.5f);
        EventHelper.sendScreenEvent("comb1.0_studio");
    }

}
