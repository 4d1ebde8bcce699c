/*
 * Spawns bubbles under the hovered target while the tool is dragged, and completes once maxCount
 * bubbles exist. A hover that follows a pointer move larger than movingCheck tries AddBubble at
 * the drag trigger point. AddBubble rejects any spot within minDistance of an existing bubble.
 * Each accepted bubble raises onCountChange and advances a shared progress bar. Reaching maxCount
 * fires onComplete, disables the target collider, finishes the tool and sends it back.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;

public class BubbleTool : CollisionTriggerTool
{
    public Transform[] bubblePrefabs;
    public int maxCount = 50;
    public float minDistance = 0.3f;
    public float maxDistance = 0.7f;
    public float minBubbleScale = 1f;
    public float maxBubbleScale = 1.2f;

    public float movingCheck = 0.02f;
    /// <summary>
    /// Position of the drag target at the previous hover, so bubbles are added only after the
    /// pointer has actually moved.
    /// </summary>
    Vector2 m_dragPos;

    [Tooltip("偏移量")]
    public Vector3 _posDeltaIndicator = Vector3.zero;

    List<Transform> m_Bubbles = new List<Transform>();

    /// <summary>
    /// Fraction of bubbles placed, from 0 to 1. With maxCount 50 and 20 bubbles it is 0.4, which
    /// the bar shows as 40.
    /// </summary>
    public float progress
    {
        get
        {
            return 1.0f * m_Bubbles.Count / maxCount;
        }
    }


    public List<Transform> bubbles => m_Bubbles;

    [SerializeField]
    protected UnityEvent _onCountChange = new UnityEvent();
    public UnityEvent onCountChange => _onCountChange;


    [SerializeField]
    protected UnityEvent m_onComplete = new UnityEvent();

    public UnityEvent onComplete => m_onComplete;

    private ProgressBar _proBar;

    /// <summary>
    /// Creates one progress bar at Start, reused by every drag.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        _proBar = ProgressBar.AddBarToScene();
    }

    /// <summary>
    /// Same as the base version, except each indicator is offset from the collider's bounds centre
    /// by _posDeltaIndicator.
    /// </summary>
    public override void showIndicators()
    {
        foreach (Collider2D col in colliders)
        {
            if (col.enabled && col.gameObject.activeSelf)
            {
                Indicators.Instance.showIndicator(col.bounds.center + _posDeltaIndicator, col.gameObject.name, ToolTips.Direction.FACE_DEFAULT, toolTipsPrefab);
            }
        }
    }

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if (_proBar != null)
        {
            _proBar.showProgress();
            _proBar.SetPersent(progress * 100);
        }
        
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        _proBar.hideProgress(0);
    }

    /// <summary>
    /// Only the first filtered collider counts. m_dragPos is updated on every hover over an enabled
    /// collider, so the check compares consecutive hovers; with movingCheck 0.02, a 0.01 shift adds
    /// nothing.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                Vector2 newPos = m_drag.dragTarget.position;
                if (Vector2.Distance(newPos, m_dragPos) > movingCheck)
                { 
                    AddBubble(m_drag.triggerPos.position, col.transform);
                    if (_proBar != null)
                    {
                        _proBar.SetPersent(progress * 100);
                    }
                }
                m_dragPos = newPos;
            }
            break;
        }
    }

    void AddBubble(Vector3 worldPos, Transform parent)
    {
        // Once the limit is reached, further hovers add nothing.
        if (m_Bubbles.Count >= maxCount)
        {
            return;
        }

        //find nearest bubble is too near
        for (int i = 0; i < m_Bubbles.Count; i++)
        {
            Transform bubble = m_Bubbles[i];
            if (bubble)
            {
                if (Vector2.Distance(bubble.position, worldPos) <= minDistance)
                {
                    return;
                }
            }
        }

        //generate bubble
        Transform prefab = bubblePrefabs[Random.Range(0, bubblePrefabs.Length)];
        // Random.Range with int arguments excludes its upper bound, so every prefab index can be
        // picked. An empty bubblePrefabs array would throw here.
        Transform bubbleTrans = Instantiate(prefab);
        bubbleTrans.SetParent(parent);

        Vector3 scale = prefab.localScale * Random.Range(minBubbleScale, maxBubbleScale);
        bubbleTrans.DOScale(scale, 0.25f);

        // The world position is set first, then read back in the parent's local space. This lets z
        // be zeroed and the random offset applied in the parent's units.
        bubbleTrans.position = worldPos;
        var pos = bubbleTrans.localPosition;
        pos.z = 0;
        float rx = Random.value > 0 ? 1 : -1;
        float ry = Random.value > 0 ? 1 : -1;
        // Each bubble gets a z of -count × 0.001, so the eleventh bubble (count 10) sits at -0.01.
        pos += new Vector3(Random.Range(minDistance, maxDistance) * rx, Random.Range(minDistance, maxDistance) * ry, -(m_Bubbles.Count)*0.001f);
        bubbleTrans.localPosition = pos;

        m_Bubbles.Add(bubbleTrans);

        _onCountChange.Invoke();

        // Completion disables the hovered target's collider and blocks input, so no more hovers
        // reach this tool.
        if (m_Bubbles.Count >= maxCount)
        {
            m_onComplete.Invoke();
            parent.GetComponent<Collider2D>().enabled = false;
            finishTool();
            removeIndicators();

            SetDragEnable(false);
            SetTouchEnable(false);

            m_drag.BackPosition();
            _proBar.hideProgress(0.7f);
        }
    }

    /// <summary>
    /// Also stops the audio tracked by m_dragingToolSoundId and clears the id, so a second call
    /// stops nothing.
    /// </summary>
    public override void finishTool()
    {
        base.finishTool();
        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }

}
