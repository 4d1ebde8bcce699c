/*
 * Plays a scripted sequence of speech-bubble pages read from a text table in Resources, one page
 * at a time, then destroys itself. Show instantiates the prefab and stores the table path and
 * callbacks. Start then parses the table into _talkData keyed by page number and, after 0.3 s,
 * setDialogData shows page 1. For each page the bubble scales in and the play callback fires.
 * After the voice clip or the page's time runs out, hideDialog fires the stop callback and scales
 * the bubble out, and againShow moves to the next page. The next button cuts the wait short, and
 * running out of pages ends in Close, which calls the end callback.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class DialogPopManager : UIManager
{


    protected string _csvPath;
    protected Action _endcb;
    protected Action<int> _playcb;
    protected Action<int> _stopcb;


    private Transform _pushOut;
    private Transform _skip;

    private Transform _textBg;
    private Transform _arrowPath;
    private Transform _talkText;
    /// <summary>
    /// 1-based page counter. setDialogData reads keys 1 to Count, so the table's page numbers must
    /// run from 1 without gaps or the dictionary lookup throws.
    /// </summary>
    private int _talkDataIndex = 1;
    private Dictionary<int, DataDialog> _talkData;
    /// <summary>
    /// One table row. Fields whose cells are empty in the table keep their defaults (0 or null).
    /// </summary>
    struct DataDialog
    {
        public string talkWords;
        public string musicpath;
        public int time;
        /// <summary>
        /// Side of the bubble when the page is unmasked: 1 puts it on the right and any other value
        /// on the left. The value is also used as the arrow's x scale.
        /// </summary>
        public int sScale;
        public int ableMask; //是否遮罩文本框
    }

    /// <summary>
    /// Seconds the page stays up after scaling in: the clip length or voTime, plus 0.5.
    /// </summary>
    private float _delayTime;
    /// <summary>
    /// Gates the next button. It is false from the moment a page starts showing until its scale-in
    /// tween completes.
    /// </summary>
    private bool _isBtnNextCan = true;
    
    /// <summary>
    /// Bubble positions for right, left and centred pages. Each is used with the matching pivot
    /// below, so the bubble scales about that point.
    /// </summary>
    private Vector3 _pushOutR = new Vector3(170, -300, 0);
    private Vector3 _pushOutL = new Vector3(-170, -300, 0);
    private Vector3 _pushOutM = new Vector3(0, -300F, 0);
    
    private Vector2 _pushPivotR=new Vector2(1f,0.5f);
    private Vector2 _pushPivotL=new Vector2(0f,0.5f);
    private Vector2 _pushPivotM = new Vector2(0.5f, 0.5f);

    /// <summary>
    /// Instantiates the prefab, points its canvas at the main camera and stores the arguments. The
    /// table is only read in Start, so the values stored here are in place before parsing.
    /// </summary>
    public static DialogPopManager Show(string csvPath, Action endcb=null, Action<int> playcb =null, Action<int> stopcb=null  )
    {
        var prefab = ResourcesLoader.loadResources(GameData.Instance.projectPrivateSymbol+"/DialogPop");
        GameObject _go = Instantiate(prefab) as GameObject;
        _go.transform.GetComponent<Canvas>().worldCamera = Camera.main;
        DialogPopManager _ret = _go.GetComponent<DialogPopManager>();
        _ret.initListData(csvPath, endcb, playcb,stopcb);
        return _ret;
    }
    public void setOrderInLayer(int order)
    {
        transform.GetComponent<Canvas>().sortingOrder = order;
    }
    /// <summary>
    /// Shows or hides the skip button. Enabling it also adds the touch listener again.
    /// </summary>
    public void setNextBtnEnable(bool enable)
    {
        _skip.gameObject.SetActive(enable);
        if (enable)
        {
            _pushOut.GetComponentInChildren<UIButtonDown>().AddListener(btnTouchListener);
        }
    }
    /// <summary>
    /// Handles to the pending hide timer and the pending next-page timer. They are stopped together
    /// so a skipped page does not advance twice.
    /// </summary>
    Coroutine m_hideCoroutine;
    Coroutine m_againCoroutine;
    /// <summary>
    /// Ends the dialog from outside. After the current frame it stops all audio and both timers,
    /// and Close still runs the end callback.
    /// </summary>
    public  IEnumerator stopDialogDestory()
    {
             yield return new WaitForEndOfFrame();
	    AudioManager.Instance.StopAll(false);
        if (m_hideCoroutine != null)
            this.StopCoroutine(m_hideCoroutine);

        m_hideCoroutine = null;

        if (m_againCoroutine != null)
            this.StopCoroutine(m_againCoroutine);

        m_againCoroutine = null;
        Close();
    }
    public void initListData(string csvPath, Action endscb, Action<int> playcb, Action<int> stopcb)
    {
        _csvPath = csvPath;
        _endcb = endscb;
        _playcb = playcb;
        _stopcb = stopcb;
    }
    

    /// <summary>
    /// Caches the bubble parts and starts the bubble at zero scale, so it stays hidden until the
    /// first showDialog tween.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        _pushOut = _transform.Find("pushOut");
        _pushOut.localScale = new Vector3(0f,0f,1f);
        _textBg = _pushOut.Find("TextBg");
        _arrowPath = _textBg.Find("arrowPath");
        _talkText = _pushOut.Find("TalkText");
    }
    protected override void Start()
    {
        base.Start();
        _talkData = new Dictionary<int, DataDialog>();
        loadCsvData();

        StartCoroutine(StartShow());
    }

    
    
    /// <summary>
    /// The skip button is the first UIButtonDown under the bubble. OnDisable removes the same
    /// listener.
    /// </summary>
    protected override void OnEnable()
    {
        _skip = _pushOut.GetComponentInChildren<UIButtonDown>().transform;
        _pushOut.GetComponentInChildren<UIButtonDown>().AddListener(btnTouchListener);
    }

    /// <summary>
    /// Ignored while a page is scaling in. Otherwise it stops the voice and cancels both timers, so
    /// delayHideDialog cannot hide the page a second time. It then hides the page at once, which
    /// advances through againShow.
    /// </summary>
    private void btnTouchListener(GameObject obj)
    {
        if (_isBtnNextCan)
        {

			AudioManager.Instance.StopAll(false);
            if (m_hideCoroutine != null)
                this.StopCoroutine(m_hideCoroutine);

            m_hideCoroutine = null;

            if (m_againCoroutine != null)
                this.StopCoroutine(m_againCoroutine);

            m_againCoroutine = null;
            hideDialog();
            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol+"/Tools/button36",1f , 0, true);
        }
        
    }
    
    protected override void OnDisable()
    {
        UIButtonDown temp = _pushOut.GetComponentInChildren<UIButtonDown>();
        if (temp != null)
        {
            temp.RemoveListener(btnTouchListener);
        }
    }

    IEnumerator StartShow()
    {
        yield return new WaitForSeconds(0.3f);
        setDialogData();
    }
    void setDialogData()
    {
        // Shows page _talkDataIndex, or closes once the index passes the page count.
        if (_talkDataIndex <= _talkData.Count)
        {
            DataDialog talkData = _talkData[_talkDataIndex];
            _talkText.GetComponent<Text>().text = talkData.talkWords;
            // Voice clips are looked up in Resources under the project prefix plus voPath.
            AudioClip aClip = Resources.Load<AudioClip>(GameData.Instance.projectPrivateSymbol+"/"+talkData.musicpath);
            if (aClip)
            {
                AudioManager.Instance.PlaySoundEffect(aClip,1f,0.5f);
                // Example: a 2.4 s clip keeps the page up for 2.9 s. With no clip and voTime 3,
                // the page stays up for 3.5 s.
                _delayTime = aClip.length + 0.5f;
            }
            else
            {
                _delayTime = talkData.time + 0.5f;
            }

            RectTransform _rectTmp = _pushOut.GetComponent<RectTransform>();
            // Masked pages sit in the centre with the arrow scaled to zero. Other pages are placed
            // right or left by sScale.
            if (talkData.ableMask == 1)
            {
                //遮罩
                _arrowPath.localScale=Vector3.zero;
                _rectTmp.pivot = _pushPivotM;
                _pushOut.localPosition = _pushOutM;
            }
            else
            {
                //不遮罩
                    if (talkData.sScale==1)
                    {
                        _rectTmp.pivot = _pushPivotR;
                        _pushOut.localPosition = _pushOutR;
                    }
                    else
                    {
                        _rectTmp.pivot=_pushPivotL;
                        _pushOut.localPosition = _pushOutL;
                    }
                // An sScale of 1 leaves the arrow as it is, while a value such as -1 mirrors it
                // horizontally.
                _arrowPath.localScale = new Vector3(talkData.sScale,1f,1f);
            }
            showDialog();
            _isBtnNextCan = false;
        }
        else
        {
            Close();
        }
    }

    

    public void showDialog()
    {
        // The scale-in takes 0.5 s. Only when it completes is the button enabled, the play
        // callback given the page number and the hide timer started.
        _pushOut.DOScale(new Vector3(1f, 1f, 1f), 0.5f).OnComplete(() =>
            {
                _isBtnNextCan = true;
                if (_playcb!=null)
                    _playcb(_talkDataIndex);
                m_hideCoroutine = StartCoroutine(delayHideDialog());
            });
    }

    IEnumerator delayHideDialog()
    {
        yield return new WaitForSeconds(_delayTime);
        hideDialog();
    }
    /// <summary>
    /// Tells the stop callback which page ended, scales the bubble out over 0.5 s and schedules the
    /// next page.
    /// </summary>
    public void hideDialog()
    {
        if (_stopcb!=null)
            _stopcb(_talkDataIndex);
        _pushOut.DOScale(new Vector3(0f, 0f, 1f), 0.5f);
        m_againCoroutine = StartCoroutine(againShow());
    }

    IEnumerator againShow()
    {
        // The 0.7 s wait covers the 0.5 s scale-out before the next page's text is set. Each page
        // therefore takes 0.5 s in, then the delay, then 0.7 s.
        yield return new WaitForSeconds(0.7f);
        _talkDataIndex++;
        setDialogData();
    }

    protected virtual void Close()
    {

        _pushOut.DOScale(new Vector3(0f, 0f, 1f), 0.5f).OnComplete(() =>
        {
            if (_endcb != null)
            {
                _endcb();
            }
            Destroy(gameObject);

        });
    }



    /// <summary>
    /// Loads the csv data.
    /// </summary>
    /// <param name="endcbl">Endcbl.</param>
    private void loadCsvData(Action endcbl = null)
    {
        // Row 0 is the header naming each column, and every later row becomes one page. Each row
        // needs at least as many cells as the header, and numeric columns must parse as ints. A
        // repeated page number makes Dictionary.Add throw.
        TextAsset binAsset = Resources.Load(_csvPath) as TextAsset;
        List<List<string>> lineList = MyDecode(binAsset.ToString());
        List<string> temList = lineList[0];
        int talkLen = lineList.Count;
        int cellLen = lineList[0].Count;
        for (int i = 1; i < talkLen; i++)
        {
            List<string> it = lineList[i];
            DataDialog data = new DataDialog();
            int index = 0;
            data.ableMask = 0;

            for (int j = 0; j < cellLen; j++)
            {
                string words = it[j];
                // Empty cells are skipped, leaving the field at its default.
                if (String.IsNullOrEmpty(words)) continue;
                
                switch (temList[j].ToString())
                {
                    case "page":
                        // A row without a page value is stored under key 0, which setDialogData
                        // never reads.
                        index = int.Parse(words);
                        break;
                    case "words":
                        data.talkWords = words;
                        break;
                    case "voPath":
                        data.musicpath = words;
                        break;
                    case "voTime":
                        data.time = int.Parse(words);
                        break;
                    case "leftOrRight":
                        data.sScale = int.Parse(words);
                        break;
                    case "enableMask":
                        data.ableMask = int.Parse(words);
                        break;
                }
            }
            _talkData.Add(index, data);
        }
        if (endcbl != null)
            endcbl();
    }

    /// <summary>
    /// Splits text into rows of cells. '@' separates cells, and '\r' (optionally followed by '\n')
    /// ends a row. A cell that starts with a quote may contain separators, with a doubled quote
    /// standing for one quote. Example: page@words\r\n1@Hi gives [[page, words], [1, Hi]]. Only
    /// '\r' ends a row; a lone '\n' stays in the cell text.
    /// </summary>
    public List<List<string>> MyDecode(string text)
    {
        if (text == null)
        {
            return null;
        }

        List<List<string>> ret = new List<List<string>>();
        List<string> items = new List<string>();
        string cell = string.Empty;
        bool isInQuote = false;
        bool empty = true;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (isInQuote)
            {
                if (c == '\"')
                {
                    if (i < text.Length - 1 && text[i + 1] == '\"')
                    {
                        cell += '\"';
                        i++;
                    }
                    else
                    {
                        isInQuote = false;
                    }
                }
                else
                {
                    cell += c;
                }
            }
            else
            {
                switch (c)
                {
                    case '@':
                        items.Add(cell);
                        cell = string.Empty;
                        empty = true;
                        break;
                    case '\"':
                        // A quote opens quoted mode only at the start of a cell. Later in a cell
                        // it is kept as text.
                        if (empty)
                        {
                            isInQuote = true;
                        }
                        else
                        {
                            cell += c;
                        }
                        break;
                    case '\r':
                        // empty is true right after a separator, so a row ending in '@' still gets
                        // a final empty cell.
                        if (cell.Length > 0 || empty)
                        {
                            items.Add(cell);
                            cell = string.Empty;
                        }
                        ret.Add(items);
                        items = new List<string>();
                        empty = true;
                        if (i < text.Length - 1 && text[i + 1] == '\n')
                        {
                            i++;
                        }
                        break;
                    default:
                        empty = false;
                        cell += c;
                        break;
                }
            }
        }

        // EOF signifies end of previous cell
        if (cell.Length > 0 || (empty && items.Count > 0))
        {
            items.Add(cell);
        }
        // Text that ends with a line break leaves items empty here, so no blank final row is
        // added.
        if (items.Count > 0)
        {
            ret.Add(items);
        }
        return ret;
    }
}
