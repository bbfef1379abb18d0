/*
 * setblnd copies the blend slider value into the alpha of relict's line colour. It keeps the RGB
 * of startColor and applies the result to both ends.
 */
using UnityEngine;
using UnityEngine.UI;
public class setblend : MonoBehaviour
{
    public GameObject relict;
    public Color tra;
    public Slider blend;

    void Start()
    {
        
    }
    public void setblnd()
    {
        tra = relict.GetComponent<LineRenderer>().startColor;
        tra.a=blend.value;
        relict.GetComponent<LineRenderer>().SetColors(tra, tra); 
    }
}
