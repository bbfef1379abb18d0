/*
 * setmat makes relict's line fully transparent, keeping tra's RGB for both ends, and then swaps
 * the line's material to jj.
 */
using UnityEngine;
using UnityEngine.UI;
public class setMat : MonoBehaviour
{
    public Color tra;
    public GameObject relict;
    public Slider blend;
    public Material jj;
    void Start()
    {
        
    }

    public void setmat()
    {
        tra.a = 0;
        relict.GetComponent<LineRenderer>().SetColors(tra, tra);
        relict.GetComponent<LineRenderer>().material = jj;
    }
}
