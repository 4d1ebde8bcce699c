/*
 * Shows a two-choice dialog that slides in under the root Canvas, passes true to _Callback if a
 * button whose name starts with "1" is pressed and false otherwise, then slides out and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogChooseContral : MonoBehaviour {


    public System.Action<bool> _Callback = null;
    UIButtonDown[] _btndowns;
    float _wordMidY = 0f;
    bool _chooseone = false;


    /// <summary>
    /// Parents the new dialog to the root "/Canvas" object, resets its local position and scale,
    /// and returns its controller.
    /// </summary>
    public static DialogChooseContral ShowDialogChoose()
    {

        GameObject dialog = Instantiate(ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol + "/DialogChoose")) as GameObject;
        Transform t_panel = GameObject.Find("/Canvas").transform;
        if (t_panel != null)
        {
            dialog.transform.SetParent(t_panel);
            dialog.transform.localPosition = Vector3.zero;
            dialog.transform.localScale = Vector3.one;
            return dialog.GetComponent<DialogChooseContral>();
        }
        else
        {
            return null;
        }
    }


    public void setWords(string word1,string word2)
    {

        // Child Text components get word1 and word2 in hierarchy order.
        string[] words = { word1, word2 };
        Text[] texts = this.GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].text = words[i];
        }
    }

    // Use this for initialization
    void Start () {


        // The ±65535 starting values are overwritten by the first button. For example, buttons at
        // y 100 and -60 give a _wordMidY of -60 + 160/2 = 20.
        float minY = 65535;
        float maxY = -65535;
        this.transform.localPosition = new Vector3(800, 0, 0);
        transform.DOLocalMoveX(0, 0.6f);

        _btndowns = this.GetComponentsInChildren<UIButtonDown>();
        for(int i=0;i<_btndowns.Length;i++)
        {

            _btndowns[i].AddListener(onChooseTouch);
            minY = _btndowns[i].transform.localPosition.y <= minY?_btndowns[i].transform.localPosition.y:minY;
            maxY = _btndowns[i].transform.localPosition.y >= maxY? _btndowns[i].transform.localPosition.y:maxY;

        }
        _wordMidY = minY + ((maxY - minY) / 2);
    }

    void onChooseTouch(GameObject button)
    {

        if (button.name.StartsWith("1"))
        {
            _chooseone = true;
        }
        else
        {
            _chooseone = false;
        }

        // Taking the handler off every button makes the first press the only answer.
        for (int i = 0; i < _btndowns.Length; i++)
        {

            _btndowns[i].RemoveListener(onChooseTouch);

        }
        Close();
    }

    void Close(GameObject obj)
    {
        obj.transform.DOScaleX(0f, 0.4f).SetDelay(0.8f).OnComplete(() =>
            {
                if (_Callback != null)
                {
                    _Callback(_chooseone);
                }
                Destroy(this.gameObject);
            });
    }

    /// <summary>
    /// Slides back out to x 800 after a 0.5 s delay, then reports the choice before destroying the
    /// dialog.
    /// </summary>
    void Close()
    {
        transform.DOLocalMoveX(800, 0.6f).SetDelay(0.5f).OnComplete(() =>
        {
            if (_Callback != null)
            {
                _Callback(_chooseone);
            }
            Destroy(this.gameObject);
        });
    }
}
