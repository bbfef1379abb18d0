/*
 * Loads a saved capture image for the current world and the thumb's number from the persistent
 * data folder and shows it on this object's RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class myImg : MonoBehaviour
{
    public GameObject dspl;
    public RawImage Test;
    public GameObject but;
    public int num;  //идентификатор элемента
    byte[] byter;
    public void sraa()
    {
        string worldName = PlayerPrefs.GetString("WorldName", "");
        string storedCapture = PlayerPrefs.GetString(worldName+"|-capt|" + but.GetComponent<thumb>().num, "");
        string path = worldName+"--capt-" + but.GetComponent<thumb>().num;
        // Nothing changes when the file is missing, so any earlier texture stays shown.
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + path))
        {
            byter = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + path);
            // LoadImage replaces this 1x1 size with the decoded image's size.
            Texture2D tex = new Texture2D(1, 1);
            ImageConversion.LoadImage(tex, byter);
            GetComponent<RawImage>().texture = tex;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        num = but.GetComponent<thumb>().num;
    }
}
