/*
 * Shows a saved capture on this object's RawImage. sraa reads the file named from the Tthumb
 * number on but out of the persistent data folder and decodes it into a texture.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;


public class TmyImg : MonoBehaviour
{
	public UnityEngine.UI.RawImage Test;
	public GameObject but;
	public int num;

	private byte[] byter;
	public void sraa(){
    string storedCapture = PlayerPrefs.GetString(PlayerPrefs.GetString("WorldName", "") + "|T-capt|" + but.GetComponent<Tthumb>().num.ToString(), "");
    string captureFile = "clipart-T-capt-" + but.GetComponent<Tthumb>().num.ToString();
    if (File.Exists(Application.persistentDataPath + "/" + captureFile)){
                        byter = File.ReadAllBytes(Application.persistentDataPath + "/" + captureFile);
                        // LoadImage resizes the 1x1 texture to the stored image. When the file is
                        // absent, the RawImage keeps its current texture.
                        Texture2D dummy = new Texture2D(1, 1); 
                        dummy.LoadImage(byter);
    GetComponent<UnityEngine.UI.RawImage> ().texture = dummy;
                    }
	}
	void Start ()
	{
		num = but.GetComponent<Tthumb> ().num;
	}
}
