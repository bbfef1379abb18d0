/*
 * Each settypeo call moves switcherCT to the next value in 0, 1, 2. It then shows the matching
 * sprite from colorTypes and copies the value into normal.randColor on cam.
 */
using UnityEngine;
using UnityEngine.UI;
public class changeColorType : MonoBehaviour
{
   public int switcherCT;
   public Sprite[] colorTypes;
   public GameObject colorST;
   public GameObject cam;
   void Start() {
     

    }

    public void settypeo(){
        switcherCT += 1;
        // From 2 the increment reaches 3 and wraps to 0, so colorTypes needs at least three
        // sprites.
        if(switcherCT == 3){
            switcherCT = 0;
        }
        colorST.GetComponent<Image>().sprite = colorTypes[switcherCT];
        cam.GetComponent<normal>().randColor = switcherCT;
    }
}
