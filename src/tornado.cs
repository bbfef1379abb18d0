/*
 * Sasaka puts normal into mode 1 and sets odinochi 0, diblota 0, perepih 2, ono 0 and ego 1. It
 * also turns a vectPixel a value of 2 into 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class tornado : MonoBehaviour
{
  public GameObject cam;
  public GameObject trigg;

	void Start ()
	{

	}

	public void Sasaka(){
		cam.GetComponent<normal> ().mode = 1;
        if (trigg.GetComponent<vectPixel>().a == 2)
        {
            trigg.GetComponent<vectPixel>().a = 0;
        }
        cam.GetComponent<normal>().odinochi = 0;
		cam.GetComponent<normal> ().diblota = 0;
		cam.GetComponent<normal> ().perepih = 2;
				
		cam.GetComponent<normal> ().ono = 0;
		cam.GetComponent<normal> ().ego = 1;
	}
}
