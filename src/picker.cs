/*
 * A picker toggle, counted in a. Each press resets the eraser. Entering the active state redraws
 * through normal, sets vectPixel.a to 2, resets the fill and puts the pen button back to its vect
 * state with a at 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class picker : MonoBehaviour
{
    public GameObject pan;
    public GameObject eraser;
    public GameObject panc;
    public GameObject zalivka;
    public GameObject cam;
    public GameObject trigg;
    public Sprite spritePix;
    public Sprite spriteVect;
    public int a;
    void Start()
    {
        a = 1;
        GetComponent<Image>().sprite = spriteVect;

      

    }

    
    public void kaka()
    {
        eraser.GetComponent<sterkapix>().ResetEraser();


        a++;
        // a starts at 1, so the first press activates the picker. A second press gives 1 and turns
        // it off.
        if (a >= 2)
        {

            
            cam.GetComponent<normal>().Draw();
          panc.GetComponent<normline>().Sasaka();
            a = 0;
            trigg.GetComponent<vectPixel>().a = 2;
            zalivka.GetComponent<onoffill>().ResetFill();
            GetComponent<Image>().sprite = spritePix;
            pan.GetComponent<penpix>().a = 1; 
                pan.GetComponent<UnityEngine.UI.Image>().sprite = pan.GetComponent<penpix>().spriteVect;
        }
        else
        {

            // Leaving the picker sets vectPixel.a back to 0.
            trigg.GetComponent<vectPixel>().a = 0;
            
                

            
            
            
            GetComponent<Image>().sprite = spriteVect; 
        }

        
    }



   
}
