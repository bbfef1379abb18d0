using UnityEngine;

public class closeColorPanel : MonoBehaviour
{
    void Start()
    {
        
    }
    /// <summary>
    /// Closes the color panel by tag and sets its toggle's num to 1; a missing tag skips the step.
    /// </summary>
    public void VzhopuGoogleEbat(){
    GameObject ba = GameObject.FindGameObjectWithTag("colPan");
    if(ba!=null)
    ba.SetActive(false);
    GameObject ba2 = GameObject.FindGameObjectWithTag("ButtOnOfColPan");
    if(ba2!=null)
    ba2.GetComponent<hideShowL>().num = 1;
    
    }
}
