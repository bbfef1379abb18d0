/*
 * Shows and edits the end colour of the Paint component's relict stroke through this Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class endColorSet : MonoBehaviour {
	
	public GameObject cam;
	public GameObject sta;
	
	public Color trax;

	// Use this for initialization
	void Start () {
		
	}
	
	public void OnEnable(){
		// On each enable the swatch takes the stroke's current end colour, and trax keeps a copy.
		GetComponent<Image>().color=cam.GetComponent<Paint>().relict.GetComponent<LineRenderer>().endColor;
		trax=GetComponent<Image>().color;
	}
	public void setme(){
		GetComponent<Image>().color=cam.GetComponent<normal>().colima.color;
		// The start colour comes from the start swatch's trax, so only the end colour changes.
		cam.GetComponent<Paint>().relict.GetComponent<LineRenderer>().SetColors(sta.GetComponent<startColorSet>().trax,GetComponent<Image>().color);
		trax=GetComponent<Image>().color;
	}
}
