/*
 * Captures the drawing into a JPG file for the current frame key. OnPress runs only when
 * normal.Tthumba is 0. It raises the kozlik flag and asks BGADD to capture the background. The
 * next Update sees the flag. If the automatic toggle is on, it advances the frame count nfr,
 * copies it into keyNum and io, and quick-saves before the capture, then refreshes the thumbnail.
 * If the toggle is off, it only captures. CapturePhoto renders through a separate camera with papa
 * and the "zal" fills hidden, then writes the file. Afterwards it restores visibility, saves and
 * clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootCamButt : MonoBehaviour
{
    public int kozlik;
    public int resWidth = 682;
    public int resHeight = 358;
    public GameObject bgdd;
    public GameObject saveButt;
    public GameObject papa;
    public GameObject Maincam;
    public Material gm;
    public GameObject cam;
    public Renderer rend;
    public GameObject ct;
    public RenderTexture rt;
    public Texture2D screenShot;
    public byte[] bytes;
    void Update()
    {
        // Kozlik is a one-shot request. CapturePhoto resets it to 0 at its end, so each press
        // produces one capture.
        if (kozlik == 1)
        {
            if (Maincam.GetComponent<normal>().automatico.isOn)
            {
                Maincam.GetComponent<normal>().nfr++;
                Maincam.GetComponent<normal>().keyNum = Maincam.GetComponent<normal>().nfr;
                Maincam.GetComponent<normal>().io = Maincam.GetComponent<normal>().nfr;
                Maincam.GetComponent<normal>().deb = 68;
                Maincam.GetComponent<normal>().saveScript.GetComponent<savegame>().qsave();
                CapturePhoto();
                // The frame number is read after nfr has been incremented, so the thumbnail goes
                // to the new frame.
                int frameNum = Maincam.GetComponent<normal>().nfr;
                Maincam.GetComponent<Paint>().treset = 0;
                Maincam.GetComponent<normal>().setPixthumb(frameNum);
            }
            else
            {
                CapturePhoto();
            }
        }
    }
    public void OnPress()
    {
        if (Maincam.GetComponent<normal>().Tthumba == 0)
        {
                kozlik = 1;
                bgdd.GetComponent<BGADD>().CaptureBackground();

        }
    }
    public void CapturePhoto()
    {
        papa.SetActive(false);
        cam.SetActive(true);

        // Every object tagged "zal" has its MeshRenderer turned off for the shot and back on once
        // the file has been written.
        GameObject[] fills = GameObject.FindGameObjectsWithTag("zal");
        for (int i = 0; i < fills.Length; i++)
        {
            fills[i].GetComponent<MeshRenderer>().enabled = false;
        }
        // ReadPixels copies from RenderTexture.active, so the camera renders into this temporary
        // target first. The target is unbound from the camera and from active before it is
        // destroyed.
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        cam.GetComponent<Camera>().targetTexture = rt;
        screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        cam.GetComponent<Camera>().Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        cam.GetComponent<Camera>().targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        bytes = screenShot.EncodeToJPG(90);
        Destroy(screenShot);
        cam.GetComponent<Camera>().Render();
        // The file has no extension. For example, WorldName "Park" and keyNum 7 give
        // "Park--screen-7" inside persistentDataPath.
        string name = PlayerPrefs.GetString("WorldName") + "--screen-" + Maincam.GetComponent<normal>().keyNum.ToString();
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + name, bytes);
        papa.SetActive(true);
        Maincam.GetComponent<normal>().NextFramePrint = 1;
        Maincam.GetComponent<normal>().NFopType = 2;
        saveButt.GetComponent<savegame>().save();



        papa.SetActive(true);
        cam.SetActive(true);
        for (int i = 0; i < fills.Length; i++)
        {
            fills[i].GetComponent<MeshRenderer>().enabled = true;
        }
        kozlik = 0;
    }
}
