/*
 * One button switches between two drawing states, counted in a. Each press resets the eraser, the
 * picker sprite and the fill. Entering the pix state redraws through normal, calls normline.Sasaka
 * and sets the picker's a to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class penpix : MonoBehaviour
{
    public GameObject eraser;
    public GameObject panc;
    public GameObject zalivka;
    public GameObject cam;
    public GameObject trigg;
    public Sprite spritePix;
    public Sprite spriteVect;
    public GameObject pipetka;
    public GameObject PencilPanel; 
    public int a;

    void Start()
    {
        a = 1;
        GetComponent<Image>().sprite = spriteVect;
    }

    
    public void kaka()
    {
      eraser.GetComponent<sterkapix>().ResetEraser();
        pipetka.GetComponent<Image>().sprite=  pipetka.GetComponent<picker>().spriteVect;
        
        zalivka.GetComponent<onoffill>().ResetFill(); 
        a++;
        // a starts at 1, so the first press reaches 2 and enters the pix state with a reset to 0.
        // The next press gives 1 and takes the other branch.
        if (a >= 2)
        {
       
            cam.GetComponent<normal>().Draw();
            panc.GetComponent<normline>().Sasaka();
            a = 0;
            pipetka.GetComponent<picker>().a = 1;
            
            
           trigg.GetComponent<vectPixel>().a = 0;
            GetComponent<Image>().sprite = spritePix;
        }
        else
        {
           
            trigg.GetComponent<vectPixel>().a = 0;
            GetComponent<Image>().sprite = spriteVect; 
        }
    }
}
