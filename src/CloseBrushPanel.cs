/*
 * Hides the active object tagged "brushhPan" and sets numero2 to 1 on the hideshowlinessett
 * component of the object tagged "ButtOnOfBrushPan"; either step is skipped when no object is
 * found.
 */
using UnityEngine;

public class CloseBrushPanel : MonoBehaviour
{
    void Start()
    {
        
    }
    public void VzhopuGoogleEbat3(){
    GameObject panel = GameObject.FindGameObjectWithTag("brushhPan");
    if(panel!=null)
    panel.SetActive(false);
    
    GameObject panelButton = GameObject.FindGameObjectWithTag("ButtOnOfBrushPan");
    if(panelButton!=null)
    panelButton.GetComponent<hideshowlinessett>().numero2 = 1;
    
    }
}
