/*
 * Keeps the vector line-thickness slider tolstost, a preview object's scale and a text label in
 * step. The values move in tenths from 0 to 5.0. kakasha advances by one tenth from a button
 * press. toto reacts to the slider itself and resyncs the step counter. The preview scale is 40 ×
 * value / maxTolst / 30, with 0.05 added after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class setBrushSizeVect : MonoBehaviour
{
    public int switcherBS;
    public Text bstext;
    public GameObject bSize;
    public float realBrushSize;
    public float defaultScale;
    public float desiredScale;
    public float textSize;
    public Slider tolstost;
    public float maxTolst;
    public float plavFloat;
    public string textTemp;
    void Start()
    {
        maxTolst = tolstost.maxValue;
        // Example: a slider value of 2.46 rounds to 2.5, giving step 25.
        switcherBS = (int)(Math.Round(tolstost.value, 1) * 10);
        plavFloat = 40 * tolstost.value / maxTolst / 30;
        bSize.transform.localScale = new Vector3(plavFloat, plavFloat, plavFloat);
        bstext.gameObject.GetComponent<Text>().text = tolstost.value.ToString();
    }
    /// <summary>
    /// The step wraps from 50 back to 0. maxTolst cancels out of textSize, so the new value is
    /// step/10. For example, step 26 gives 2.6. The preview scale here is computed from the slider
    /// value before the new one is assigned.
    /// </summary>
    public void kakasha()
    {
        switcherBS++;
        if (switcherBS >= 51)
        {
            switcherBS = 0;
        }
        bSize.GetComponent<RectTransform>();
        desiredScale = 40 * tolstost.value / maxTolst / 30 + 0.05f;
        bSize.transform.localScale = new Vector3(desiredScale, desiredScale, desiredScale);
        textSize = switcherBS * maxTolst / (maxTolst * 10);
        bstext.gameObject.GetComponent<Text>().text = textSize.ToString();
        tolstost.value = textSize;
    }
    /// <summary>
    /// Example with maxTolst 5 and value 2.5: scale is 0.667 + 0.05 = 0.717. The label keeps at
    /// most 3 characters, so "2.35" shows as "2.3", and a bare "0" is shown as "0.1".
    /// </summary>
    public void toto()
    {
        bSize.GetComponent<RectTransform>();
        desiredScale = 40 * tolstost.value / maxTolst / 30 + 0.05f;
        bSize.transform.localScale = new Vector3(desiredScale, desiredScale, desiredScale);
        string valueText = tolstost.value.ToString();
        if (valueText.Length > 3)
        {
            textTemp = valueText.Substring(0, 3);
        }
        else
        {
            textTemp = tolstost.value.ToString();
        }
        if (textTemp == "0")
        {
            textTemp = "0.1";
        }
        bstext.gameObject.GetComponent<Text>().text = textTemp;
        switcherBS = (int)(Math.Round(tolstost.value, 1) * 10);
    }
}
