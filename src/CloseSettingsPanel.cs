using UnityEngine;

public class CloseSettingsPanel : MonoBehaviour
{
    void Start()
    {
        
    }
    /// <summary>
    /// Closes the settings panel by tag and sets its toggle's numero to 1, skipping any step whose
    /// tag is not found.
    /// </summary>
    public void VzhopuGoogleEbat2(){
    GameObject ba5a = GameObject.FindGameObjectWithTag("settingsPan");
    if(ba5a!=null)
    ba5a.SetActive(false);
    
     GameObject ba5a2 = GameObject.FindGameObjectWithTag("ButtOnOfSetPan");
    if(ba5a2!=null)
    ba5a2.GetComponent<hideshowbut>().numero = 1;
    
    }
}
