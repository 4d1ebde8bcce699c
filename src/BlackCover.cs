/*
 * Fades in a black cover, then types a fixed closing message into a child Text one character at a
 * time while a voice line plays and a typing sound is started through PlayMusic. When the last
 * character appears, the typing sound is stopped by its GUID and _callback fires once. Start
 * empties the text and chains the fade into startshowWord, which switches on the per-frame typing
 * in Update.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class BlackCover : MonoBehaviour {
    private Image _black;
    private Text _Text;
    private bool _Updateen;
    private string _typeaudio;
    private int _frameCount;
    private int _wordLength;
    private AudioClip _clip;
    private string _word = "Who is the “Moon”? How did she/he know Isabelle’s secret?\nStay tuned for our next game!";
    private int perunm = 1;
    public System.Action _callback;
    void Start()
    {
        _black = this.transform.Find("black").GetComponent<Image>();
        _Text = this.transform.Find("Text").GetComponent<Text>();
        _Text.text = string.Empty;
        _black.DOFade(1, 1.5f).SetDelay(0.6f).OnComplete(startshowWord);
    }
    private void startshowWord () {
        _Updateen = true;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/DialogVo/DLevel_5/Who is the Moon", 1f, 0.8f, true);
        _typeaudio = AudioManager.Instance.PlayMusic(GameData.Instance.projectPrivateSymbol + "/UI/Type", 1f, true, false, true);
    }
    private void Update()
    {
        if (_Updateen)
        {
            _frameCount++;
            // A character is added every third frame: the counter goes 1, 2, 3 and resets at 3, so
            // at 60 fps the message grows by about 20 characters per second.
            if (_frameCount > 2)
            {

                _frameCount = 0;
                _wordLength++;
                _Text.text = _word.Substring(0, _wordLength);
                if (_wordLength >= _word.Length)
                {
                    if (_typeaudio != null)
                    {
                        AudioManager.Instance.StopMusicByGUID(_typeaudio);
                    }
                    _Updateen = false;
                    if (_callback != null)
                    {
                        _callback();
                    }
                }
            }
        }
    }
}
