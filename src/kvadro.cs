/*
 * Sasaka puts the normal component into mode 1, turns vectPixel's a from 2 back to 0 and zeroes
 * ono, ego and odinochi. It then sets diblota and perepih from this component's two int fields,
 * replacing the 0 and 2 written just before.
 */
using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class kvadro : MonoBehaviour
{
    public GameObject cam;
    public int cmoMicrosoft;
    public int FuckMicrosoft;
    public GameObject trigg;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Sasaka()
    {
        cam.GetComponent<normal>().mode = 1;

		if (trigg.GetComponent<vectPixel>().a == 2)
		{
			trigg.GetComponent<vectPixel>().a = 0;
		}

		cam.GetComponent<normal>().diblota = 0;
        cam.GetComponent<normal>().perepih = 2;
        cam.GetComponent<normal>().ono = 0;


		cam.GetComponent<normal>().ego = 0;
        cam.GetComponent<normal>().odinochi = 0;


		cam.GetComponent<normal>().diblota = cmoMicrosoft;
		cam.GetComponent<normal>().perepih = FuckMicrosoft;
    }
}
