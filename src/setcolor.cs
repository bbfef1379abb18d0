/*
 * Applies tra as the current stroke colour, with its alpha taken from the blend slider. relict
 * gets back the material cached in Start and the new colour. If lines are selected,
 * normal.ColorSet runs first, then the selected lines and the "zal" fills marked imSelected take
 * the colour. All "dog" lines and the colima indicator are recoloured in every case. Finally the
 * colour panel is hidden, its toggle's num is set to 1, and zad, zada and zadb are set to 2 on
 * both normal and Paint.
 */
using UnityEngine;
using UnityEngine.UI;

public class setcolor : MonoBehaviour
{
    public GameObject cam;
    public GameObject selector;
    public GameObject relict;
    public Color tra;
    public Slider blend;

    public Material jj;
    void Start()
    {
        // Caching the material lets setcol put it back after setMat has replaced it with its own
        // material.
        jj = relict.GetComponent<LineRenderer>().material;

    }
    public void setcol()
    {
        relict.GetComponent<LineRenderer>().material = jj;
        tra.a = blend.value;
        relict.GetComponent<LineRenderer>().SetColors(tra, tra);

        if (selector.GetComponent<addsel>().selectedUnits.Count > 0)
        {
            cam.GetComponent<normal>().ColorSet();
            for (int q = 0; q < selector.GetComponent<addsel>().selectedUnits.Count; q++)
            {
                selector.GetComponent<addsel>().selectedUnits[q].GetComponent<LineRenderer>().SetColors(tra, tra);
            }
            GameObject[] fills = GameObject.FindGameObjectsWithTag("zal");
            for (int i = 0; i < fills.Length; i++)
            {
                if (fills[i].GetComponent<mama>().imSelected == 1)
                {
                    // The value read here is replaced immediately, so the fill simply takes tra,
                    // including its alpha.
                    Color fillColor = fills[i].GetComponent<MeshRenderer>().material.color;
                    fillColor = tra;
                    fills[i].GetComponent<MeshRenderer>().material.color = fillColor;
                }
            }
        }
        // "dog" lines are recoloured even when nothing is selected.
        GameObject[] doglines = GameObject.FindGameObjectsWithTag("dog");
        for (int i = 0; i < doglines.Length; i++)
        {
            doglines[i].GetComponent<LineRenderer>().SetColors(tra, tra);
        }
        cam.GetComponent<normal>().colima.color = tra;//change current colour showing

        GameObject colVis;
        // FindGameObjectWithTag only finds active objects. Once the panel has been hidden, later
        // calls get null and skip this step.
        colVis = GameObject.FindGameObjectWithTag("colPan");
        if (colVis != null)
        {
            colVis.SetActive(false);
        }

        GameObject colVis1;
        colVis1 = GameObject.FindGameObjectWithTag("ButtOnOfColPan");
        if (colVis1 != null)
        {
            colVis1.GetComponent<hideShowL>().num = 1;
        }

        cam.GetComponent<normal>().zad = 2;
        cam.GetComponent<normal>().zada = 2;
        cam.GetComponent<normal>().zadb = 2;
        cam.GetComponent<Paint>().zad = 2;
        cam.GetComponent<Paint>().zada = 2;
        cam.GetComponent<Paint>().zadb = 2;
    }
}
