/*
 * Keeps the current frame's background as a PNG under persistentDataPath, named WorldName from
 * PlayerPrefs, then "--screen-", then normal's keyNum. CaptureBackground renders cam into a
 * resWidth by resHeight texture and WriteWhiteBackground builds an all-white one; both write the
 * file and load it back through LoadBackground, which shows it on cb and hands the same texture to
 * Paint as tex. ShowWhiteBackground only displays white. Around this work pf is hidden if active
 * and zandi remembers to show it again; the white methods also hide papa until they finish.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class BGADD : MonoBehaviour
{
    public GameObject papa;
    /// <summary>
    /// Set to 1 only when pf was active and had to be hidden; the method that set it reactivates pf
    /// at its end and puts it back to 0.
    /// </summary>
    public int zandi;
    /// <summary>
    /// The defaults give 682 by 358 pixels; the render texture, the screenshot and the white image
    /// all take this size.
    /// </summary>
    public int resWidth = 682;
    public int resHeight = 358;
    public GameObject pf;
    public GameObject cb;
    public GameObject delbutt;
    public GameObject saveButt;
    public GameObject Maincam;
    public Material gm;
    public GameObject cam;
    public Renderer rend;
    public GameObject ct;
    public RenderTexture rt;
    public Texture2D screenShot;
    public byte[] bytes;
    public byte[] byter;


	/// <summary>
	/// Encodes Paint's ptt as PNG and writes it under the given name in persistentDataPath,
	/// replacing any file already there.
	/// </summary>
	public void pt(string nm)
	{
		bytes = Maincam.GetComponent<Paint>().ptt.EncodeToPNG();
		File.WriteAllBytes(Application.persistentDataPath + "/" + nm, bytes);
	}


	/// <summary>
	/// Same as pt but writes Paint's tex, which LoadBackground makes the texture shown on cb.
	/// </summary>
	public void SavePixelLayer(string nm)
	{
		bytes = Maincam.GetComponent<Paint>().tex.EncodeToPNG();
		File.WriteAllBytes(Application.persistentDataPath + "/" + nm, bytes);
	}

	void Start()
    {
        delbutt.GetComponent<Button>().interactable = false;
        zandi = 0;
    }












    /// <summary>
    /// File.ReadAllBytes throws if the named file does not exist, so callers write the file before
    /// loading it.
    /// </summary>
    public void LoadBackground(string nm)
    {
        byter = File.ReadAllBytes(Application.persistentDataPath + "/" + nm);
        // The 1 by 1 size is only a start; LoadImage resizes the texture to the PNG's own size.
        Texture2D tex = new Texture2D(1, 1);
        tex.LoadImage(byter);
        cb.GetComponent<Renderer>().material.mainTexture = tex;
        // Paint now holds the very texture shown on cb, so its drawing changes the visible
        // background.
        Maincam.GetComponent<Paint>().tex = cb.GetComponent<Renderer>().material.mainTexture as Texture2D;
        if (Maincam.GetComponent<normal>().correct.isOn == true)
        {
            cb.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
        }
        cb.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
        cb.GetComponent<Renderer>().material.mainTexture.wrapMode = TextureWrapMode.Mirror;

    }
    /// <summary>
    /// Deletes the frame's background file, then WriteWhiteBackground writes a white one under the same name.
    /// </summary>
    public void SratVGovno()
    {
        string backgroundName = PlayerPrefs.GetString("WorldName") + "--screen-" + Maincam.GetComponent<normal>().keyNum;
        File.Delete(Application.persistentDataPath + "/" + backgroundName);
        Maincam.GetComponent<normal>().NextFramePrint = 1;
        Maincam.GetComponent<normal>().NFopType = 6;
        cb.GetComponent<Renderer>().material.mainTexture = null;
        WriteWhiteBackground();
    }
    public void CaptureBackground()
    {

        if (pf.activeInHierarchy)
        {
            pf.SetActive(false);
            zandi = 1;
        }
        Maincam.GetComponent<Paint>().expressundo();




        // The capture and everything after it only happen while Tthumba is 0.
        if (Maincam.GetComponent<normal>().Tthumba == 0)
        {
            cam.SetActive(true);
            // The camera draws into this 24-bit-depth render texture; ReadPixels copies from
            // RenderTexture.active, so rt must be active at that call, and both the camera target
            // and the active texture are cleared before rt is destroyed.
            RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
            cam.GetComponent<Camera>().targetTexture = rt;
            screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
            cam.GetComponent<Camera>().Render();
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
            cam.GetComponent<Camera>().targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            bytes = screenShot.EncodeToPNG();
            cam.GetComponent<Camera>().Render();
            // With WorldName "w" and keyNum 3 the file is "w--screen-3", the name SratVGovno and
            // WriteWhiteBackground use for the same frame.
            var loadedSnapshotName = PlayerPrefs.GetString("WorldName") + "--screen-" + Maincam.GetComponent<normal>().keyNum;
            File.WriteAllBytes(Application.persistentDataPath + "/" + loadedSnapshotName, bytes);

            LoadBackground(loadedSnapshotName);
            Maincam.GetComponent<ScreenCapture>().TakeHiResShot();
            LoadBackground(loadedSnapshotName);
            Maincam.GetComponent<normal>().dabu = 1;



            // Every method that writes a background file sets NextFramePrint to 1 and NFopType to
            // 6 and enables the delete button.
            Maincam.GetComponent<normal>().NextFramePrint = 1;
            Maincam.GetComponent<normal>().NFopType = 6;
            delbutt.GetComponent<Button>().interactable = true;
            if (zandi == 1)
            {
                pf.SetActive(true);
                zandi = 0;
            }
        }

    }
    public void WriteWhiteBackground()
    {
        papa.SetActive(false);
        if (pf.activeInHierarchy)
        {
            pf.SetActive(false);
            zandi = 1;
        }
        // At the default size the texture holds 682 × 358 = 244156 pixels, which sizes the white
        // color array.
        screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        // The array is filled with white; index x + y*width gives one row
        // after another, for example (1,1) is 683.
        Color[] whitePixels = new Color[screenShot.GetPixels().Length];

        for (int x = 0; x < screenShot.width; x++)
        {
            for (int y = 0; y < screenShot.height; y++)
            {
                whitePixels[x + (y * screenShot.width)] = Color.white;
            }
        }
        screenShot.SetPixels(whitePixels);
        screenShot.Apply();


        bytes = screenShot.EncodeToPNG();
        var backgroundName = PlayerPrefs.GetString("WorldName") + "--screen-" + Maincam.GetComponent<normal>().keyNum;
        // The white image goes through the same write and LoadBackground path as a captured one,
        // so Paint also draws on it.
        File.WriteAllBytes(Application.persistentDataPath + "/" + backgroundName, bytes);
        LoadBackground(backgroundName);




        Maincam.GetComponent<normal>().NextFramePrint = 1;
        Maincam.GetComponent<normal>().NFopType = 6;
        delbutt.GetComponent<Button>().interactable = true;
        if (zandi == 1)
        {
            pf.SetActive(true);
            zandi = 0;
        }
        papa.SetActive(true);
    }



    /// <summary>
    /// Puts the same white image on cb without writing a file, without changing Paint's tex and
    /// without touching NextFramePrint or NFopType.
    /// </summary>
    public void ShowWhiteBackground()
    {

        papa.SetActive(false);
        if (pf.activeInHierarchy)
        {
            pf.SetActive(false);
            zandi = 1;
        }
        screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        Color[] whitePixels = new Color[screenShot.GetPixels().Length];

        for (int x = 0; x < screenShot.width; x++)
        {
            for (int y = 0; y < screenShot.height; y++)
            {
                whitePixels[x + (y * screenShot.width)] = Color.white;
            }
        }
        screenShot.SetPixels(whitePixels);
        screenShot.Apply();

        cb.GetComponent<Renderer>().material.mainTexture = screenShot;
        if (Maincam.GetComponent<normal>().correct.isOn == true)
        {
            cb.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
        }
        cb.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
        cb.GetComponent<Renderer>().material.mainTexture.wrapMode = TextureWrapMode.Mirror;




        delbutt.GetComponent<Button>().interactable = true;
        if (zandi == 1)
        {
            pf.SetActive(true);
            zandi = 0;
        }
        papa.SetActive(true);
    }
}
