/*
 * Renders a separate camera into an off-screen texture of resWidth by resHeight, reads the pixels
 * back and writes them as JPEG bytes to a file under Application.persistentDataPath. LateUpdate
 * captures once TakeHiResShot sets blee to 1 or aw exceeds 100, then resets both, while TakeShot
 * runs the same steps on demand. A preview object is hidden during the capture and restored after
 * it, and printimg then tries to show a base64 image stored in PlayerPrefs on Test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ScreenCapture : MonoBehaviour
{
	public int resWidth = 100;
	public int resHeight = 100;
	public string screenShotURL = "http://dev.unity.site:8888/screenshot.php";
	public GameObject prew;
	public GameObject cam;
	public RawImage Test;
	public int blee;
	private bool takeHiResShot;
	public Texture hurricane;
	public Image cami;
	public GameObject zi;
	public GameObject zil;
	public GameObject zif;
	public int aw;
	private string dobava = "";
	public string wn;
	public int zanoza;
	private void Start()
	{
		PlayerPrefs.GetString("WorldName");
	}
	/// <summary>
	/// Only {0} appears in the format, so the result is Application.dataPath followed by
	/// "/screenshots/screen_.png"; width, height and the timestamp do not change it.
	/// </summary>
	public static string ScreenShotName(int width, int height)
	{
		return string.Format("{0}/screenshots/screen_.png", new object[]
		{
			Application.dataPath,
			width,
			height,
			System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")
		});
	}
	public void TakeHiResShot()
	{
		this.blee = 1;
	}
	private void LateUpdate()
	{
		// Returns unless a shot was requested or aw is above 100; aw = 101 starts a capture with
		// no request.
		if (this.aw <= 100 && this.blee != 1)
		{
			return;
		}
		// zanoza records that the preview was visible, so only then is it shown again at the end.
		if (this.prew.activeInHierarchy)
		{
			this.zanoza = 1;
			this.prew.SetActive(false);
		}
		this.cam.SetActive(true);
		this.aw = 0;
		RenderTexture renderTexture = new RenderTexture(this.resWidth, this.resHeight, 24);
		this.cam.GetComponent<Camera>().targetTexture = renderTexture;
		Texture2D texture2D = new Texture2D(this.resWidth, this.resHeight, TextureFormat.RGB24, false);
		this.cam.GetComponent<Camera>().Render();
		// ReadPixels copies from the active render texture, so the target must be active here and
		// cleared before it is destroyed.
		RenderTexture.active = renderTexture;
		texture2D.ReadPixels(new Rect(0f, 0f, this.resWidth, this.resHeight), 0, 0);
		this.cam.GetComponent<Camera>().targetTexture = null;
		RenderTexture.active = null;
		UnityEngine.Object.Destroy(renderTexture);
		texture2D.EncodeToJPG();
		ScreenCapture.ScreenShotName(this.resWidth, this.resHeight);
		this.takeHiResShot = false;
		this.cam.GetComponent<Camera>().Render();
		this.blee = 0;
		string text = PlayerPrefs.GetString("WorldName") + "|-capt|" + base.GetComponent<normal>().keyNum;
		this.WriteTextureToFile(text, texture2D);
		UnityEngine.Object.Destroy(texture2D);
		this.printimg();
		this.cam.SetActive(false);
		if (this.zanoza == 1)
		{
			this.zanoza = 0;
			this.prew.SetActive(true);
		}
	}
	/// <summary>
	/// Encodes the texture as JPEG and names the file from the world name and the normal
	/// component's keyNum: world "City" with keyNum 3 gives "City--capt-3", and with Tthumba 1 it
	/// gives "clipart-T-capt-3".
	/// </summary>
	public void WriteTextureToFile(string tag, Texture2D tex)
	{
		byte[] array = tex.EncodeToJPG();
		Convert.ToBase64String(array);
		this.wn = PlayerPrefs.GetString("WorldName");
		this.dobava = "";
		if (base.GetComponent<normal>().Tthumba == 1)
		{
			this.dobava = "T";
			this.wn = "clipart";
		}
		string path = this.wn + "-" + this.dobava + "-capt-" + base.GetComponent<normal>().keyNum;
		File.WriteAllBytes(Application.persistentDataPath + "/" + path, array);
	}
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		yield break;
	}
	/// <summary>
	/// Looks up the world name plus "|-capt|" and keyNum in PlayerPrefs and returns when nothing is
	/// stored; LoadImage resizes the 2x2 texture, and Test changes only when decoding succeeds.
	/// </summary>
	public void printimg()
	{
		string encoded = PlayerPrefs.GetString(PlayerPrefs.GetString("WorldName") + "|-capt|" + base.GetComponent<normal>().keyNum, "");
		if (!(encoded != "") || string.IsNullOrEmpty(encoded))
		{
			return;
		}
		byte[] array = Convert.FromBase64String(encoded);
		Texture2D texture2D = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		if (texture2D.LoadImage(array))
		{
			this.Test.texture = texture2D;
		}
	}
	/// <summary>
	/// Returns null when the key is missing or empty or the data is not a decodable image.
	/// </summary>
	public static Texture2D ReadTextureFromPlayerPrefs(string tag)
	{
		string encoded = PlayerPrefs.GetString(tag, null);
		if (!string.IsNullOrEmpty(encoded))
		{
			byte[] data = Convert.FromBase64String(encoded);
			Texture2D texture2D = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			if (texture2D.LoadImage(data))
			{
				return texture2D;
			}
		}
		return null;
	}
	/// <summary>
	/// Same capture as LateUpdate, but the preview, blee and aw are left untouched.
	/// </summary>
	public void TakeShot(int frameNum)
	{
		this.cam.SetActive(true);
		RenderTexture renderTexture = new RenderTexture(this.resWidth, this.resHeight, 24);
		this.cam.GetComponent<Camera>().targetTexture = renderTexture;
		Texture2D texture2D = new Texture2D(this.resWidth, this.resHeight, TextureFormat.RGB24, false);
		this.cam.GetComponent<Camera>().Render();
		RenderTexture.active = renderTexture;
		texture2D.ReadPixels(new Rect(0f, 0f, this.resWidth, this.resHeight), 0, 0);
		this.cam.GetComponent<Camera>().targetTexture = null;
		RenderTexture.active = null;
		UnityEngine.Object.Destroy(renderTexture);
		texture2D.EncodeToJPG();
		ScreenCapture.ScreenShotName(this.resWidth, this.resHeight);
		this.cam.GetComponent<Camera>().Render();
		string text = PlayerPrefs.GetString("WorldName") + "|-capt|" + frameNum;
		this.WriteTextureToFile(text, texture2D);
		UnityEngine.Object.Destroy(texture2D);
		this.printimg();
		this.cam.SetActive(false);
	}
}
