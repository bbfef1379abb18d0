/*
 * A button toggle: one press sets normal.randforma to 1 and shows spriteOm, the next sets 0 and
 * shows spriteOff. a starts at 0, so the first press turns it on.
 */
using UnityEngine;
using UnityEngine.UI;

public class randforma : MonoBehaviour
{
    public GameObject cam;
    public GameObject trigg;
    public Sprite spriteOm;
    public Sprite spriteOff;
    public int a;
    void Start()
    {
        a = 0;
        GetComponent<Image>().sprite = spriteOff;
    }

   
    public void lapa()
    {
        a++;
        if (a >= 2)
        {
            a = 0;
            
            GetComponent<Image>().sprite = spriteOff;


            cam.GetComponent<normal>().randforma = 0;

        }
        else
        {
            GetComponent<Image>().sprite = spriteOm;

            cam.GetComponent<normal>().randforma = 1;

        }

    }
}
