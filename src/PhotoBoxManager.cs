/*
 * Captures the whole screen into a popup preview and lets the player save it to the device album.
 * Start runs TakingPhoto, which changes the main camera's culling mask, shows a logo, runs an
 * optional hook, reads the frame into a texture, encodes it as JPEG and writes a local copy. It
 * then restores the camera and animates the popup in. The download button asks PluginManager for
 * permission, and the plugin's save events answer with an alert.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class PhotoBoxManager : PopUpUIManager
{
	private Transform _background;
	private static Action _callBack;
	private Transform _btnDownload;

	private RawImage _photo;

	private Transform _Background;

	private Transform _titlelogo;

	public Transform _closePath;
	public Transform _downlodPath;

	private byte[] _photoBytes;

	private string _photoPath;

	private Rect _rect;

	private static Action _preCallBack;

	private static Action _afterCallBack;

	/// <summary>
	/// The hooks are static, so they can be set before the popup instance exists. TakingPhoto runs
	/// cb1 just before the capture and cb2 after the preview is sized, and clears each one so it
	/// runs once.
	/// </summary>
	public static void Show(Action cb1, Action cb2)
	{
		_preCallBack = cb1;
		_afterCallBack = cb2;
		Show();
	}

	public static void Show()
	{
		Show(GameData.Instance.projectPrivateSymbol + "/photoBox");
	}

	public static void Show(Action cb)
	{
		Show(GameData.Instance.projectPrivateSymbol + "/photoBox", cb);
	}

	/// <summary>
	/// Does its own lookups instead of calling base.Awake. PopUp starts at zero scale and the mask
	/// fully transparent, so nothing shows until ShowUI animates them after the capture.
	/// </summary>
	protected override void Awake()
	{
		_gameObject = base.gameObject;
		_transform = base.transform;
		_btnDownload = _transform.Find("PopUp/Download");
		CloseBtn = _transform.Find("PopUp/Close");
		_photo = _transform.GetComponentInChildren<RawImage>();
		Mask = _transform.Find("Mask").GetComponent<Image>();
		PopUp = _transform.Find("PopUp");
		if (PopUp)
		{
			PopUp.localScale = Vector3.zero;
		}
		Color color = Mask.color;
		color.a = 0f;
		Mask.color = color;
		_Background = PopUp.Find("Background");
		_titlelogo = base.transform.Find("logo");
	}

	protected override void addListener()
	{
		base.addListener();
		onButtonClick(_btnDownload, download);
		// Must stay matched with removeListener, so that a closed popup's handlers are not left on
		// PluginManager's events.
		PluginManager.Instance.OnImageSaveFailed += OnImageSaveFailed;
		PluginManager.Instance.OnImageSaveSuccessed += OnImageSaveSuccessed;
	}

	protected override void removeListener()
	{
		base.removeListener();
		removeButtonClick(_btnDownload, download);
		PluginManager.Instance.OnImageSaveFailed -= OnImageSaveFailed;
		PluginManager.Instance.OnImageSaveSuccessed -= OnImageSaveSuccessed;
	}

	private void download()
	{
		Save();
	}

	protected override void Start()
	{
		StartCoroutine(TakingPhoto());
	}

	/// <summary>
	/// A mask of -1 sets every layer bit, so all layers render; -33 is that mask with one bit
	/// cleared, so one layer is left out of the captured frame.
	/// </summary>
	private void setHideCamera(bool hide_)
	{
		Camera mainCamera = GameObject.Find("/Main Camera").GetComponent<Camera>();
		if (hide_)
		{
			mainCamera.cullingMask = -33;
		}
		else
		{
			mainCamera.cullingMask = -1;
		}
	}

	private IEnumerator TakingPhoto()
	{
		AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/button_camera");
		setHideCamera(true);
		_titlelogo.gameObject.SetActive(true);
		// Waits a frame so the mask change and the logo are drawn before the hook runs, then waits
		// again so the hook's changes are drawn too. ReadPixels copies the current render target,
		// which at end of frame holds the finished image.
		yield return new WaitForEndOfFrame();
		if (_preCallBack != null)
		{
			_preCallBack();
			_preCallBack = null;
		}
		yield return new WaitForEndOfFrame();
		_rect = new Rect(0f, 0f, Screen.width, Screen.height);
		Texture2D tex = new Texture2D((int)_rect.width, (int)_rect.height, TextureFormat.RGB24, false);
		tex.ReadPixels(_rect, 0, 0, false);
		tex.Apply();
		_photo.texture = tex;
		_photoBytes = tex.EncodeToJPG(90);
		_photoPath = SaveToLocal();
		setHideCamera(false);
		ShowUI();
		_titlelogo.gameObject.SetActive(false);
		yield return new WaitForEndOfFrame();
		// The photo is scaled by the smaller ratio, so it ends at most 492 wide and 639 tall, and
		// the background is scaled along the other axis to match. Example: on a 1080 by 1920
		// screen scaleX is about 0.456 and scaleY about 0.333, so the else branch scales the photo
		// by 0.333 and the background's x by 0.333 × 1080 / 492 ≈ 0.73.
		_photo.SetNativeSize();
		float scaleX = 492f / _rect.width;
		float scaleY = 639f / _rect.height;
		if (scaleY > scaleX)
		{
			_photo.transform.localScale = new Vector3(scaleX, scaleX, scaleX);
			float backgroundScaleY = scaleX * _rect.height / 639f;
			_Background.transform.localScale = new Vector3(1f, backgroundScaleY, 1f);
		}
		else
		{
			_photo.transform.localScale = new Vector3(scaleY, scaleY, scaleY);
			float backgroundScaleX = scaleY * _rect.width / 492f;
			_Background.transform.localScale = new Vector3(backgroundScaleX, 1f, 1f);
		}
		if (_afterCallBack != null)
		{
			_afterCallBack();
			_afterCallBack = null;
		}
	}

	private IEnumerator TakingPhoto2()
	{
		yield return new WaitForEndOfFrame();
		print("=====" + Screen.width + "=====" + Screen.height);
		RenderTexture _rt = RenderTexture.GetTemporary(Screen.width, Screen.height, 16);
		_rt.autoGenerateMips = false;
		GameObject go = new GameObject();
		Camera camera = go.AddComponent<Camera>();
		camera.clearFlags = CameraClearFlags.Depth;
		camera.cullingMask = -1;
		camera.backgroundColor = Camera.main.backgroundColor;
		camera.orthographic = Camera.main.orthographic;
		camera.orthographicSize = Camera.main.orthographicSize;
		camera.transform.position = Camera.main.transform.position;
		camera.targetTexture = _rt;
		camera.Render();
		camera.targetTexture = null;
		UnityEngine.Object.Destroy(go);
		RenderTexture.active = _rt;
		Rect _rect = new Rect(0f, 0f, Screen.width, Screen.height);
		Texture2D tex = new Texture2D((int)_rect.width, (int)_rect.height, TextureFormat.ARGB32, false);
		tex.ReadPixels(_rect, 0, 0, false);
		tex.Apply();
		RenderTexture.active = null;
		_photoBytes = tex.EncodeToPNG();
		SaveToLocal();
	}

	/// <summary>
	/// The white mask at full alpha fades to zero as a flash. The mask is then reset to 60% black
	/// as the backdrop and the popup grows in. Only then are the close and download buttons moved
	/// to their marker transforms and scaled in.
	/// </summary>
	private void ShowUI()
	{
		Color color = Color.white;
		color.a = 1f;
		Mask.color = color;
		Mask.gameObject.SetActive(true);
		Mask.DOFade(0f, 0.5f).OnComplete(delegate
		{
			PopUp.gameObject.SetActive(true);
			PopUp.localScale = Vector3.zero;
			color = Color.black;
			color.a = 0.6f;
			Mask.color = color;
			PopUp.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(delegate
			{
				CloseBtn.position = _closePath.position;
				CloseBtn.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);

				_btnDownload.position = _downlodPath.position;
				_btnDownload.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
			});
		});
	}

	/// <summary>
	/// Assigning OnPermissionAction replaces any earlier handler. If permission is granted, the
	/// bytes go to SaveImage and the result comes back through the events bound in addListener; if
	/// it is refused, the failure alert is shown only on Android.
	/// </summary>
	private void Save()
	{
		PluginManager.Instance.OnPermissionAction = delegate(bool granted, string requestCode)
		{
			if (granted)
			{
				PluginManager.Instance.sharePlugin.SaveImage("Pretty Little Liar", _photoBytes, _photoBytes.Length);
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				OnImageSaveFailed();
			}
		};
		PluginManager.Instance.RequestPermission();
	}

	private void OnImageSaveFailed()
	{
		PluginManager.Instance.internalSDk.popAlertDialog("Fail to save. This app does not have the access to your photos or videos.");
	}

	private void OnImageSaveSuccessed()
	{
		PluginManager.Instance.internalSDk.popAlertDialog("Photo saved in album.");
	}

	/// <summary>
	/// Returns the written path, or null when nothing was captured. In the editor the last six
	/// characters of dataPath (the Assets folder name) are dropped, so the file lands in the
	/// project folder; on devices it goes to persistentDataPath, overwriting any earlier file.
	/// </summary>
	private string SaveToLocal()
	{
		if (_photoBytes != null && _photoBytes.Length > 0)
		{
			if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			{
				string editorPath = Application.dataPath.Substring(0, Application.dataPath.Length - 6) + "/screenshot.png";
				File.WriteAllBytes(editorPath, _photoBytes);
				return editorPath;
			}
			string devicePath = Application.persistentDataPath + "/screenshot.png";
			File.WriteAllBytes(devicePath, _photoBytes);
			return devicePath;
		}
		return null;
	}
}
