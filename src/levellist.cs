/*
 * Builds the list of saved cartoons from the comma-separated "cartoons2" PlayerPrefs entry: one
 * lvl row per name, with its frame-1 capture as thumbnail, newest entry first.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class levellist : MonoBehaviour
{
    public GameObject delb;
    public GameObject lvl;
    public GameObject clonelo;
	public RawImage Test;
    // Start is called before the first frame update
    void Start()
    {
		string levels;
		levels = PlayerPrefs.GetString("cartoons2", "");
		if (levels.Length > 1)
		{
			string[] cartoons = levels.Split(char.Parse(","));
			int py = -200;
			int i;
			RectTransform trf = GetComponent<RectTransform>();
			// Height is 120 per split entry, counting skipped ones: "a,,bc" splits into three
			// entries, giving 360, though only "bc" gets a row because "a" and "" are too short.
			trf.sizeDelta = new Vector2(trf.sizeDelta.x, 120 * cartoons.Length);
			// Walking from the end makes the last name in the string the first child.
			for (i = (cartoons.Length - 1); i > -1; i--)
			{
				if (cartoons[i].Length > 1)
				{
					// py is fixed at -200, so every row starts 200 units above the container's
					// position before parenting.
					Vector3 position = new Vector3(trf.position.x, trf.position.y - py, trf.position.z);

					clonelo = Instantiate(lvl.gameObject);
					clonelo.transform.position = position;

					clonelo.transform.SetParent(gameObject.transform);
					clonelo.transform.localScale = new Vector3(1, 1, 1);

					clonelo.GetComponent<ret>().tak = cartoons[i];

					string storedCapture = PlayerPrefs.GetString(cartoons[i] + "|-capt|1", "");


					// The thumbnail is frame 1's capture: entry "ab" reads "ab--capt-1", and
					// without that file the row keeps its prefab image.
					string nameK = cartoons[i] + "--capt-1";
					if (System.IO.File.Exists(Application.persistentDataPath + "/" + nameK))
					{
						byte[] fileData;
						fileData = File.ReadAllBytes(Application.persistentDataPath + "/" + nameK);
						Texture2D tex = new Texture2D(1, 1);
						tex.LoadImage(fileData);
						clonelo.GetComponentInChildren<RawImage>().texture = tex;
					}

				}
			}
		}
    }
	/// <summary>
	/// Returns a texture decoded from a base64 string stored under tag. It returns null when the
	/// key is missing or empty or when LoadImage rejects the bytes; invalid base64 throws
	/// FormatException.
	/// </summary>
	public static Texture2D ReadTextureFromPlayerPrefs(string tag)
	{
		string textureData = PlayerPrefs.GetString(tag, null);
		if (!string.IsNullOrEmpty(textureData))
		{
			byte[] bytes = System.Convert.FromBase64String(textureData);
			Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			if (tex.LoadImage(bytes))
			{
				return tex;
 			}
		}

		return null;
	}

    // Update is called once per frame
    void Update()         
    {
        
    }

    public void OnMouseUp()
    {
    }
}
