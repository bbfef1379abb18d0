/*
 * Start-colour swatch for relict's line. On enable the image shows the line's current startColor.
 * setme takes the colour shown in colima and makes it the line's start colour. The end colour
 * comes from the endColorSet swatch's trax, and the new colour is kept in trax for that partner
 * swatch to read.
 */
using UnityEngine;
using UnityEngine.UI;
public class startColorSet : MonoBehaviour
{
    public GameObject cam;
    public GameObject endd;
    public Color trax;

    void Start()
    {
        
    }
    public void OnEnable()
    {
        GetComponent<Image>().color = cam.GetComponent<Paint>().relict.GetComponent<LineRenderer>().startColor;
        trax = GetComponent<Image>().color;
    }
    public void setme()
    {
        GetComponent<Image>().color = cam.GetComponent<normal>().colima.color;
        cam.GetComponent<Paint>().relict.GetComponent<LineRenderer>().SetColors(GetComponent<Image>().color, endd.GetComponent<endColorSet>().trax);
        trax = GetComponent<Image>().color;
    }
}
