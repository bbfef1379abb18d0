/*
 * Controls the brush opacity shown on a preview image, a percentage label, the blendo slider and
 * the alpha of relict's LineRenderer. kakasha steps the opacity in 10% stages. changeFromSlider
 * updates the preview and label from the slider and resyncs the step counter, so the next button
 * press continues from the slider's value.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class setBrushBlendVect : MonoBehaviour
{
    public int switcherBS;
    public Text bstext;
    public Image bSize;
    public float realBrushSize;
    public float blendTek;
    public float textSize;
    public Slider blendo;
    public GameObject relict;
    public Color tra;
    void Start()
    {
        bSize.gameObject.GetComponent<Image>().color = new Color( 255, 255, 255, 1);
        bstext.gameObject.GetComponent<Text>().text = "100%";
        tra = relict.GetComponent<LineRenderer>().startColor;
        tra.a = 1f;
        relict.GetComponent<LineRenderer>().SetColors(tra, tra);
    }
    /// <summary>
    /// The step runs from 0 to 10 and wraps. For example, 10 becomes 11, then 0, which gives alpha
    /// 0 and the label "0%". RGB is taken from relict's current startColor and only the alpha
    /// changes.
    /// </summary>
    public void kakasha()
    {
        switcherBS++;
        if (switcherBS >= 11)
        {
            switcherBS = 0;
        }
        blendTek = switcherBS / 10f;
        bSize.gameObject.GetComponent<Image>().color = new Color(255, 255, 255, blendTek); ;
        textSize = switcherBS * 10;

        bstext.gameObject.GetComponent<Text>().text = textSize.ToString() + "%";
        blendo.value = switcherBS / 10f;
        tra = relict.GetComponent<LineRenderer>().startColor;
        tra.a = blendTek;
        relict.GetComponent<LineRenderer>().SetColors(tra, tra);
    }
    public void changeFromSlider()
    {
        bSize.gameObject.GetComponent<Image>().color = new Color(255, 255, 255, blendo.value);
        // The value is rounded to one decimal first. For example, 0.46 becomes 0.5, shown as
        // "50%", with switcherBS 5, so the next kakasha call gives 60%.
        textSize = (int)(Math.Round(blendo.value, 1) * 100d);
        bstext.gameObject.GetComponent<Text>().text = textSize.ToString() + "%";
        switcherBS = (int)(textSize / 10f);
    }
}
