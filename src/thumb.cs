/*
 * Opens a saved frame from its thumbnail. When autosave is on and undcnt has entries, setframe
 * saves first and lets Update open the frame later. In every other case OpenFrame runs at once,
 * reloading the normal and Paint state for num.
 */
using UnityEngine;
using System.IO;



  public class thumb : MonoBehaviour
{
  public int num;
  public GameObject cam;
  public GameObject sb;
  public GameObject poiner;
  public UnityEngine.UI.Toggle AutoSaveTgl;
  public int soap;

  void Start ()
  {
    soap = 0;
  }

  void Update ()
  {
		// After an autosave, soap counts up once per Update from 1 and reaches 15 fourteen frames
		// later; only then does OpenFrame() replace the frame.
		if (soap > 0) {
			soap++;
			if ( soap == 15 ) {
				OpenFrame();
				soap = 0;
			}
		}
	}

	public  void OpenFrame() {
    cam.GetComponent<normal>().Tthumba = 0;
    cam.GetComponent<normal>().keyNum = num;
    cam.GetComponent<normal>().io = num;
    cam.GetComponent<normal>().allremove();
    cam.GetComponent<normal>().NextFramePrint = 1;
    cam.GetComponent<normal>().NFopType = 0;
    cam.GetComponent<normal>().DispLey();
    poiner.GetComponent<kadroV>().pio = num;
    // The button tagged "vgavno" may be absent, and in that case the button step is skipped.
    GameObject clearBackgroundButton = GameObject.FindGameObjectWithTag("vgavno");
    cam.GetComponent<Paint>().treset = 1;
    cam.GetComponent<Paint>().ResetStrokePoints();
    // tex is cleared so that LoadPixelLayer starts from no texture.
    cam.GetComponent<Paint>().tex = null;
    cam.GetComponent<Paint>().LoadPixelLayer();

    if (clearBackgroundButton != null)
    {
      // The button is disabled first and is enabled again only when the file
      // "<WorldName>--screen-<keyNum>" exists.
      clearBackgroundButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
      string screenFile = PlayerPrefs.GetString("WorldName") + "--screen-" + cam.GetComponent<normal>().keyNum.ToString();
      if (File.Exists(Application.persistentDataPath + "/" + screenFile))
      {
        clearBackgroundButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
      }
    }
	}

	public void setframe(){
    if (AutoSaveTgl.isOn)
    {
      // With no undo entries there is nothing to save, so the frame opens without delay.
      if (cam.GetComponent<normal>().undcnt.Count > 0)
      {
        cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
        soap = 1;
      }
      else
      {
        soap = 0;
        OpenFrame();
      }
    }
    else
    {
      soap = 0;
      OpenFrame();
    }
  }
}
