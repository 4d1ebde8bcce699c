/*
 * Plays a two-part dialogue scene with four speech elements that slide in from the sides. Start
 * must run before playTalk, because it caches the children and pushes them 10 units off their
 * places. As the first DialogPopManager dialogue's steps stop, talk_2 and talk_3 come in; when it
 * finishes, a sound plays, talk_4 slides in and the second dialogue starts. Its end slides all
 * four out, fades talkBG, calls _talkFinishCall and destroys the object.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class L3CrezyTalk : MonoBehaviour
{
	private Transform _talk1;

	private Transform _talk2;

	private Transform _talk3;

	private Transform _talk4;

	private Vector3 _talk_2Pos;

	private Vector3 _talk_3Pos;

	private DialogPopManager _pop;

	public Action _talkFinishCall;

	private Vector3 talkOffset = new Vector3(10f, 0f, 0f);

	private void Start()
	{
		base.transform.localPosition = new Vector3(0f, 0f, -10f);
		_talk1 = base.transform.Find("talk_1");
		_talk2 = base.transform.Find("talk_2");
		_talk_2Pos = _talk2.localPosition;
		_talk3 = base.transform.Find("talk_3");
		_talk_3Pos = _talk3.localPosition;
		_talk4 = base.transform.Find("talk_4");
		// talk_1 and talk_3 start 10 units to the right, while talk_2 and talk_4 start 10 units to
		// the left. Only talk_2 and talk_3 have their home positions stored.
		_talk1.localPosition += talkOffset;
		_talk2.localPosition -= talkOffset;
		_talk3.localPosition += talkOffset;
		_talk4.localPosition -= talkOffset;
	}

	public void playTalk()
	{
		_pop = DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_3_1", dialogFinish, dialogPlayCallB, dialogStopCallB);
		_talk1.DOLocalMoveX(0f, 1f);
	}

	private void dialogPlayCallB(int step)
	{
	}

	private void dialogStopCallB(int step)
	{
		// Step 1 brings talk_2 home and step 2 brings talk_3 home; any other step moves nothing.
		switch (step)
		{
		case 1:
			_talk2.DOLocalMove(_talk_2Pos, 1f);
			break;
		case 2:
			_talk3.DOLocalMove(_talk_3Pos, 1f);
			break;
		}
	}

	private void dialogFinish()
	{
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/glassbroken", 1f, 0.8f);
		StartCoroutine(showdialogTwo());
	}

	private IEnumerator showdialogTwo()
	{
		// talk_4 starts sliding in 2.5 s after the first dialogue ends and takes 1 s; the second
		// dialogue opens as that slide ends.
		yield return new WaitForSeconds(2.5f);
		_talk4.DOLocalMoveX(0f, 1f);
		yield return new WaitForSeconds(1f);
		_pop = DialogPopManager.Show(GameData.Instance.projectPrivateSymbol + "/DialogConfigLevel_3_1ex", dialogFinish1, dialogPlayCallB1, dialogStopCallB1);
	}

	private void dialogPlayCallB1(int step)
	{
	}

	private void dialogStopCallB1(int step)
	{
	}

	private void dialogFinish1()
	{
		ontalkfinish();
	}

	public void ontalkfinish()
	{
		// Each talk leaves toward the side opposite its entry: talk_1 came from +10 and goes to x
		// -10, while talk_4 came from -10 and goes to +10.
		_talk1.DOLocalMoveX(0f - talkOffset.x, 0.6f);
		_talk2.DOLocalMoveX(talkOffset.x, 0.6f);
		_talk3.DOLocalMoveX(0f - talkOffset.x, 0.6f);
		// Only the last tween waits for completion, since all four take 0.6 s; the background fade
		// then takes another 0.6 s.
		_talk4.DOLocalMoveX(talkOffset.x, 0.6f).OnComplete(delegate
		{
			base.transform.Find("talkBG").GetComponent<SpriteRenderer>().DOFade(0f, 0.6f)
				.OnComplete(delegate
				{
					// The callback runs before Destroy, so a receiver can still reach this object.
					if (_talkFinishCall != null)
					{
						_talkFinishCall();
					}
					UnityEngine.Object.Destroy(base.gameObject);
				});
		});
	}
}
