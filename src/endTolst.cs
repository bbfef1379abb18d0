/*
 * Applies a slider value as the end width of the relict stroke, of the selected strokes and of
 * every stroke tagged dog, and records one undo entry per press.
 */
using UnityEngine;
using UnityEngine.UI;

public class endTolst : MonoBehaviour {
	
	public Slider blend;
	
	public GameObject relict;
	
	/// <summary>
	/// Stays 0 until the first change in a press; releasing the left button resets it to 0 in
	/// Update.
	/// </summary>
	public int butti;
	// Use this for initialization
	void Start () {
		
	}

	public void ResetUndoGate(){
		butti=0;
	}	
	void Update () {
		if(Input.GetMouseButtonUp(0)){
				ResetUndoGate();
		}
	}
	
	public void setEndTolst(){
		
		relict.GetComponent<LineRenderer>().endWidth = blend.value;
	
		
		// Only the first slider change of a press writes undo data, so a whole drag is undone as
		// one step. The entry holds type 11, the selected count, each selected object, and its end
		// width, read before the loop below overwrites it. An empty selection still adds an entry
		// with count 0.
		if(butti==0){
			butti=1;
		relict.GetComponent<myLine>().norma.GetComponent<normal>().undcnt.Add(relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count);
		relict.GetComponent<myLine>().norma.GetComponent<normal>().undtype.Add(11);
		for (int i=0;i<relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count;i++){
			relict.GetComponent<myLine>().norma.GetComponent<normal>().alldis.Add(relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits[i]);
			relict.GetComponent<myLine>().norma.GetComponent<normal>().undoZhir.Add(relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth);
		}
		}
		
		// Selected and dog-tagged strokes change only when something is selected; relict's width
		// was already set above either way.
		if(relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count>0){
			for (int i=0;i<relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count;i++){
				relict.GetComponent<myLine>().norma.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth=blend.value;
			}
			GameObject[] dogLines = GameObject.FindGameObjectsWithTag("dog");
			foreach (GameObject dogLine in dogLines){
				dogLine.GetComponent<LineRenderer>().endWidth = blend.value;
			}
		}
	}
}
