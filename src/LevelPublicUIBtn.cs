/*
 * Wires the level's shared home and camera buttons while the object is enabled and removes those
 * listeners when it is disabled.
 */
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class LevelPublicUIBtn : MonoBehaviour
{
    public Transform _BtnHome;
    public Transform _BtnCamera;
    private static System.Action my;

    void Start()
    {

    }
    private void OnEnable()
    {
        if (_BtnHome)
            _BtnHome.GetComponent<UIButtonDown>().AddListener(homeUITouch);
        if (_BtnCamera)
            _BtnCamera.GetComponent<UIButtonDown>().AddListener(cameraTouch);

    }
    private void OnDisable()
    {
        if (_BtnHome)
            _BtnHome.GetComponent<UIButtonDown>().RemoveListener(homeUITouch);
        if (_BtnCamera)
            _BtnCamera.GetComponent<UIButtonDown>().RemoveListener(cameraTouch);
    }
    private void homeUITouch()
    {

        // The scene change to Map happens only in this popup's callback, with ShowAdsInMH set to
        // true first.
        PopCommManager.Show(1, () =>
        {
            GameData.Instance.ShowAdsInMH = true;
            MySceneManager.Instance.replaceSceneNoAds("Map", true, 0.3f, true);
        });


    }

    private void cameraTouch()
    {
        PhotoBoxManager.Show();
    }
}
