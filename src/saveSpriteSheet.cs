using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one sprite sheet from every saved frame capture in Start and uploads it to the print
/// service when asked.
/// </summary>
public class saveSpriteSheet : MonoBehaviour
{
	public GameObject saveBtn;
	public string ThumbName;
	public string SheetName;
	public GameObject textBtn;
	public GameObject waitText;
	public GameObject imageBtn;
	public Texture2D Pbyter;
	public int camshots;
	public Text solo;
	public GameObject splash;
	public GameObject goButt;
	public int num;
	public int nfr;
	public string wn;
	public Texture2D screenShot;
	private string capar;
	private byte[] byter;
	public RawImage Test;
	public Color[] aBaseTexturePixels;
	public int kavi;
	public string pelle;
	private void Start()
	{
		if (Application.systemLanguage == SystemLanguage.English)
		{
			this.pelle = "English";
		}
		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			this.pelle = "Русский";
		}
		if (Application.systemLanguage == SystemLanguage.Portuguese)
		{
			this.pelle = "Português";
		}
		if (Application.systemLanguage == SystemLanguage.German)
		{
			this.pelle = "Deutsche";
		}
		if (Application.systemLanguage == SystemLanguage.French)
		{
			this.pelle = "Français";
		}
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			this.pelle = "日本";
		}
		if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			this.pelle = "Español";
		}
		this.saveBtn.SetActive(false);
		this.waitText.SetActive(false);
		this.wn = PlayerPrefs.GetString("WorldName", "");
		this.num = 1;
		this.nfr = 0;
		this.camshots = 0;
		// Frames are counted only when the first "-gad-1" file exists; otherwise nfr stays 0 and
		// the sheet is one blank row.
		if (System.IO.File.Exists(Application.persistentDataPath + "/" + this.wn + "-gad-" + 1.ToString()))
		{
			int loop = 1;
			// Probes "-gad-N" for N = 1, 2, ... until one is missing, then steps nfr back so it
			// holds the last existing index.
			while (loop == 1)
			{
				this.nfr++;
				if (!System.IO.File.Exists(string.Concat(new string[]
				{
					Application.persistentDataPath,
					"/",
					this.wn,
					"-gad-",
					this.nfr.ToString()
				})))
				{
					loop = 0;
					this.nfr--;
				}
				// The screen check is skipped on the probe that just failed, so each frame's screen
				// file is counted once.
				if (loop == 1 && System.IO.File.Exists(string.Concat(new string[]
				{
					Application.persistentDataPath,
					"/",
					this.wn,
					"--screen-",
					this.nfr.ToString()
				})))
				{
					this.camshots++;
				}
			}
		}
		// Rows needed, rounded up at 8 frames per row: nfr = 17 gives 2 full rows plus a
		// remainder, so 3 rows. No frames still give one row, as a texture needs a height.
		int rows = this.nfr / 8;
		int fullRowFrames = 8 * rows;
		if (this.nfr > fullRowFrames || this.nfr == 0)
		{
			rows++;
		}
		// Width is 8 columns of 682 px (5456); each row is 358 px high.
		this.screenShot = new Texture2D(5456, rows * 358, TextureFormat.RGBA32, false);
		int framesInRow = 0;
		// Texture rows start at the bottom, so the first frame goes in the top row and later rows
		// move downward.
		int row = rows - 1;
		for (int i = 1; i <= this.nfr; i++)
		{
			framesInRow++;
			this.capar = this.wn + "--capt-" + i.ToString();
			Texture2D capture = new Texture2D(682, 358);
			// Reads "--capt-i" for every counted frame; a frame counted through "-gad-" but
			// lacking its capture file throws here.
			this.byter = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + this.capar);
			capture.LoadImage(this.byter);
			this.byter = null;
			capture.Apply(false);
			this.aBaseTexturePixels = capture.GetPixels();
			UnityEngine.Object.Destroy(capture);
			// Fills exactly a 682x358 block; a capture decoded to another size makes SetPixels
			// fail on the pixel count.
			this.screenShot.SetPixels(682 * (framesInRow - 1), row * 358, 682, 358, this.aBaseTexturePixels);
			this.screenShot.Apply(false);
			// After the 8th column, wrap to column 0 of the row below.
			if (framesInRow == 8)
			{
				framesInRow = 0;
				row--;
			}
		}
	}
	public void zhriSuka()
	{
		this.waitText.SetActive(true);
		// Sum of two draws, range 0 to 19799998; only used as the file and sheet name, so
		// collisions are possible.
		int randomNumber = UnityEngine.Random.Range(0, 9900000) + UnityEngine.Random.Range(0, 9900000);
		this.SheetName = "sheet-" + randomNumber.ToString();
		// Both branches post to the same address.
		if (this.pelle == "Русский")
		{
			base.StartCoroutine(this.PostRequest("https://sprites.example/animation/temp/sabaka.php"));
		}
		else
		{
			base.StartCoroutine(this.PostRequest("https://sprites.example/animation/temp/sabaka.php"));
		}
		this.textBtn.SetActive(false);
		// Locks the image button until the upload finishes; only a failed upload unlocks it.
		this.imageBtn.GetComponent<Button>().interactable = false;
		this.imageBtn.GetComponent<PressHand>().enabled = false;
	}
	private void Update()
	{
	}
	private IEnumerator PostRequest(string url)
	{
		PlayerPrefs.GetString("WorldName");
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("action", "Upload Image");
		// JPG at quality 100 of the whole sheet, uploaded under SheetName so the print link below
		// can find it by the same name.
		wWWForm.AddBinaryData("fileUpload", this.screenShot.EncodeToJPG(100), this.SheetName + ".jpg", "image/jpg");
		WWW www = new WWW(url, wWWForm);
		base.StartCoroutine(this.WaitForRequest(www));
		yield return www;
		// On error the wait text goes, the save button stays hidden and the image button works
		// again.
		if (www.error == null)
		{
			string text = "https://sprites.example/animation/temp/printSpriteSheet.cgi?sheetname=" + this.SheetName;
			this.saveBtn.SetActive(true);
			this.waitText.SetActive(false);
			this.saveBtn.GetComponent<moregames>().adress = text;
			this.saveBtn.GetComponent<moregames>().close = 1;
		}
		else
		{
			this.waitText.SetActive(false);
			this.textBtn.SetActive(true);
			this.imageBtn.GetComponent<Button>().interactable = true;
			this.imageBtn.GetComponent<PressHand>().enabled = true;
		}
	}
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
	}
}
