using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Eraser toggle. Start sets a to 1, so the first press makes a 2 and enters pixel erase; the next
/// press wraps a to 1 and goes back to vector mode through ResetEraser().
/// </summary>
public class sterkapix : MonoBehaviour
{
	public GameObject pan;
	public GameObject panc;
	public Color tosho;
	public float salo;
	public GameObject zalivka;
	public GameObject cam;
	public GameObject trigg;
  public Sprite spritePix;
  public Sprite spriteVect;
  public GameObject pipetka;
  public int a, bn;

	void Start () {
    a = 1;
		GetComponent<UnityEngine.UI.Image> ().sprite = spriteVect;
	}

	public void kaka(){
    pipetka.GetComponent<UnityEngine.UI.Image> ().sprite = pipetka.GetComponent<picker> ().spriteVect;
    zalivka.GetComponent<onoffill> ().ResetFill ();
    a++;
    if (a >= 2)
    {
      cam.GetComponent<normal>().pixErace = 1;
      cam.GetComponent<normal>().randColor = 0;
      cam.GetComponent<normal>().Draw();
      panc.GetComponent<normline> ().Sasaka();
      salo = cam.GetComponent<normal> ().tolsti.value;
      bn = cam.GetComponent<Paint>().brushNum;
      // The brush colour and number are saved here. ResetEraser() restores them only while the line colour
      // is still the white set on the next line.
      tosho = cam.GetComponent<Paint> ().relict.GetComponent<LineRenderer> ().startColor;
      cam.GetComponent<Paint>().relict.GetComponent<LineRenderer>().startColor = Color.white;
      // a goes back to 0 so the next press makes it 1 and leaves erase mode.
      a = 0;
      pipetka.GetComponent<picker> ().a = 1;
      trigg.GetComponent<vectPixel>().a = 0;
      GetComponent<UnityEngine.UI.Image>().sprite = spritePix;
      cam.GetComponent<Paint>().brushNum = 0;
      pan.GetComponent<penpix>().a = 1;
      pan.GetComponent<UnityEngine.UI.Image>().sprite = pan.GetComponent<penpix>().spriteVect;
    }
    else
    {
      ResetEraser();
      cam.GetComponent<normal>().pixErace = 0;
      trigg.GetComponent<vectPixel>().a = 0;
      GetComponent<UnityEngine.UI.Image>().sprite = spriteVect;
    }
  }

  public void ResetEraser() {
    a = 1;
    GetComponent<UnityEngine.UI.Image>().sprite = spriteVect;
    if(cam.GetComponent<Paint>().relict.GetComponent<LineRenderer>().startColor == Color.white && cam.GetComponent<normal>().pixErace == 1) {
			cam.GetComponent<Paint>().relict.GetComponent<LineRenderer>().startColor = tosho;
      cam.GetComponent<Paint>().brushNum = bn;
    }
    cam.GetComponent<normal>().pixErace = 0;
  }
}
