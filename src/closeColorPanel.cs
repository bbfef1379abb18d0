/*
 * Hides the active object tagged "colPan" and sets num to 1 on the hideShowL component of the
 * object tagged "ButtOnOfColPan"; either step is skipped when no object is found.
 */
using UnityEngine;

public class closeColorPanel : MonoBehaviour
{
    void Start()
    {
        
    }
    public void VzhopuGoogleEbat(){
    GameObject colorPanel = GameObject.FindGameObjectWithTag("colPan");
    if(colorPanel!=null)
    colorPanel.SetActive(false);
    GameObject panelButton = GameObject.FindGameObjectWithTag("ButtOnOfColPan");
    if(panelButton!=null)
    panelButton.GetComponent<hideShowL>().num = 1;
    
    }
}
