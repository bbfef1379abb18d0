/*
 * Sasaka puts the camera's normal component into a fixed state: mode 1, perepih 2, and diblota,
 * ono, ego and odinochi 0. It also sets the pipetka picker's a to 1 and gives pipetka the picker's
 * spriteVect image.
 */
using UnityEngine;
using UnityEngine.UI;

public class normline : MonoBehaviour
{

    public GameObject cam;
    public GameObject pipetka;
    public GameObject trigg;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void Sasaka()
    {
        cam.GetComponent<normal>().diblota=0;
        cam.GetComponent<normal>().perepih=2;
        cam.GetComponent<normal>().ono=0;
        cam.GetComponent<normal>().ego=0;
        cam.GetComponent<normal>().odinochi=0;
        cam.GetComponent<normal>().mode=1;
        pipetka.GetComponent<picker>().a=1;
        // Only a value of 2 is cleared; 0 and 1 are left as they are.
        if (trigg.GetComponent<vectPixel>().a==2)
        {
            trigg.GetComponent<vectPixel>().a=0;
        }
        
        pipetka.GetComponent<Image>().sprite = pipetka.GetComponent<picker>().spriteVect;
    }

}
