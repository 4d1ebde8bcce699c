/*
 * Walks a marker along path points tagged by LineContralPos ids and keeps the last id reached in a
 * static field, so a recreated marker resumes there. Start snaps the marker to that remembered
 * point. moveToLevel then chains one 0.4 s tween per point between the old and new ids, forward or
 * backward.
 */
using UnityEngine;
using DG.Tweening;

public class HeadContral : MonoBehaviour {
	/// <summary>
	/// Zero means nothing has been recorded yet; Start then sets it to 1 and leaves the marker
	/// where it was placed.
	/// </summary>
	protected static int onContralId = 0;
	public LineContralPos[] linePoint;
	private Vector3 deltaPos = new Vector3 (0, 0.81f, -1);
	// Use this for initialization
	void Start () {
		linePoint = transform.parent.GetComponentsInChildren<LineContralPos> ();

        if (onContralId == 0)
        {
            onContralId = 1;
        }
        else
        {
            for (int i = 0; i < linePoint.Length; i++)
            {
                if (linePoint[i].contralId == onContralId)
                {

                    transform.localPosition = linePoint[i].transform.localPosition+deltaPos;

                    break;
                }
            }
        }
	}

	public void moveToLevel(int contralid,System.Action callbackTemp){
		if (onContralId == contralid) {
			if (callbackTemp!=null) {
				callbackTemp ();
			}
			return;
		}

		Sequence sq = DOTween.Sequence ();


		if (contralid > onContralId) {

			for (int i = 0; i < linePoint.Length; i++) {
				// Example: moving from 2 to 4 appends the points with ids 3 and 4, in array order
				// rather than id order.
				if (linePoint [i].contralId > onContralId && linePoint[i].contralId <= contralid ) {
					sq.Append (transform.DOLocalMove (linePoint [i].transform.localPosition+deltaPos, 0.4f));
				}
			}

		} else {



			for (int i =linePoint.Length-1 ; i >= 0; i--) {
				if(linePoint [i].contralId < onContralId && linePoint[i].contralId >= contralid){
					sq.Append(transform.DOLocalMove(linePoint[i].transform.localPosition+deltaPos,0.4f).SetEase(Ease.InOutSine));

				}
			}

		}



		// The stored id changes only after every step has finished, and the callback runs after
		// that.
		sq.OnComplete (() => {
			onContralId = contralid;
			if (callbackTemp!=null) {
				callbackTemp ();
			}
		});
		sq.Play ();
	}

}
