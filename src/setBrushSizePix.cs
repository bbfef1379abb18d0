/*
 * Steps the pixel brush size through 1 to 19 and wraps back to 1. The preview scale is step/19,
 * the label is the integer part of step×20/19, and the tolstost slider receives label/10.
 */
using UnityEngine;
using UnityEngine.UI;

public class setBrushSizePix : MonoBehaviour
{
    public int switcherBS;
    public Text bstext;
    public GameObject bSize;
    public float realBrushSize;
    public float defaultScale;
    public float desiredScale;
    public float textSize;
    public Slider tolstost;
    /// <summary>
    /// Start sets step 4 and advances it. Step 5 gives scale 0.263, label 5 (from 5.26) and a
    /// slider value of 0.5.
    /// </summary>
    void Start()
    {
        bSize.transform.localScale = new Vector3(.34f, .34f, .34f);
        bstext.gameObject.GetComponent<Text>().text = "5";
        switcherBS = 4;
        kakasha();
    }
    public void kakasha()
    {
        switcherBS++;
        if (switcherBS >= 20)
        {
            switcherBS = 1;
        }
        bSize.GetComponent<RectTransform>();
        desiredScale = switcherBS * 1f / (19f);
        bSize.transform.localScale = new Vector3(desiredScale, desiredScale, desiredScale);
        textSize = (int)(switcherBS * 20f / 19);

        bstext.gameObject.GetComponent<Text>().text = textSize.ToString();
        tolstost.value = textSize / 10;
    }
}
