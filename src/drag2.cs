/*
 * Drags the free end of one line stroke with the pointer, optionally carrying along other strokes
 * whose end meets it, and records an undo entry before the drag starts. OnMouseDown collects those
 * joined strokes and pushes their old endpoints and outlines into the undo lists on the camera's
 * normal component, then sets imon so Update moves the endpoints each frame while the button is
 * held. OnMouseUp clears imon, snaps the end to a nearby line point when magnet mode is off,
 * rebuilds each moved stroke's PolygonCollider2D from its baked mesh outline, and, when autosave
 * is on, saves and advances the frame counter.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class drag2 : MonoBehaviour
{

	/// <summary>
	/// Its typedrag component's a field gates snapping in OnMouseUp: snapping runs only when a is
	/// 0.
	/// </summary>
	public GameObject magnetBtn;
	
	/// <summary>
	/// Scratch list for the four collider corners; it is filled and then cleared each time a
	/// collider is set.
	/// </summary>
	public List<Vector2> m_Points;
	
	/// <summary>
	/// The stroke whose last point this handle drags.
	/// </summary>
	public GameObject linni;
	
	public GameObject cam;
	
	public Vector3 m;
	
	/// <summary>
	/// Set to 1 from OnMouseDown until OnMouseUp; Update moves points only while it is 1.
	/// </summary>
	public int imon;
	
	public GameObject[] respawns;
	
	/// <summary>
	/// Strokes joined at the dragged tip, parallel to twinC, which holds 2 or 1: the offset
	/// subtracted from the point count to reach the joined point, so 2 means the second-to-last
	/// point and 1 the last.
	/// </summary>
	public List<GameObject> twin;
	public List<int> twinC;
	/// <summary>
	/// Strokes already snapped to during one release, so each line is handled at most once.
	/// </summary>
	public List<GameObject> atwin;
	
	
	// Use this for initialization
	void Start () {
		imon=0;
	}
	
	public void OnMouseDown(){
		// Every stroke tagged line is scanned, linni included; the conditions below exclude linni.
		respawns=GameObject.FindGameObjectsWithTag("line");
		twin.Clear();
		twinC.Clear();
		Vector3 tip =  linni.GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount-1);
		for (int i=0;i<respawns.Length;i++) {
			Vector3 a =  respawns[i].GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount-2);
			Vector3 b =  respawns[i].GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount-1);
			// A stroke whose second-to-last point equals the tip is joined with offset 2. Unity's
			// Vector3 equality tolerates only tiny differences, unlike the 0.2 snapping box used
			// on release. The IndexOf check keeps each stroke in twin at most once, so if both of
			// its points match, this first test wins.
			if(a==tip&&respawns[i]!=linni&&twin.IndexOf(respawns[i])<0){	
				twin.Add (respawns[i]);
				twinC.Add(2);
			}
			if(b==tip&&respawns[i]!=linni&&twin.IndexOf(respawns[i])<0){	
				twin.Add (respawns[i]);
				twinC.Add(1);
			}
		}
		// Dragging starts here; from now on Update follows the pointer.
		imon=1;
		if (twin.Count > 0) {
			// linni is added temporarily so the undo entry covers it too; it is removed again once
			// the entry is written.
			twin.Add (linni);
			for (int i=0;i<twin.Count;i++) {
				cam.GetComponent<normal> ().alldis.Add (twin[i]);
				Vector3 afrp = twin [i].GetComponent<LineRenderer> ().GetPosition (twin [i].GetComponent<LineRenderer> ().positionCount - 2);
				Vector3 bfrp = twin [i].GetComponent<LineRenderer> ().GetPosition (twin [i].GetComponent<LineRenderer> ().positionCount - 1);

				Vector3 aa = twin [i].GetComponent<LineRenderer> ().GetPosition (twin [i].GetComponent<LineRenderer> ().positionCount - 2);
				Vector3 bb = twin [i].GetComponent<LineRenderer> ().GetPosition (twin [i].GetComponent<LineRenderer> ().positionCount - 1);
			

				// Both endpoints are stored with markers 2 and 1, matching the offset convention
				// of twinC.
				cam.GetComponent<normal>().undoPoints1.Add (aa);
				cam.GetComponent<normal>().undoPolygonDots.Add(2);
				cam.GetComponent<normal>().undoPoints1.Add (bb);
				cam.GetComponent<normal>().undoPolygonDots.Add(1);

				// Four corners of a box around the segment, offset by half of the dragged stroke's
				// widths. With afrp at (0,0), bfrp at (1,0) and a width of 0.2, the corners are
				// (-0.1,-0.1), (1.1,-0.1), (1.1,0.1) and (-0.1,0.1).
				cam.GetComponent<normal> ().undoPolygon.Add (new Vector2 (afrp.x - linni.GetComponent<LineRenderer> ().startWidth / 2, afrp.y - linni.GetComponent<LineRenderer> ().startWidth / 2));
				cam.GetComponent<normal> ().undoPolygon.Add (new Vector2 (bfrp.x + linni.GetComponent<LineRenderer> ().startWidth / 2, bfrp.y - linni.GetComponent<LineRenderer> ().startWidth / 2));
				cam.GetComponent<normal> ().undoPolygon.Add (new Vector2 (bfrp.x + linni.GetComponent<LineRenderer> ().endWidth / 2, bfrp.y + linni.GetComponent<LineRenderer> ().endWidth / 2));
				cam.GetComponent<normal> ().undoPolygon.Add (new Vector2 (afrp.x - linni.GetComponent<LineRenderer> ().endWidth / 2, afrp.y + linni.GetComponent<LineRenderer> ().endWidth / 2));
			}
			// One type 4 undo entry spans twin.Count objects, a count that here includes linni, so
			// two joined strokes give a count of 3.
			cam.GetComponent<normal> ().undcnt.Add (twin.Count);
			cam.GetComponent<normal> ().undtype.Add (4);
			// After this removal twin is still non-empty, so the single-stroke branch below never
			// runs in the same call.
			twin.Remove (linni);
		}
		// With no joined strokes, a type 3 entry covers just linni. Its outline is offset by
		// normal's sh, and its point is taken from this handle's position.
		if (twin.Count == 0) {
			Vector3 aa = linni.GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount - 2);
			Vector3 bb = linni.GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount - 1);
		
			cam.GetComponent<normal> ().undoPolygon.Add ((Vector2)aa);
			cam.GetComponent<normal>().undoPolygon.Add ((Vector2)bb);
			cam.GetComponent<normal> ().undoPolygon.Add (new Vector2 (bb.x - cam.GetComponent<normal>().sh, bb.y + cam.GetComponent<normal>().sh));
			cam.GetComponent<normal> ().undoPolygon.Add (new Vector2 (aa.x + 0.02f - cam.GetComponent<normal>().sh , aa.y + cam.GetComponent<normal>().sh));
			cam.GetComponent<normal> ().alldis.Add (linni);
			cam.GetComponent<normal>().undcnt.Add(1);
			cam.GetComponent<normal>().undtype.Add(3);
			cam.GetComponent<normal>().undoPoints1.Add (transform.position);
			cam.GetComponent<normal>().undoPolygonDots.Add(1);
		}
	}
	public void OnMouseUp(){
		// Releasing ends the drag that Update performs.
		imon=0;
		Vector3 aa, a, b;

		if (magnetBtn.GetComponent<typedrag>().a == 0) {
			respawns = GameObject.FindGameObjectsWithTag ("line");
			atwin.Clear ();
			aa = linni.GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount - 1);
			for (int i = 0; i < respawns.Length; i++) {
				a = respawns [i].GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount - 2);
				b = respawns [i].GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount - 1);
				// A point of another line counts as near when both its x and y differ from the tip
				// by less than 0.2, which tests a square rather than a circle. Each match moves
				// the tip onto that point, so when several lines qualify, the last one in respawns
				// order wins.
				if (Mathf.Abs (a.x - aa.x) < 0.2 && Mathf.Abs (a.y - aa.y) < 0.2 && respawns [i] != linni && atwin.IndexOf (respawns [i]) < 0) {	
					atwin.Add (respawns [i]);
					linni.GetComponent<LineRenderer> ().SetPosition (linni.GetComponent<LineRenderer> ().positionCount - 1, a);
				}
				if (Mathf.Abs (b.x - aa.x) < 0.2 && Mathf.Abs (b.y - aa.y) < 0.2 && respawns [i] != linni && atwin.IndexOf (respawns [i]) < 0) {
					atwin.Add (respawns [i]);
					linni.GetComponent<LineRenderer> ().SetPosition (linni.GetComponent<LineRenderer> ().positionCount - 1, b);
				}
			}
		}

		// The segment from the second-to-last to the last point, taken after any snap, is the one
		// whose collider is rebuilt.
		a = linni.GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount - 2);
		b = linni.GetComponent<LineRenderer> ().GetPosition (linni.GetComponent<LineRenderer> ().positionCount - 1);
		
			m_Points.Add (new Vector2 (a.x - linni.GetComponent<LineRenderer> ().startWidth / 2, a.y - linni.GetComponent<LineRenderer> ().startWidth / 2));
			m_Points.Add (new Vector2 (b.x + linni.GetComponent<LineRenderer> ().startWidth / 2, b.y - linni.GetComponent<LineRenderer> ().startWidth / 2));
			m_Points.Add (new Vector2 (b.x + linni.GetComponent<LineRenderer> ().endWidth / 2, b.y + linni.GetComponent<LineRenderer> ().endWidth / 2));
			m_Points.Add (new Vector2 (a.x - linni.GetComponent<LineRenderer> ().endWidth / 2, a.y + linni.GetComponent<LineRenderer> ().endWidth / 2));

			linni.GetComponent<PolygonCollider2D> ();
			// This quad is assigned first, but setting pathCount to 0 further down discards it in
			// favour of the mesh outline.
			linni.GetComponent<PolygonCollider2D> ().points = m_Points.ToArray ();
			m_Points.Clear ();
			
			
			
			GameObject meshHolder = GameObject.FindGameObjectWithTag("pipi");
			
			Mesh m = new Mesh();
			// The stroke is baked into a mesh as seen by the main camera, and that mesh is placed
			// on the MeshCollider of the object tagged pipi.
			linni.GetComponent<LineRenderer>().BakeMesh(m, Camera.main, false);
			meshHolder.GetComponent<MeshCollider>().sharedMesh = m;
        Vector3[] vertices = m.vertices;  
        int[] triangles = m.triangles;  
        Vector3[] verticesB = m.vertices;  
    
        // Each triangle contributes three edges keyed by sorted vertex indices. An edge shared by
        // two triangles is seen twice and removed, so only outline edges remain. For triangle
        // (4,5,6) the keys are 4:5, 5:6 and 4:6.
        Dictionary<string,KeyValuePair<int,int>> edges = new Dictionary<string,KeyValuePair<int,int>>();  
        for(int i=0;i<triangles.Length;i+=3)  
        {  
            for(int e=0;e<3;e++)  
            {  
                int vert1 = triangles[i+e];  
                // For e equal to 2 the index would pass i+2, so it wraps back to i and closes the
                // triangle.
                int vert2 = triangles[i+e+1>i+2?i:i+e+1];  
                string key = Mathf.Min(vert1,vert2)+":"+Mathf.Max(vert1,vert2);  
                if(edges.ContainsKey(key)){  
                    edges.Remove(key);  
                } else{  
                    edges.Add(key,new KeyValuePair<int,int>(vert1,vert2));  
                }  
            }  
        }  
        // create dictionary of all points and the point it connects to.  
        Dictionary<int,int> lookup = new Dictionary<int,int>();  
        // Each outline vertex maps to the vertex its edge leads to; if a vertex starts two edges,
        // the first one seen is kept.
        foreach( KeyValuePair<int,int> edge in edges.Values)  
        {  
            if(lookup.ContainsKey(edge.Key)==false){  
                lookup.Add(edge.Key,edge.Value);  
            }  
        }  
        // Create empty polygon collider  

        PolygonCollider2D polygonCollider = linni.GetComponent<PolygonCollider2D>();  
        // Clearing all paths here drops the quad set above.
        polygonCollider.pathCount = 0;  
        // start at first edge  
        int startVert = 0;  
        int nextVert = startVert;  
        int highestVert = startVert;  
        List<Vector2> colliderPath = new List<Vector2>();

        // The walk starts at vertex 0 and follows lookup until it returns to the start, which
        // yields one closed path; it then starts again at highestVert + 1 if that vertex has an
        // outgoing edge. Vertices are converted from Vector3 to Vector2, dropping z. A vertex with
        // no entry in lookup makes the indexer throw KeyNotFoundException.
        while(true){  
            // add point to current path  
            colliderPath.Add(verticesB[nextVert]);

            // get next point from lookup.  
            nextVert = lookup[nextVert];  
            // store highest vertex (to know what shape to move to next)  
            if(nextVert>highestVert){  
                highestVert = nextVert;  
            }  
            // shape complete  
            if(nextVert == startVert){  
                //add path  
                polygonCollider.pathCount++;  
                // Paths are appended in the order the walk closes them.
                polygonCollider.SetPath(polygonCollider.pathCount-1,colliderPath.ToArray());  
                colliderPath.Clear();  
                // go to next shape if one exists  
                if(lookup.ContainsKey(highestVert+1)){  
                    // set starting and next vertices  
                    startVert = highestVert+1;  
                    nextVert = startVert;  
                    // continue to while loop  
                    continue;  
                }  
                // no more verts  
                break;  
            }  
		}
		
		
		// Joined strokes get the same rebuild, but only when the ring's typedrag a is 0, the same
		// condition under which Update moves them.
		if (twin.Count > 0&&cam.GetComponent<normal> ().ring.GetComponent<typedrag> ().a == 0) {
			for (int i=0;i<twin.Count;i++) {


				a = twin [i].GetComponent<LineRenderer> ().GetPosition (twin [i].GetComponent<LineRenderer> ().positionCount - 2);
				b = twin [i].GetComponent<LineRenderer> ().GetPosition (twin [i].GetComponent<LineRenderer> ().positionCount - 1);
		
				// The corners use linni's widths, not the joined stroke's own.
				m_Points.Add (new Vector2 (a.x - linni.GetComponent<LineRenderer> ().startWidth / 2, a.y - linni.GetComponent<LineRenderer> ().startWidth / 2));
				m_Points.Add (new Vector2 (b.x + linni.GetComponent<LineRenderer> ().startWidth / 2, b.y - linni.GetComponent<LineRenderer> ().startWidth / 2));
				m_Points.Add (new Vector2 (b.x + linni.GetComponent<LineRenderer> ().endWidth / 2, b.y + linni.GetComponent<LineRenderer> ().endWidth / 2));
				m_Points.Add (new Vector2 (a.x - linni.GetComponent<LineRenderer> ().endWidth / 2, a.y + linni.GetComponent<LineRenderer> ().endWidth / 2));

				twin [i].GetComponent<PolygonCollider2D> ();
				twin [i].GetComponent<PolygonCollider2D> ().points = m_Points.ToArray ();
				m_Points.Clear ();
			
			
			
				GameObject twinMeshHolder = GameObject.FindGameObjectWithTag("pipi");
			
				// The mesh m is baked again for each stroke, so the pipi MeshCollider ends up
				// holding the last one.
				twin[i].GetComponent<LineRenderer>().BakeMesh(m, Camera.main, false);
				twinMeshHolder.GetComponent<MeshCollider>().sharedMesh = m;
				 vertices = m.vertices;  
				 triangles = m.triangles;  
				 verticesB = m.vertices;  

				// edges and lookup are reset for each stroke so that outlines do not mix.
				edges.Clear();  
				for(int i2=0;i2<triangles.Length;i2+=3)  
				{  
					for(int e=0;e<3;e++)  
					{  
						int vert1 = triangles[i2+e];  
						int vert2 = triangles[i2+e+1>i2+2?i2:i2+e+1];  
						string key = Mathf.Min(vert1,vert2)+":"+Mathf.Max(vert1,vert2);  
						if(edges.ContainsKey(key)){  
							edges.Remove(key);  
						} else{  
							edges.Add(key,new KeyValuePair<int,int>(vert1,vert2));  
						}  
					}  
				}  
				// create dictionary of all points and the point it connects to.  
				lookup = new Dictionary<int,int>();  
				foreach( KeyValuePair<int,int> edge in edges.Values)  
				{  
					if(lookup.ContainsKey(edge.Key)==false){  
						lookup.Add(edge.Key,edge.Value);  
					}  
				}  
				// Create empty polygon collider  

				polygonCollider = twin[i].GetComponent<PolygonCollider2D>();  
				// This is the same outline walk as for linni, run on this stroke's mesh.
				polygonCollider.pathCount = 0;  
				// start at first edge  
				startVert = 0;  
				nextVert = startVert;  
				highestVert = startVert;  
				colliderPath.Clear();

				while(true){  
					// add point to current path  
					colliderPath.Add(verticesB[nextVert]);

					// get next point from lookup.  
					nextVert = lookup[nextVert];  
					// store highest vertex (to know what shape to move to next)  
					if(nextVert>highestVert){  
						highestVert = nextVert;  
					}  
					// shape complete  
					if(nextVert == startVert){  
						//add path  
						polygonCollider.pathCount++;  
						polygonCollider.SetPath(polygonCollider.pathCount-1,colliderPath.ToArray());  
						colliderPath.Clear();  
						// go to next shape if one exists  
						if(lookup.ContainsKey(highestVert+1)){  
							// set starting and next vertices  
							startVert = highestVert+1;  
							nextVert = startVert;  
							// continue to while loop  
							continue;  
						}  
						// no more verts  
						break;  
					}  
				}
			}
		}
		
		// With autosave on, each release saves and moves on to a new frame, unless normal's
		// Tthumba is 1. That early return leaves twin and twinC filled until the next OnMouseDown
		// clears them.
		if(cam.GetComponent<normal>().automatico.isOn==true){
			if(cam.GetComponent<normal>().Tthumba==1){
				return;
			}
			cam.GetComponent<normal>().poki1.SetActive(false);
			cam.GetComponent<normal>().poki2.SetActive(false);
			cam.GetComponent<normal>().sassi=1;
			cam.GetComponent<normal>().prewG.SetActive(false);
			cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
			cam.GetComponent<normal>().resetdraw();
			// The screen file for the current keyNum, named under persistentDataPath with the
			// WorldName pref, is copied to the next frame number. With nfr 4 and keyNum 2,
			// --screen-2 is copied to --screen-5, and then nfr, keyNum and io all become 5.
			if(File.Exists(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName")+"--screen-"+cam.GetComponent<normal>().keyNum.ToString())){
				cam.GetComponent<normal>().byter=File.ReadAllBytes(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName")+"--screen-"+cam.GetComponent<normal>().keyNum.ToString());
				File.WriteAllBytes(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName")+"--screen-"+(cam.GetComponent<normal>().nfr+1).ToString(),cam.GetComponent<normal>().byter);
			}
				
			cam.GetComponent<normal>().nfr=cam.GetComponent<normal>().nfr+1;
			cam.GetComponent<normal>().keyNum=cam.GetComponent<normal>().nfr;
			cam.GetComponent<normal>().io=cam.GetComponent<normal>().nfr;
			cam.GetComponent<normal>().deb=68;
			cam.GetComponent<normal>().setthumb();
		}
		// Both lists are emptied so that Update no longer moves the joined strokes.
		twin.Clear();
		twinC.Clear();
	}
	
	
	
	
	
	
	/// <summary>
	/// Moves points only while the left button is held and imon is 1.
	/// </summary>
	void Update () {
		if(Input.GetMouseButton(0)==true){
			if(imon==1){
				m=Input.mousePosition;
				// A z of 10 sets the distance from the camera at which the screen point is
				// converted to world space.
				m.z =10;
				transform.position = cam.GetComponent<Camera>().ScreenToWorldPoint(m);
				
				linni.GetComponent<LineRenderer> ().SetPosition (linni.GetComponent<LineRenderer> ().positionCount - 1, transform.position);
				if (twin.Count > 0&&cam.GetComponent<normal> ().ring.GetComponent<typedrag> ().a == 0) {
					for (int i=0;i<twin.Count;i++) {
						// The target index is linni's point count minus twinC, so with 2 points an
						// offset of 2 moves index 0 and an offset of 1 moves index 1. twin holds
						// no duplicates, so IndexOf(twin[i]) is i.
						twin [i].GetComponent<LineRenderer> ().SetPosition (linni.GetComponent<LineRenderer> ().positionCount - twinC[twin.IndexOf(twin[i])], transform.position);
					}
				}

			}
		}
		
		
		
	}
}
