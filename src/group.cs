/*
 * Stores the current selection of strokes as a group in normal's parallel Groups and GroupsG
 * lists, skipping a selection that is already stored.
 */
using System.Collections.Generic;
using UnityEngine;

public class group : MonoBehaviour {
	
	public GameObject cam;
	
	public GameObject zomb;
	
	public int mustafa;
	
	public List<Vector2> sigment;
	
	public int pookie;
	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}
	
	 public void groupUs(){
		
		// Nothing happens when the selection is empty.
		if(zomb.GetComponent<addsel>().selectedUnits.Count>0){
			
			
			mustafa=0;
			
			if(mustafa==0){
			sigment.Clear();
			
			
			

				
				
				pookie=0;
			
				// pookie becomes 1 if any stored group matches; a match needs equal counts and
				// every selected stroke present in that group.
				for(int r=0;r<cam.GetComponent<normal>().GroupsG.Count;r++){
				// A stored group with the same strokes as the selection is not added again.
				if(cam.GetComponent<normal>().GroupsG[r].Count==zomb.GetComponent<addsel>().selectedUnits.Count && zomb.GetComponent<addsel>().selectedUnits.TrueForAll(cam.GetComponent<normal>().GroupsG[r].Contains)){
					pookie=1;
				}
			}
				if(pookie==0){
			
			// A new point list and a new stroke list are appended together, so index r in Groups
			// and GroupsG refers to the same group.
			List<Vector2> groupPoints = new List<Vector2>();
			List<GameObject> groupStrokes = new List<GameObject>();
			
			cam.GetComponent<normal>().Groups.Add(groupPoints);
			cam.GetComponent<normal>().GroupsG.Add(groupStrokes);
			
			
			
			
			for(int g=0;g<zomb.GetComponent<addsel>().selectedUnits.Count;g++){
				
				
				// Each stroke adds its last point and then its second-to-last point, with z
				// dropped, so three strokes give six points.
				Vector2 a =new Vector2(zomb.GetComponent<addsel>().selectedUnits[g].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[g].GetComponent<LineRenderer>().positionCount-1).x,zomb.GetComponent<addsel>().selectedUnits[g].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[g].GetComponent<LineRenderer>().positionCount-1).y);
				Vector2 b =new Vector2(zomb.GetComponent<addsel>().selectedUnits[g].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[g].GetComponent<LineRenderer>().positionCount-2).x,zomb.GetComponent<addsel>().selectedUnits[g].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[g].GetComponent<LineRenderer>().positionCount-2).y);

				
				// Count-1 addresses the lists appended just above.
				cam.GetComponent<normal>().Groups[cam.GetComponent<normal>().Groups.Count-1].Add(a);
				cam.GetComponent<normal>().Groups[cam.GetComponent<normal>().Groups.Count-1].Add(b);
				cam.GetComponent<normal>().GroupsG[cam.GetComponent<normal>().GroupsG.Count-1].Add(zomb.GetComponent<addsel>().selectedUnits[g]);
			}
				
		
			}
			}
		
		}
		
		
	}
	
}
