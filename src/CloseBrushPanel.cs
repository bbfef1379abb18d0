using UnityEngine;

public class CloseBrushPanel : MonoBehaviour
{
    void Start()
    {
        
    }
    /// <summary>
    /// Closes the brush panel found by tag and sets the toggle's numero2 to 1. Each step is skipped
    /// when no active object has the tag.
    /// </summary>
    public void VzhopuGoogleEbat3(){
    GameObject ba5a = GameObject.FindGameObjectWithTag("brushhPan");
    if(ba5a!=null)
    ba5a.SetActive(false);
    
    GameObject ba5a2 = GameObject.FindGameObjectWithTag("ButtOnOfBrushPan");
    if(ba5a2!=null)
    ba5a2.GetComponent<hideshowlinessett>().numero2 = 1;
    
    }
}
