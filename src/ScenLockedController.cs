/*
 * Lock overlay over a level. It fades in a dark mask, pops in a pulsing lock button and opens a
 * mini store offer for that level. Buying through the offer, or an unlock-levels or unlock-full
 * message, calls Remove, which animates the overlay away, runs the removed callback and destroys
 * it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScenLockedController : MonoBehaviour {

	public static ScenLockedController Instance;

	Tween m_yoyoTween;
	public Image mask;
	public Transform lockBtn;
	[HideInInspector]
	public int unlockId;
	public System.Action removed;
	Vector3 m_lockBtnScale;

	/// <summary>
	/// Zeroing both offsets puts the rect's edges on its anchors. The button stays disabled until
	/// the intro ends, and _isShopShowed turns true a quarter second after the first offer, so
	/// OnClickLock ignores taps before then.
	/// </summary>
	IEnumerator Start() {
		(transform as RectTransform).offsetMin = new Vector2(0f, 0f);
		(transform as RectTransform).offsetMax = new Vector2(0f, 0f);
		
		Instance = this;
		m_lockBtnScale = lockBtn.localScale;

		mask.color = new Color(0, 0, 0, 0);
		lockBtn.localScale = Vector3.zero;
		lockBtn.GetComponent<Button>().enabled = false;

		yield return mask.DOFade(0.3f, 0.25f).WaitForCompletion();
		yield return lockBtn.DOScale(m_lockBtnScale, 0.5f).SetEase(Ease.OutBack).WaitForCompletion();

		// Loops forever between the base scale and 10% larger, until Remove kills it.
		m_yoyoTween = lockBtn.transform.DOScale(m_lockBtnScale * 1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo);

		yield return new WaitForSeconds(0.25f);
		ShowVideoAlert();
		lockBtn.GetComponent<Button>().enabled = true;
		Messenger.AddListener("event_unlock_levels", Remove);
		Messenger.AddListener("event_unlock_full", Remove);

		yield return new WaitForSeconds(0.25f);
		_isShopShowed = true;
	}

	bool _isShopShowed = false;

	void ShowVideoAlert() {
		StoreManager.ShowMiniStore(StoreManager.MiniStoreType.LEVEL_SCENE, "Level_" + unlockId, () => {
			OnUnlock();
		});
	}

	void OnUnlock() {
		UnlockManager.instance.SaveUnlock(UnlockManager.UnLockTime.UnLockInTime, "Level_" + unlockId);
		Remove();
	}

	public void OnClickMap() {
		MySceneManager.Instance.replaceSceneNoAds("Map",true,0.2f);
	}

	public void OnClickLock() {
		// Remove sets enabled to false and clears m_yoyoTween, so taps during or after removal do
		// nothing.
		if (enabled && m_yoyoTween != null && _isShopShowed) {
			AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/button_common");
			ShowVideoAlert();
		}
	}

	void OnDestroy() {
		Messenger.RemoveListener("event_unlock_full", Remove);
		Messenger.RemoveListener("event_unlock_levels", Remove);
	}

	public void Remove() {
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/KeyUnlock");
		// Unsubscribing here stops later unlock messages from calling Remove again, and disabling
		// the component makes OnClickLock ignore taps.
		Messenger.RemoveListener("event_unlock_levels", Remove);
		Messenger.RemoveListener("event_unlock_full", Remove);


		enabled = false;
		if (m_yoyoTween != null) {
			m_yoyoTween.Kill();
			m_yoyoTween = null;
		}
		lockBtn.GetComponent<Button>().interactable = false;
		lockBtn.DOScale(0f, 0.4f).SetEase(Ease.InBack);
		// The fade waits 0.3 s so it follows the lock shrink. The removed callback, Destroy and
		// clearing Instance happen only once the fade completes.
		mask.DOFade(0.0f, 0.25f).SetDelay(0.3f).OnComplete(() => {
			if (removed != null) {
				removed();
			}
			Destroy(gameObject);
			Instance = null;
		});
		
	}
}
