/*
 * Hides the active object tagged "settingsPan" and sets numero to 1 on the hideshowbut component
 * of the object tagged "ButtOnOfSetPan"; either step is skipped when no object is found.
 */
using UnityEngine;

public class CloseSettingsPanel : MonoBehaviour
{
    void Start()
    {
        
    }
    public void VzhopuGoogleEbat2(){
    GameObject panel = GameObject.FindGameObjectWithTag("settingsPan");
    if(panel!=null)
    panel.SetActive(false);
    
     GameObject panelButton = GameObject.FindGameObjectWithTag("ButtOnOfSetPan");
    if(panelButton!=null)
    panelButton.GetComponent<hideshowbut>().numero = 1;
    
    }
}
