/*
 * Opens a draft through the camera's normal component, either at once through setframe or after a
 * frame count in Update.
 */
using UnityEngine;


public class Tthumb : MonoBehaviour
{
  public GameObject rwrd;
  public int num;
  public GameObject cam;
  public UnityEngine.UI.Toggle AutoSaveTgl;
  public int soap;

  void Start ()
  {
    soap = 0;
  }

  /// <summary>
  /// Once soap is above 0, OpenDraft runs when the count reaches 15. setframe skips the wait.
  /// </summary>
  void Update ()
  {
		if (soap > 0) {
			soap++;
			if ( soap == 15 ) {
				soap = 0;
				OpenDraft();
			}
		}
	}
	public  void OpenDraft(){
    // kvadroV is cleared and Tthumba is set to 1 before allremove, and NextFramePrint then flags a
    // redraw for keyNum and io, which are set to this num.
    cam.GetComponent<normal>().kvadroV.Clear();
    cam.GetComponent<normal>().Tthumba = 1;
    cam.GetComponent<normal>().keyNum = num;
    cam.GetComponent<normal>().io = num;
    cam.GetComponent<normal>().allremove();
    cam.GetComponent<normal>().NextFramePrint = 1;
    cam.GetComponent<normal>().NFopType = 0;
  }

  public void setframe() {
    soap = 0;
    OpenDraft();
  }
}
