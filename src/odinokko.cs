/*
 * kusi sets the camera's normal component the way normline.Sasaka does, except that odinochi
 * becomes 1 instead of 0; it leaves the picker's a and pipetka's image unchanged.
 */
using UnityEngine;

public class odinokko : MonoBehaviour
{

    public GameObject cam;
    public GameObject trigg;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void kusi()
    {
        cam.GetComponent<normal>().diblota=0;
        cam.GetComponent<normal>().perepih=2;
        cam.GetComponent<normal>().ono=0;
        cam.GetComponent<normal>().ego=0;
        cam.GetComponent<normal>().mode=1;
        // As in Sasaka, only a value of 2 is reset.
        if (trigg.GetComponent<vectPixel>().a==2)
        {
            trigg.GetComponent<vectPixel>().a=0;
        }
        cam.GetComponent<normal>().odinochi=1;
    }
}
