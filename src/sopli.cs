/*
 * kusi puts the camera's normal component into mode 1 and sets diblota 0, perepih 2, ono 0, ego 2
 * and odinochi 3. It also resets vectPixel.a to 0, but only when a is 2; other values are left
 * unchanged.
 */
using UnityEngine;

public class sopli : MonoBehaviour
{
    public GameObject cam;
    public GameObject trigg;
    void Start()
    {
        
    }

    public void kusi()
    {
        cam.GetComponent<normal>().diblota = 0;
        cam.GetComponent<normal>().perepih = 2;
        cam.GetComponent<normal>().ono = 0;
        cam.GetComponent<normal>().ego = 2;
        cam.GetComponent<normal>().mode = 1;
        if (trigg.GetComponent<vectPixel>().a == 2)
        {
            trigg.GetComponent<vectPixel>().a = 0;
        }
        cam.GetComponent<normal>().odinochi = 3;
    }
}
