/*
 * Tints this object's Image once, in Awake: grey (154,154,154) when the vectPixel component on
 * switchMode has a equal to 0, otherwise light cyan (135,245,255).
 */
using UnityEngine;
using UnityEngine.UI;
public class changeColor : MonoBehaviour
{
    public GameObject switchMode;
    void Awake()
    {
        if(switchMode.GetComponent<vectPixel>().a == 0){ GetComponent<Image>().color = new Color32(154,154,154,255);}
        else{  GetComponent<Image>().color = new Color32(135,245,255,255);}
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
