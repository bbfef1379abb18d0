/*
 * Serialises the drawing of the current frame into delimited strings and posts them, with an
 * author name, tags and a 100x100 JPEG thumbnail, to adress. moon checks the two input fields,
 * builds the thumbnail and sets pidr to 1. Update then spends two frames: the first removes
 * inactive children and Rigidbody2D components under papa, and the second reads line renderers,
 * groups and filled shapes from the normal component on cam, starts PostRequest and sets two flags
 * on normal. PostRequest hides the dialog once the request ends, whether it failed or not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class saveToClipart : MonoBehaviour
{
	public InputField namo1;
	public InputField namo2;
	public GameObject SaveClipartDialog;
	public string grp = "";
	public string gad = "";
	public string zad = "";
	public string csad = "";
	public string cead = "";
	public string ugol = "";
	public string tolst = "";
	public string tolsti = "";
	public string objt = "";
	/// <summary>
	/// Separators used by Update: zpt between entries, zptg between groups or shapes, zptga between
	/// points; Update resets them to "+", "+" and "*" and clears them near the last item.
	/// </summary>
	public string zpt = "|";
	public string zptg = "|";
	public string zptga = "*";
	public int keyNum = 1;
	public string dobava = "";
	public string sc = "";
	public string so = "";
	public string zalpos = "";
	public string zalrot = "";
	public string zalblend = "";
	public string zallev = "";
	public string zalname = "";
	public string zalcol = "";
	public string zal = "";
	public byte[] texByte;
	public byte[] byter;
	public Texture2D inputtexture2D;
	public RawImage rawImage;
	public GameObject cam;
	public GameObject papa;
	/// <summary>
	/// pidr set to 1 by moon starts the upload sequence in Update; kpidr counts frames since then.
	/// </summary>
	public int pidr;
	public int kpidr;
	public string WorldName;
	public string ideha;
	public string adress;
	public GameObject sending;
	public GameObject neterror;
	public GameObject oksending;
	public GameObject ok;
	public GameObject[] respawns;
	public string bu;
	public Color tr;
	public GameObject alerto;
	public GameObject doska;
	private string wn;
	public string[] colors;
	public Vector3 razn;
	/// <summary>
	/// Reuses the id stored under the world name plus "-ideha", or stores a new random number from
	/// 0 to 4699999; PostRequest sends it with keyNum appended, so id "52017" and keyNum 3 give
	/// "520173".
	/// </summary>
	private void Start()
	{
		this.alerto.SetActive(false);
		this.WorldName = PlayerPrefs.GetString("WorldName");
		if (PlayerPrefs.GetString(this.WorldName + "-ideha").Length >= 1)
		{
			this.ideha = PlayerPrefs.GetString(this.WorldName + "-ideha");
			return;
		}
		int num = UnityEngine.Random.Range(0, 4700000);
		PlayerPrefs.SetString(this.WorldName + "-ideha", num.ToString() ?? "");
		this.ideha = num.ToString() ?? "";
		this.ideha = PlayerPrefs.GetString(this.WorldName + "-ideha");
	}
	public void moon()
	{
		// Requires at least 3 characters in namo1 and at least 8 with a hyphen in namo2:
		// "cats-dog" passes, while "catsdogs" shows the alert and nothing is sent.
		if (this.namo1.text.Length >= 3 && this.namo2.text.Length >= 8)
		{
			if (this.namo2.text.Split(new char[]
			{
				'-'
			}).Length <= 1)
			{
				this.alerto.SetActive(true);
				return;
			}
			this.alerto.SetActive(false);
		}
		else
		{
			this.alerto.SetActive(true);
			return;
		}
		this.doska.GetComponent<doska>().DropSelection();
		this.dobava = "";
		this.wn = PlayerPrefs.GetString("WorldName");
		if (this.cam.GetComponent<normal>().Tthumba == 1)
		{
			this.dobava = "T";
			this.wn = "clipart";
		}
		this.pidr = 1;
		// The thumbnail is read from the capture of the frame or draft shown ("clipart-T-capt-"
		// for a draft); without one no thumbnail is sent, not an earlier one.
		this.texByte = new byte[0];
		string captureName = this.wn + "-" + this.dobava + "-capt-" + this.cam.GetComponent<normal>().keyNum;
		if (File.Exists(Application.persistentDataPath + "/" + captureName))
		{
			this.byter = File.ReadAllBytes(Application.persistentDataPath + "/" + captureName);
			Texture2D capture = new Texture2D(1, 1);
			capture.LoadImage(this.byter);
			// Graphics.Blit scales the capture, whatever its size, into the 100x100 render
			// texture, and ReadPixels copies it from the active target into the thumbnail.
			RenderTexture renderTexture = new RenderTexture(100, 100, 24);
			RenderTexture.active = renderTexture;
			Graphics.Blit(capture, renderTexture);
			Texture2D thumbnail = new Texture2D(100, 100);
			thumbnail.ReadPixels(new Rect(0f, 0f, 100f, 100f), 0, 0);
			thumbnail.Apply();
			this.rawImage.texture = thumbnail;
			this.texByte = thumbnail.EncodeToJPG();
			RenderTexture.active = null;
			UnityEngine.Object.Destroy(renderTexture);
			UnityEngine.Object.Destroy(capture);
		}
	}
	/// <summary>
	/// Expects Color.ToString text such as "RGBA(1.000, 0.500, 0.000, 1.000)": Substring drops
	/// "RGBA(" and the closing parenthesis, and the four comma-separated parts become tr, parsed
	/// with the current culture.
	/// </summary>
	private void StringToColor(string sColor)
	{
		sColor = sColor.Substring(5, sColor.Length - 6);
		string[] array = sColor.Split(new char[]
		{
			','
		});
		this.tr = new Color(float.Parse(array[0]), float.Parse(array[1]), float.Parse(array[2]), float.Parse(array[3]));
	}
	private IEnumerator PostRequest(string url)
	{
		string worldName = PlayerPrefs.GetString("WorldName");
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("idd", PlayerPrefs.GetString(PlayerPrefs.GetString("WorldName") + "-ideha") + this.cam.GetComponent<normal>().keyNum);
		// Sent as the world name, a hyphen, then the keyNum copied in Update, for example
		// "City-3".
		wWWForm.AddField("WorldName", worldName + "-" + this.keyNum);
		wWWForm.AddField("gad", this.gad);
		wWWForm.AddField("zad", this.zad);
		wWWForm.AddField("csad", this.csad);
		wWWForm.AddField("cead", this.cead);
		wWWForm.AddField("ugol", this.ugol);
		wWWForm.AddField("tolst", this.tolst);
		wWWForm.AddField("tolsti", this.tolsti);
		wWWForm.AddField("objt", this.objt);
		wWWForm.AddField("grp", this.grp);
		wWWForm.AddField("sc", this.sc);
		wWWForm.AddField("so", this.so);
		wWWForm.AddField("zalpos", this.zalpos);
		wWWForm.AddField("zalrot", this.zalrot);
		wWWForm.AddField("zalblend", this.zalblend);
		wWWForm.AddField("zallev", this.zallev);
		wWWForm.AddField("zalname", this.zalname);
		wWWForm.AddField("zalcol", this.zalcol);
		wWWForm.AddField("zal", this.zal);
		wWWForm.AddField("autName", this.namo1.text);
		wWWForm.AddField("tagos", this.namo2.text);
		// texByte stays empty when no capture file existed, which gives an empty base64 string.
		wWWForm.AddField("capt", Convert.ToBase64String(this.texByte));
		UnityWebRequest uwr = UnityWebRequest.Post(url, wWWForm);
		yield return uwr.SendWebRequest();
		// Both outcomes hide the dialog; the response body is not read.
		if (uwr.isNetworkError)
		{
			this.SaveClipartDialog.SetActive(false);
		}
		else
		{
			this.SaveClipartDialog.SetActive(false);
		}
		yield break;
	}
	private void Update()
	{
		// Runs every frame while pidr is 1; on the first frame kpidr becomes 1 and on the second
		// it becomes 2, which triggers the serialising block below.
		if (this.pidr == 1)
		{
			this.kpidr++;
			for (int i = 0; i < this.papa.GetComponent<Transform>().childCount; i++)
			{
				if (!this.papa.GetComponent<Transform>().GetChild(i).gameObject.activeInHierarchy)
				{
					// Destroy takes effect at the end of the frame, so child indices stay valid
					// inside this loop and the removed children are gone by the next frame's
					// search.
					UnityEngine.Object.Destroy(this.papa.GetComponent<Transform>().GetChild(i).gameObject);
				}
				if (this.papa.GetComponent<Transform>().GetChild(i).gameObject.GetComponent<Rigidbody2D>())
				{
					UnityEngine.Object.Destroy(this.papa.GetComponent<Transform>().GetChild(i).gameObject.GetComponent<Rigidbody2D>());
				}
			}
		}
		if (this.kpidr > 1)
		{
			this.kpidr = 0;
			this.pidr = 0;
			// en-US makes float ToString use a dot, so 1.5 is written "1.5" rather than "1,5" and
			// cannot clash with the comma between coordinates.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			// The array keeps the length of the tag search, and its slots are then filled in order
			// with papa's children.
			this.respawns = GameObject.FindGameObjectsWithTag("line");
			for (int i = 0; i < this.papa.GetComponent<Transform>().childCount; i++)
			{
				this.respawns[i] = this.papa.GetComponent<Transform>().GetChild(i).gameObject;
			}
			this.sc = "";
			this.so = "";
			this.zalcol = "";
			this.zal = "";
			this.grp = "";
			this.gad = "";
			this.zad = "";
			this.csad = "";
			this.cead = "";
			this.ugol = "";
			this.tolst = "";
			this.tolsti = "";
			this.objt = "";
			this.zpt = "+";
			this.zptg = "+";
			this.zptga = "*";
			this.zalpos = "";
			this.zalrot = "";
			this.zalblend = "";
			this.keyNum = this.cam.GetComponent<normal>().keyNum;
			int num = 0;
			// With exactly one line, the last-index test below compares i with 1, which never
			// matches, so that single entry keeps its "+" separator.
			if (this.respawns.Length == 1)
			{
				num = 1;
			}
			// Each group writes the last and then the second-to-last point of every line as
			// "(x,y)*(x2,y2)", with "*" between lines and "+" between groups; two lines give
			// "(a,b)*(c,d)*(e,f)*(g,h)".
			if (this.cam.GetComponent<normal>().GroupsG.Count > 0)
			{
				for (int i = 0; i < this.cam.GetComponent<normal>().GroupsG.Count; i++)
				{
					if (this.cam.GetComponent<normal>().GroupsG[i].ToString().Length > 1)
					{
						if (i == this.cam.GetComponent<normal>().GroupsG.Count - 1)
						{
							this.zptg = "";
						}
						this.zptga = "*";
						for (int j = 0; j < this.cam.GetComponent<normal>().GroupsG[i].Count; j++)
						{
							if (this.cam.GetComponent<normal>().GroupsG[i][j] != null)
							{
								if (j == this.cam.GetComponent<normal>().GroupsG[i].Count - 1)
								{
									this.zptga = "";
								}
								Vector2 position = this.cam.GetComponent<normal>().GroupsG[i][j].GetComponent<LineRenderer>().GetPosition(this.cam.GetComponent<normal>().GroupsG[i][j].GetComponent<LineRenderer>().positionCount - 1);
								Vector2 position2 = this.cam.GetComponent<normal>().GroupsG[i][j].GetComponent<LineRenderer>().GetPosition(this.cam.GetComponent<normal>().GroupsG[i][j].GetComponent<LineRenderer>().positionCount - 2);
								this.grp = string.Concat(new string[]
								{
									this.grp,
									"(",
									position.x.ToString(),
									",",
									position.y.ToString(),
									")*"
								});
								this.grp = string.Concat(new string[]
								{
									this.grp,
									"(",
									position2.x.ToString(),
									",",
									position2.y.ToString(),
									")",
									this.zptga
								});
							}
						}
						this.grp += this.zptg;
					}
				}
			}
			this.so = "";
			this.zal = "";
			this.zalcol = "";
			this.zptg = "+";
			this.zptga = "*";
			this.zallev = "";
			this.zalname = "";
			this.zalpos = "";
			this.zalrot = "";
			this.zalblend = "";
			// For each active shape in Zobj, its color, sorting order, name, position, z rotation,
			// alpha and scale are appended with zpt, which becomes empty at the last index.
			if (this.cam.GetComponent<normal>().Zal.Count >= 0)
			{
				for (int i = 0; i < this.cam.GetComponent<normal>().Zal.Count; i++)
				{
					if (this.cam.GetComponent<normal>().Zobj[i].activeInHierarchy)
					{
						if (i == this.cam.GetComponent<normal>().Zal.Count - 1)
						{
							this.zpt = "";
						}
						this.zalcol = this.zalcol + this.cam.GetComponent<normal>().Zobj[i].GetComponent<MeshRenderer>().material.color.ToString() + this.zpt;
						this.zallev = this.zallev + this.cam.GetComponent<normal>().Zobj[i].GetComponent<MeshRenderer>().sortingOrder + this.zpt;
						this.zalname += this.cam.GetComponent<normal>().Zname[i];
						this.zalname += this.zpt;
						Vector2 vector = new Vector3(this.cam.GetComponent<normal>().Zobj[i].transform.position.x, this.cam.GetComponent<normal>().Zobj[i].transform.position.y);
						this.zalpos = string.Concat(new string[]
						{
							this.zalpos,
							"(",
							vector.x.ToString(),
							",",
							vector.y.ToString(),
							")"
						});
						this.zalpos += this.zpt;
						this.zalrot = this.zalrot + this.cam.GetComponent<normal>().Zobj[i].transform.eulerAngles.z + this.zpt;
						this.zalblend = this.zalblend + this.cam.GetComponent<normal>().Zobj[i].GetComponent<MeshRenderer>().material.color.a + this.zpt;
						this.sc = this.sc + this.cam.GetComponent<normal>().Zobj[i].transform.localScale + this.zpt;
						if (i == this.cam.GetComponent<normal>().Zal.Count - 1)
						{
							this.zptg = "";
						}
						this.zptga = "*";
						// zptga is cleared only after the last point is appended, so every point
						// ends with "*": two points give "(1,2)*(3,4)*", and zptg follows.
						for (int j = 0; j < this.cam.GetComponent<normal>().Zal[i].Count; j++)
						{
							Vector2 vector2 = this.cam.GetComponent<normal>().Zal[i][j];
							this.zal = string.Concat(new string[]
							{
								this.zal,
								"(",
								vector2.x.ToString(),
								",",
								vector2.y.ToString(),
								")",
								this.zptga
							});
							if (j == this.cam.GetComponent<normal>().Zal[i].Count - 1)
							{
								this.zptga = "";
							}
						}
						this.zal += this.zptg;
					}
				}
			}
			this.zpt = "+";
			// For each enabled LineRenderer, gad takes the second-to-last point and zad the last
			// as "(x,y,0.0)", and the other strings take sorting order, colors, cap vertices,
			// widths and point count, all joined by "+".
			for (int i = 0; i < this.respawns.Length; i++)
			{
				if (i == this.respawns.Length - 1 + num)
				{
					this.zpt = "";
				}
				if (!(this.respawns[i].GetComponent<LineRenderer>() == null) && this.respawns[i].gameObject.GetComponent<LineRenderer>().enabled)
				{
					this.gad = string.Concat(new string[]
					{
						this.gad,
						"(",
						this.respawns[i].GetComponent<LineRenderer>().GetPosition(this.respawns[i].GetComponent<LineRenderer>().positionCount - 2).x.ToString(),
						",",
						this.respawns[i].GetComponent<LineRenderer>().GetPosition(this.respawns[i].GetComponent<LineRenderer>().positionCount - 2).y.ToString(),
						",0.0)",
						this.zpt
					});
					this.zad = string.Concat(new string[]
					{
						this.zad,
						"(",
						this.respawns[i].GetComponent<LineRenderer>().GetPosition(this.respawns[i].GetComponent<LineRenderer>().positionCount - 1).x.ToString(),
						",",
						this.respawns[i].GetComponent<LineRenderer>().GetPosition(this.respawns[i].GetComponent<LineRenderer>().positionCount - 1).y.ToString(),
						",0.0)",
						this.zpt
					});
					this.so = this.so + this.respawns[i].GetComponent<LineRenderer>().sortingOrder + this.zpt;
					this.csad = this.csad + this.respawns[i].GetComponent<LineRenderer>().startColor + this.zpt;
					this.cead = this.cead + this.respawns[i].GetComponent<LineRenderer>().endColor + this.zpt;
					this.ugol = this.ugol + this.respawns[i].GetComponent<LineRenderer>().numCapVertices + this.zpt;
					this.tolst = this.tolst + this.respawns[i].GetComponent<LineRenderer>().startWidth + this.zpt;
					this.tolsti = this.tolsti + this.respawns[i].GetComponent<LineRenderer>().endWidth + this.zpt;
					this.objt = this.objt + this.respawns[i].GetComponent<LineRenderer>().positionCount + this.zpt;
				}
			}
			base.StartCoroutine(this.PostRequest(this.adress));
			// These two flags on normal are set right after the upload starts, while the request
			// continues in the coroutine.
			this.cam.GetComponent<normal>().NextFramePrint = 1;
			this.cam.GetComponent<normal>().NFopType = 2;
		}
	}
}
