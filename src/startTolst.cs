/*
 * Sets line thickness from the blend slider and records one undo entry per mouse gesture.
 * setEndTolst always sets relict's startWidth. When lines are selected, it also sets the width of
 * each selected line and every "dog" line. The butti gate lets the first call after a release save
 * the old widths to normal's undo lists. Update reopens the gate on every mouse-button release.
 */
using UnityEngine;
using UnityEngine.UI;
public class startTolst : MonoBehaviour
{
    public Slider blend;
    public GameObject relict;
    public int butti;
    void Start()
    {
        
    }
    public void ResetUndoGate()
    {
        butti = 0;
    }
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Reopening the gate on release means the next drag of the slider adds exactly one new
            // undo entry.
            ResetUndoGate();
        }
    }
    public void setEndTolst()
    {
        relict.GetComponent<LineRenderer>().startWidth = blend.value;
        // The undo data is recorded before any width changes, so undoZhir holds the old values.
        // With 2 units selected, one drag adds 2 to undcnt and type 12 to undtype. It also adds
        // both objects to alldis and both old widths to undoZhir. With nothing selected, the count
        // 0 and type 12 are still recorded.
        if (butti == 0)
        {
            butti = 1;
            relict.GetComponent<myLine>().norma.GetComponent<normal>().undcnt.Add(relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count);
            relict.GetComponent<myLine>().norma.GetComponent<normal>().undtype.Add(12);
            for (int q = 0; q < relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count; q++)
            {
                relict.GetComponent<myLine>().norma.GetComponent<normal>().alldis.Add(relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits[q]);
                relict.GetComponent<myLine>().norma.GetComponent<normal>().undoZhir.Add(relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits[q].GetComponent<LineRenderer>().startWidth);
            }
        }
        // Selected and "dog" lines change only when the selection is non-empty. relict changes
        // regardless.
        if (relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count > 0)
        {
            for (int q = 0; q < relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count; q++)
            {
                relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits[q].GetComponent<LineRenderer>().startWidth = blend.value;
            }
            GameObject[] dogLines = GameObject.FindGameObjectsWithTag("dog");
            for (int g = 0; g < dogLines.Length; g++)
            {
                dogLines[g].GetComponent<LineRenderer>().startWidth = blend.value;
            }
        }
    }

}
