/*
 * Lets the user rotate or scale the end segment of each selected line by dragging this handle,
 * then writes the new endpoints into the lines when the button is released. While the camera's
 * normal component is in mode 400, a press on the handle's own collider records a grab angle. The
 * first drag frame over the collider spawns two copies of totta under collector at each selected
 * line's last two LineRenderer points and queues undo data on normal. Dragging turns both the
 * handle and collector, or resizes them when scaleOon is 1, so the child markers move with them.
 * On release the marker positions replace those two points, each plain line's PolygonCollider2D is
 * rebuilt from its baked mesh outline, the markers and selection are cleared, and the rotation
 * resets two frames later; SaveAndNextFrame separately saves and moves on to the next frame
 * number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine.Scripting;
using UnityEngine.EventSystems;

/// <summary>
/// Expects an addsel component on this same GameObject, a normal component on the main camera, and
/// totta and collector assigned in the Inspector.
/// </summary>
public class RotateObj : MonoBehaviour
{
    /// <summary>
    /// Frame counter for the post-release reset: 0 means idle, release sets it to 1, and Update
    /// zeroes both rotations once it passes 2.
    /// </summary>
    public int q = 0;
	public GameObject doska;
    public List<Vector2> m_Pointz;
    /// <summary>
    /// Markers at each selected line's last point, in the same order as addsel.selectedUnits so
    /// that index i on release pairs with unit i.
    /// </summary>
    public List<GameObject> govno;
    /// <summary>
    /// Markers at each selected line's second-to-last point, indexed in step with govno.
    /// </summary>
    public List<GameObject> govnoa;
	/// <summary>
	/// totta is the object copied for each marker; collector is rotated and scaled together with
	/// the handle and parents the markers so they follow it.
	/// </summary>
	public GameObject totta,collector;
	/// <summary>
	/// once becomes 1 after this drag's markers are spawned, which stops them being spawned again
	/// every frame until release sets it back to 0.
	/// </summary>
	public int klopik = 0,once = 0;
	public Camera myCam;
	public Vector3 screenPos;
	/// <summary>
	/// Degrees between the handle's facing and the pointer direction at press time, added back
	/// during the drag so the handle does not snap to the pointer angle.
	/// </summary>
	public float angleOffset;
	public Collider2D col;
	public GameObject[] respawns;
    public Vector3 rotta;
	public float angle;
    /// <summary>
    /// Sx and Sy receive each selected line's last and second-to-last point when the markers are
    /// spawned.
    /// </summary>
    public List<Vector3> Sx,Sy,Dx,Dy;
    public Vector3 mn;
	/// <summary>
	/// 0 makes a drag rotate the handle and collector; 1 makes it scale them instead.
	/// </summary>
	public float scaleOon;
	public Vector3 minimumScale;
    public Vector3 prevMousePosition;
    /// <summary>
    /// Scale change per pixel of pointer movement while scaling.
    /// </summary>
    public float sizingFactor = .1f;
    public Vector2 mousePosition;
    public Vector3 relictScale, relictScaleC;
	void Start()
	{
		myCam = Camera.main;
		col = GetComponent<Collider2D>();
		// The marker source and the handle both start parked at (-500,-500,5), the same spot
		// Update uses whenever it puts the handle away.
		totta.transform.position = new Vector3(-500f,-500f,5f);
		transform.position = new Vector3(-500f,-500f,5f);
		minimumScale = new Vector3(1f,1f,1f);
		relictScale = transform.localScale;
		relictScaleC = collector.transform.localScale;
	}
	void Update()
	{
		// All handle input is ignored unless normal is in mode 400.
		if(myCam.GetComponent<normal>().mode==400)
		{
			// Release sets q to 1 after this check; the next frame makes it 2 and the one after
			// makes it 3, so the rotations go back to zero two frames after release.
			if(q!=0)
			{
				q++;
				if(q>2)
				{
					q = 0;
					transform.eulerAngles = new Vector3(0f,0f,0f);
					collector.transform.eulerAngles = new Vector3(0f,0f,0f);
				}
			}

			Vector3 touchPos = myCam.ScreenToWorldPoint(Input.mousePosition);
			if (Input.GetMouseButtonDown(0) && col == Physics2D.OverlapPoint(touchPos))
			{
				
				klopik = 1;
				screenPos = myCam.WorldToScreenPoint(transform.position);
				Vector3 v = Input.mousePosition - screenPos;
				// Example: handle's right axis at 0 degrees and a press at 90 degrees give an
				// offset of -90, so moving the pointer to 120 degrees turns the handle to 30
				// degrees, the same 30 the pointer moved.
				angleOffset = (Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(v.y, v.x)) * Mathf.Rad2Deg;
				relictScale = transform.localScale;
				relictScaleC = collector.transform.localScale;
				// Captured at press so the first scaling delta is measured from the press
				// position.
				prevMousePosition = Input.mousePosition;
			}
			if (Input.GetMouseButton(0))
			{
				// With nothing selected the handle is parked while the button is held.
				if(GetComponent<addsel>().selectedUnits.Count > 0)
				{
					myCam.GetComponent<normal>().mode = 400;
				}
				else
				{
					transform.position = new Vector3(-500f,-500f,5f);
					transform.position = new Vector3(-500f,-500f,5f);
				}

				// Marker spawning and rotation happen only while the pointer is over the handle's
				// collider; scaling further down does not need that.
				if(col == Physics2D.OverlapPoint(touchPos))
				{
					if(once == 0)
					{
						if(GetComponent<addsel>().selectedUnits.Count>0)
                        {
                            // Runs once per drag, and only while addsel.klicked is 1.
                            if (GetComponent<addsel>().klicked == 1)
                            {
                                Sx.Clear();
                                Sy.Clear();
                                for (int i = 0; i < (GetComponent<addsel>().selectedUnits.Count); i++)
                                {
                                    // positionCount - 1 is the last point and positionCount - 2
                                    // the one before it, so each line needs at least two points.
                                    Sx.Add(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1));
                                    Sy.Add(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2));
                                    // Parented to collector so rotating or scaling collector
                                    // carries the marker, and its world position on release
                                    // becomes the new point.
                                    GameObject lastMarker = Instantiate(totta);
                                    lastMarker.transform.parent = collector.transform;
                                    // The tag lets the release code find and destroy every marker
                                    // of this kind.
                                    lastMarker.gameObject.tag = "mina";
                                    lastMarker.transform.position = GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1);
                                    govno.Add(lastMarker);
                                    GameObject prevMarker = Instantiate(totta);
                                    prevMarker.transform.parent = collector.transform;
                                    prevMarker.gameObject.tag = "minaa";
                                    prevMarker.transform.position = GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2);
                                    govnoa.Add(prevMarker);
                                    Vector3 prevPoint = GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2);
                                    Vector3 lastPoint = GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1);
                                    // A box around the segment as it was before the drag, padded
                                    // by half the start or end width, is queued on normal as four
                                    // undo corners.
                                    myCam.GetComponent<normal>().undoPolygon.Add(new Vector2(prevPoint.x - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2, prevPoint.y - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2));
                                    myCam.GetComponent<normal>().undoPolygon.Add(new Vector2(lastPoint.x + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2, lastPoint.y - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2));
                                    myCam.GetComponent<normal>().undoPolygon.Add(new Vector2(lastPoint.x + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2, lastPoint.y + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2));
                                    myCam.GetComponent<normal>().undoPolygon.Add(new Vector2(prevPoint.x - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2, prevPoint.y + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2));

                                }
                                once = 1;
                                // Undo gets the count of captured lines together with type 4.
                                myCam.GetComponent<normal>().undcnt.Add(govno.Count);
                                myCam.GetComponent<normal>().undtype.Add(4);
                            }

						}
						
					}
					Vector3 v = Input.mousePosition - screenPos;
					// Pointer angle around the screenPos recorded at press.
					angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
					if(scaleOon == 0f)
					{
					// Handle and collector get the same angle so the markers under collector turn
					// in step with the handle.
					transform.eulerAngles = new Vector3(0f, 0f, angle + angleOffset);
					collector.transform.eulerAngles = new Vector3(0f, 0f, angle + angleOffset);
					}
				
					respawns = GameObject.FindGameObjectsWithTag("dog");
					rotta = transform.eulerAngles;
					for(int i = 0;i < respawns.Length;i++)
					{
						GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1);
						GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2);

					}
				}
				// Scaling follows the pointer even after it leaves the collider.
				if(scaleOon == 1)
				{
				screenPos = myCam.WorldToScreenPoint(transform.position);
				mousePosition = Input.mousePosition;
				Vector3 scale = transform.localScale;
				// The screenPos halves cancel, so each axis grows by the pointer's movement since
				// the last frame times sizingFactor; example: 20 pixels right at 0.1 adds 2 to
				// scale.x, and moving left shrinks it.
				scale.x += (Input.mousePosition.x - screenPos.x/2 - (prevMousePosition.x-screenPos.x/2)) * sizingFactor;
				scale.y += (Input.mousePosition.y - screenPos.y/2 - (prevMousePosition.y-screenPos.y/2)) * sizingFactor;
				scale.z = transform.localScale.z;
					// Scale is applied only while addsel.klicked is 1, but prevMousePosition still
					// advances every frame, so movement made meanwhile is not applied later in one
					// jump.
					if(GetComponent<addsel>().klicked == 1)
					{
					collector.transform.localScale = scale;
					transform.localScale = scale;
					}
				prevMousePosition = mousePosition;
				}
			}
			if (Input.GetMouseButtonUp(0))
			{

                // govno is empty when no markers were spawned during this drag, and then no line
                // is changed.
                if (govno.Count> 0)
                {
                    collector.GetComponent<dragger>().abu = 1;

                    // Every object tagged "dog" is destroyed, and every "zal" object whose mama
                    // reports imSelected 1 leaves selection.
                    foreach (GameObject item in GameObject.FindGameObjectsWithTag("dog"))
					{
						Destroy(item);
					}
					GameObject[] fills = GameObject.FindGameObjectsWithTag("zal");
					for(int i = 0;i<fills.Length;i++)
					{
						if(fills[i].GetComponent<mama>().imSelected == 1)
						{
						fills[i].GetComponent<mama>().ExitSel();
						}
					}

					transform.position = new Vector3(-500f,-500f,5f);
					transform.position = new Vector3(-500f,-500f,5f);
					// Starts the two-frame countdown that resets the rotations.
					q = 1;

					// Runs over govno.Count, relying on selectedUnits still having the same order
					// and length as when the markers were made.
					for(int i = 0; i < govno.Count;i++)
					{
						GetComponent<addsel>().selectedUnits[i].SetActive(true);
						GetComponent<addsel>().selectedUnits[i].GetComponent<PolygonCollider2D>().enabled = true;
						// The old second-to-last point goes to undoPoints1 before it is
						// overwritten; the 2 pushed to undoPolygonDots matches the positionCount -
						// 2 offset, as the 1 pushed later matches positionCount - 1.
						myCam.GetComponent<normal>().alldis.Add(GetComponent<addsel>().selectedUnits[i]);
                        myCam.GetComponent<normal>().undoPoints1.Add(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2));
						myCam.GetComponent<normal>().undoPolygonDots.Add(2);
                        if (GetComponent<addsel>().selectedUnits[i].GetComponent<mama>() == null) // если обычная линия
                        {
                            // The second-to-last point takes the world position of its govnoa
                            // marker.
                            GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().SetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2, govnoa[i].transform.position);
                        }

						// Read after that update, so this first box uses the moved second-to-last
						// point and the old last point.
						Vector3 prevPoint = GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2);
						Vector3 lastPoint = GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1);

						m_Pointz.Clear();

						// Four-corner box around the segment, padded by half the line's start and
						// end widths, used as the collider outline.
						m_Pointz.Add(new Vector2(prevPoint.x - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2, prevPoint.y - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2));
						m_Pointz.Add(new Vector2(lastPoint.x + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2, lastPoint.y - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2));
						m_Pointz.Add(new Vector2(lastPoint.x + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2, lastPoint.y + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2));
						m_Pointz.Add(new Vector2(prevPoint.x - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2, prevPoint.y + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2));
						var lostPolygon = GetComponent<addsel>().selectedUnits[i].GetComponent<PolygonCollider2D>();
                        if (GetComponent<addsel>().selectedUnits[i].GetComponent<mama>() == null) // если обычная линия
                        {
                            GetComponent<addsel>().selectedUnits[i].GetComponent<PolygonCollider2D>().points = m_Pointz.ToArray();
                        }
						m_Pointz.Clear();
						myCam.GetComponent<normal>().undoPoints1.Add(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1));
						myCam.GetComponent<normal>().undoPolygonDots.Add(1);
                        if (GetComponent<addsel>().selectedUnits[i].GetComponent<mama>() == null) // если обычная линия
                        {
                            // The last point takes its govno marker's position, and the box is
                            // then built again from both new points.
                            GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().SetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1, govno[i].transform.position);
                        }

                        prevPoint = GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2);
						lastPoint = GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1);

						m_Pointz.Clear();

						m_Pointz.Add(new Vector2(prevPoint.x - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2, prevPoint.y - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2));
						m_Pointz.Add(new Vector2(lastPoint.x + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2, lastPoint.y - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().startWidth / 2));
						m_Pointz.Add(new Vector2(lastPoint.x + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2, lastPoint.y + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2));
						m_Pointz.Add(new Vector2(prevPoint.x - GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2, prevPoint.y + GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().endWidth / 2));
						var lostPolygon1 = GetComponent<addsel>().selectedUnits[i].GetComponent<PolygonCollider2D>();
                        if (GetComponent<addsel>().selectedUnits[i].GetComponent<mama>() == null) // если обычная линия
                        {
                            GetComponent<addsel>().selectedUnits[i].GetComponent<PolygonCollider2D>().points = m_Pointz.ToArray();
                        }
						m_Pointz.Clear();
                        if (GetComponent<addsel>().selectedUnits[i].GetComponent<mama>() == null) // если обычная линия
                        {
                            // For plain lines the box is replaced by the outline of the line's
                            // baked mesh; that mesh also goes to the MeshCollider on the object
                            // tagged "pipi".
                            GameObject meshHolder = GameObject.FindGameObjectWithTag("pipi");
                            Mesh msh = new Mesh();
                            GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().BakeMesh(msh, Camera.main);
                            meshHolder.GetComponent<MeshCollider>().sharedMesh = msh;
                            var vertices2D = msh.vertices;
                            var tris = msh.triangles;
                            var vertices3D = msh.vertices;

                            var edges = new Dictionary<string, KeyValuePair<int, int>>();
                            // Each triangle yields edges (a,b), (b,c) and (c,a): the index past
                            // the third corner wraps back to i2.
                            for (var i2 = 0; i2 < tris.Length; i2 += 3)
                            {
                                for (int i1 = 0; i1 < 3; i1++)
                                {
                                    int index1 = tris[i2 + i1];
                                    int index2 = tris[i2 + i1 + 1 > i2 + 2 ? i2 : i2 + i1 + 1];
                                    // Ordering the pair gives both directions of an edge one
                                    // shared key.
                                    if (index1 > index2)
                                    {
                                        int tmp = index1;
                                        index1 = index2;
                                        index2 = tmp;
                                    }
                                    string key = $"{index1}:{index2}"; //same as "index1.ToString() + ":" + index2.ToString();
                                    // An edge seen twice is shared by two triangles and lies
                                    // inside the mesh, so it is dropped; the rest form the
                                    // outline, kept in their original direction. Example:
                                    // triangles (0,1,2) and (2,1,3) share 1:2, leaving 0 to 1, 1
                                    // to 3, 3 to 2 and 2 to 0.
                                    if (edges.ContainsKey(key))
                                        edges.Remove(key);
                                    else
                                        edges.Add(key, new KeyValuePair<int, int>(tris[i2 + i1], tris[i2 + i1 + 1 > i2 + 2 ? i2 : i2 + i1 + 1]));
                                }
                            }
                            // Maps each outline start vertex to its end vertex; if two edges start
                            // at the same vertex, only the first is kept.
                            var dictionary = new Dictionary<int, int>();
                            foreach (var kvp in edges.Values)
                            {
                                if (!dictionary.ContainsKey(kvp.Key))
                                    dictionary.Add(kvp.Key, kvp.Value);
                            }
                            var polygonCollider = GetComponent<addsel>().selectedUnits[i].GetComponent<PolygonCollider2D>();
                            // Existing paths, including the box set above, are removed before the
                            // outline paths are added.
                            polygonCollider.pathCount = 0;
                            int key2 = 0;
                            int first = key2;
                            int last = first;
                            var edgePoints = new List<Vector2>();
                            // Follows the links from vertex 0 until the walk returns to its start,
                            // then closes that loop as a path. The highest index met is kept in
                            // last, and the next loop starts at last + 1 if an edge starts there,
                            // so loops are expected to use consecutive index ranges. In the
                            // example the walk visits 0, 1, 3, 2, closes one path and stops, since
                            // no edge starts at 4.
                            while (true)
                            {
                                edgePoints.Add(vertices2D[key2]);
                                key2 = dictionary[key2];
                                if (key2 > last)
                                    last = key2;
                                if (key2 == first)
                                {
                                    polygonCollider.pathCount++;
                                    polygonCollider.SetPath(polygonCollider.pathCount - 1, edgePoints.ToArray());
                                    edgePoints.Clear();
                                    if (!dictionary.ContainsKey(last + 1))
                                        break;
                                    first = last + 1;
                                    key2 = first;
                                }
                            }
                        }
                    }
					// Clearing once lets the next drag spawn markers again.
					once = 0;
					foreach(GameObject lastMarker in GameObject.FindGameObjectsWithTag("mina"))
					{
						// Detached first because Destroy only takes effect at the end of the
						// frame, so collector stops holding the marker at once.
						lastMarker.transform.parent = null;
						Destroy(lastMarker);
					}
					foreach(GameObject prevMarker in GameObject.FindGameObjectsWithTag("minaa"))
					{
						prevMarker.transform.parent = null;
						Destroy(prevMarker);
					}
                	// Marker lists and the selection are emptied so the next capture starts again
                	// at index 0 in all of them.
                	govno.Clear();
                    govnoa.Clear();
                    GetComponent<addsel>().selectedUnits.Clear();
					GetComponent<addsel>().naeb.Clear();

               }

                    // Runs on every release, whether or not markers were spawned: with no UI
                    // element focused and klicked 1, selection ends and the handle is reset and
                    // parked.
                    if (EventSystem.current.currentSelectedGameObject == null)
                    {
                        if (GetComponent<addsel>().klicked == 1)
                        {
                            GameObject[] fills = GameObject.FindGameObjectsWithTag("zal");
                            for (int i = 0; i < fills.Length; i++)
                            {
                                if (fills[i].GetComponent<mama>().imSelected == 1)
                                {
                                    fills[i].GetComponent<mama>().ExitSel();
                                }
                            }
                            transform.eulerAngles = new Vector3(0f, 0f, 0f);
                            collector.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                            transform.position = new Vector3(-500f, -500f, 5f);
                            transform.position = new Vector3(-500f, -500f, 5f);
                        }
                    }
			}
		}
	}
	public void SaveAndNextFrame()
	{
        // The renderer is hidden even when normal.Tthumba is 1 and the method returns early.
        GetComponent<Renderer>().enabled = false;
        if (myCam.GetComponent<normal>().Tthumba==1)
        {
            return;
        }
        // Otherwise it hides prewG, saves through saveScript's savegame and calls resetdraw.
        myCam.GetComponent<normal>().prewG.SetActive(false);
        myCam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
        myCam.GetComponent<normal>().resetdraw();
		// If the "--screen-" file for the current keyNum exists, its bytes go through normal.byter
		// into the file for nfr + 1; example: keyNum 2 and nfr 5 copy "--screen-2" to
		// "--screen-6".
		if(System.IO.File.Exists(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName")+"--screen-"+myCam.GetComponent<normal>().keyNum.ToString()))
        {
            myCam.GetComponent<normal>().byter = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName")+"--screen-" + myCam.GetComponent<normal>().keyNum.ToString());
            int nextFrame = myCam.GetComponent<normal>().nfr + 1;
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName")+"--screen-" + nextFrame.ToString(), myCam.GetComponent<normal>().byter);
        }
        // nfr advances by one and keyNum and io follow it, so in the example all three become 6
        // before setthumb runs.
        myCam.GetComponent<normal>().nfr = myCam.GetComponent<normal>().nfr + 1;
        myCam.GetComponent<normal>().keyNum = myCam.GetComponent<normal>().nfr;

        myCam.GetComponent<normal>().io = myCam.GetComponent<normal>().nfr;
        myCam.GetComponent<normal>().deb = 68;
        myCam.GetComponent<normal>().setthumb();
    }
}
