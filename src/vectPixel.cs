/*
 * Switches the editor between pixel and vector tools. zlpa hides bp, resets the eraser and counts
 * a: reaching 2 shows the pixel sprite, label, fill button and pixvsbl objects and hides vectvsbl,
 * and any other value does the reverse. Start sets a to 1 and hides the fill button and pixel
 * objects, then calls zlpa, so the editor opens in pixel mode with a at 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class vectPixel : MonoBehaviour
{
  public GameObject bp, eraser, panc, cam;
  public GameObject[] pixvsbl;
  public GameObject[] vectvsbl;
  public GameObject fillb;
  public UnityEngine.Sprite spritePix, spriteVect;
  public GameObject textPix, textVect;
  public UnityEngine.UI.Slider tolstost;
  public int a;
  public GameObject selectBut;

  public void Start ()
  {
    a = 1;
    GetComponent<UnityEngine.UI.Image> ().sprite = spriteVect;
        fillb.GetComponent<onoffill>().a = 1;
        fillb.GetComponent<onoffill>().ResetFill();
        fillb.SetActive(false);
        for (int i = 0; i < pixvsbl.Length; i++)
        {
            pixvsbl[i].SetActive(false);
        }
    zlpa();
  }
    /// <summary>
    /// Both show methods call Draw and Sasaka first. They then tint selectBut grey (154,154,154)
    /// for pixel mode and light blue (135,245,255) for vector mode.
    /// </summary>
    public void showPix() {
		cam.GetComponent<normal> ().Draw();
		panc.GetComponent<normline> ().Sasaka();
		GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    selectBut.GetComponent<Image>().color = new Color32(154, 154, 154, 255);
        for (int i = 0; i < pixvsbl.Length; i++)
        {
            pixvsbl[i].SetActive(true);
        }
    for (int i = 0; i < vectvsbl.Length; i++)
        {
            vectvsbl[i].SetActive(false);
        }
  }
  public void showVect() {
		cam.GetComponent<normal> ().Draw();
		panc.GetComponent<normline> ().Sasaka();
		GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    selectBut.GetComponent<Image>().color = new Color32(135, 245, 255, 255);
        for (int i = 0; i < vectvsbl.Length; i++)
        {
            vectvsbl[i].SetActive(true);
        }
    for (int i = 0; i < pixvsbl.Length; i++)
        {
            pixvsbl[i].SetActive(false);
        }
  }

  public void zlpa ()
  {
        bp.SetActive(false);
        // ResetEraser runs on every switch and puts back the saved brush colour and number when
        // the pixel eraser was on.
        eraser.GetComponent<sterkapix>().ResetEraser();
		a++;
        if (a >= 2)
        {
            a = 0;
            GetComponent<UnityEngine.UI.Image>().sprite = spritePix;
            textPix.SetActive(true);
            textVect.SetActive(false);
            fillb.SetActive(true);
            showPix();
        }
        else
        {
            GetComponent<UnityEngine.UI.Image>().sprite = spriteVect;
            textVect.SetActive(true);
            textPix.SetActive(false);
            // The fill tool is reset through ResetFill() before its button is hidden.
            fillb.GetComponent<onoffill>().ResetFill();
            fillb.SetActive(false);
            showVect();
        }
    }
}
