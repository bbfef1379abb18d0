/*
 * zlpa redraws through normal.Draw and resets the normline state and the eraser. It then flips a
 * between two states: 0 shows spritePix and sets the pipetka and pen back to a=1 with their
 * spriteVect images, while 1 shows spriteVect.
 */
using UnityEngine;
using UnityEngine.UI;

public class onoffill : MonoBehaviour
{
    public GameObject pan;
    public GameObject eraser;
    public GameObject panc;
    public GameObject trigg;
    public GameObject pipetka;
    public GameObject cam;
    public Sprite spritePix;
    public Sprite spriteVect;
    public int a;
    // Start is called before the first frame update
    void Start()
    {
        a=1;
        gameObject.GetComponent<Image>().sprite = spriteVect;     
    }
    public void zlpa()
    {
        cam.GetComponent<normal>().Draw();
        panc.GetComponent<normline>().Sasaka();
        eraser.GetComponent<sterkapix>().ResetEraser();
        // From Start's a=1, a press gives 2 and drops to 0, and the next press gives 1.
        a++;
        if (a>=2)
        {
           
            a=0;
            gameObject.GetComponent<Image>().sprite = spritePix;
            pipetka.GetComponent<picker>().a=1;
            trigg.GetComponent<vectPixel>().a = 0;
            pipetka.GetComponent<Image>().sprite = pipetka.GetComponent<picker>().spriteVect;
            pan.GetComponent<penpix>().a=1;
            pan.GetComponent<Image>().sprite = pan.GetComponent<penpix>().spriteVect;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = spriteVect; 
        }
        
    }
    /// <summary>
    /// Restores the a=1 state, so the next zlpa goes to 0.
    /// </summary>
    public void ResetFill()
    {
        a = 1;
        gameObject.GetComponent<Image>().sprite = spriteVect;     
    }
}
