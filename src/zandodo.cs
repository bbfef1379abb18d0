/*
 * Sasaka sets fixed values on six fields of the camera's normal component, first resetting
 * vectPixel's a to 0 when it equals 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class zandodo : MonoBehaviour {
	public GameObject cam, trigg;
	// Use this for initialization
	void Start () {
		
	}
    public void Sasaka()
    {
	if(trigg.GetComponent<vectPixel>().a == 2)
	{
	trigg.GetComponent<vectPixel>().a = 0;
	}
	cam.GetComponent<normal>().mode = 1;
	cam.GetComponent<normal>().odinochi = 0;
	cam.GetComponent<normal>().diblota = 0;
	cam.GetComponent<normal>().perepih = 2;
	cam.GetComponent<normal>().ono = 1;
	cam.GetComponent<normal>().ego = 0;
    }
}
