/*
 * Selects vector lines when one is clicked. PickClicked builds WeAre: the whole group from GroupsG
 * when the clicked line belongs to one, otherwise the clicked line plus lines joined to it end to
 * end. It then sorts WeAre, moves it into the selector's addsel list, turns off their polygon
 * colliders and fits the selector and dragger around the gathered bounds before calling recmode.
 * kaka switches normal to mode 14 and turns colliders back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;


public class VectorPartDrag : MonoBehaviour
{
  public GameObject zalBtn, podlog, ungbtn;
  public GameObject cam;
  public GameObject zomb, clicked;
  private GameObject[] respawns;
  public List<GameObject> WeAre;
  public List<float> maxi = new List<float>();
  public List<float> xo = new List<float>();
  public List<float> yo = new List<float>(), xoz = new List<float>(), yoz = new List<float>();
  public List<Vector2> sigment;
  public int pookie, ns;

	void Start ()
	{
	}

        public void PickClicked ()
	{
        // A selected UI element cancels the pick unless the mode is 5.
        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null && cam.GetComponent<normal>().mode != 5) {
			return;
		}
        // An isonme value of 1 uses up this click: it is reset to 0 and nothing is picked.
        if ( cam.GetComponent<resetMee>().isonme == 1){
        cam.GetComponent<resetMee>().isonme  = 0;return;}
        WeAre.Clear();
        respawns = GameObject.FindGameObjectsWithTag ("line");
		WeAre.Add (clicked);
		pookie = 0;
		// Every group is scanned, so if clicked is found in several groups, ns ends on the last
		// matching index.
		for (int i = 0; i < cam.GetComponent<normal>().GroupsG.Count; i++) {
			for (int j = 0; j < cam.GetComponent<normal>().GroupsG[i].Count; j++) {
                if (clicked == cam.GetComponent<normal>().GroupsG[i][j])
				{
					ns = i;
					pookie = 1;
					ungbtn.SetActive(true);
				}
			}
		}
        // In the group case WeAre is replaced by the full group and no end-point search is done.
        if (pookie == 1) {
			WeAre.Clear();
			for (int x2 = 0; x2 < cam.GetComponent<normal>().GroupsG [ns].Count; x2++) {
				WeAre.Add (cam.GetComponent<normal>().GroupsG [ns] [x2]);
			}
			cam.GetComponent<normal>().gruopClipboard = 1;
		} else {
            cam.GetComponent<normal>().gruopClipboard = 0;
			// Count is read again on each pass, so lines added below are visited too, and the
			// selection grows along chains of lines that meet at end points.
			for (int x = 0; x < WeAre.Count; x++) {
                // Only the last two positions of a LineRenderer take part in matching, so each
                // line needs a positionCount of at least 2.
                Vector2 pickedLast = (Vector2)WeAre[x].GetComponent<LineRenderer>().GetPosition(WeAre[x].GetComponent<LineRenderer>().positionCount - 1);
                Vector2 pickedPrev = (Vector2)WeAre[x].GetComponent<LineRenderer>().GetPosition(WeAre[x].GetComponent<LineRenderer>().positionCount - 2);
                int singleFill = 0;
                // When the current selection is exactly one mama object, singleFill becomes 1 and
                // no neighbours are gathered.
                if (cam.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count == 1)
                {
                    if (cam.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits[0].GetComponent<mama>() != null)
                    {
                        singleFill++;
                    }
                }
                if (singleFill == 0)
                {
                    for (int i = 0; i < respawns.Length; i++)
                    {
                        // Lines that are already in WeAre are not compared again.
                        if (WeAre.IndexOf(respawns[i]) < 0)
                        {
                            Vector2 lineLast = (Vector2)respawns[i].GetComponent<LineRenderer>().GetPosition(respawns[i].GetComponent<LineRenderer>().positionCount - 1);
                            Vector2 linePrev = (Vector2)respawns[i].GetComponent<LineRenderer>().GetPosition(respawns[i].GetComponent<LineRenderer>().positionCount - 2);
                            // The match is exact float equality with no tolerance: a neighbour is
                            // added when one of the picked line's last two points equals one of
                            // its last two points.
                            if (pickedLast.x == linePrev.x && pickedLast.y == linePrev.y)
                            {
                                WeAre.Add(respawns[i]);
                            }
                            if (pickedPrev.x == lineLast.x && pickedPrev.y == lineLast.y)
                            {
                                WeAre.Add(respawns[i]);
                            }
                            if (pickedPrev.x == linePrev.x && pickedPrev.y == linePrev.y)
                            {
                                WeAre.Add(respawns[i]);
                            }
                            if (pickedLast.x == lineLast.x && pickedLast.y == lineLast.y)
                            {
                                WeAre.Add(respawns[i]);
                            }
                        }
                    }
                }
            }
        }
        if (WeAre.Count > 0) {
            // WeAre is sorted by LineRenderer sortingOrder, ascending.
            WeAre.Sort(new sort());
			xo.Clear();
			yo.Clear();
        cam.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Clear();
				for (int i = 0; i < WeAre.Count; i++) {
					// A plain line is baked into a mesh with Camera.main, and that mesh is set on
					// the collider of the object tagged "pipi"; its vertices supply the bound
					// points.
					if (WeAre[i].GetComponent<mama>() == null) {
			GameObject meshHolder = GameObject.FindGameObjectWithTag("pipi");
			Mesh newCol = new Mesh ();
			WeAre[i].GetComponent<LineRenderer> ().BakeMesh (newCol, Camera.main, false);
			meshHolder.GetComponent<MeshCollider> ().sharedMesh = newCol;
            Vector3[] des = newCol.vertices;
			for (int x = 0; x < des.Length; x++) {
						xo.Add (des[x].x);
				yo.Add (des[x].y);
			}
		} else {
			// For a mama object, the collider points are scaled by localScale and give its width
			// and height.
			xoz.Clear ();
			yoz.Clear ();
			for (int x = 0; x < WeAre [i].GetComponent<PolygonCollider2D> ().points.ToArray ().Length; x++) {
				xoz.Add (WeAre [i].GetComponent<PolygonCollider2D> ().points.ToArray () [x].x * WeAre [i].transform.localScale.x);
				yoz.Add (WeAre [i].GetComponent<PolygonCollider2D> ().points.ToArray () [x].y * WeAre [i].transform.localScale.y);
			}
			if (WeAre [i].gameObject.GetComponent<mama> () != null) {
				// Two corners are added at the position plus and minus half the extent. For
				// example, x at 4 with scaled points from -1 to 1 gives an extent of 2 and corners
				// at 3 and 5.
				xo.Add (WeAre [i].transform.position.x - ((xoz.Max () - xoz.Min ()) / 2));
				yo.Add (WeAre [i].transform.position.y - ((yoz.Max () - yoz.Min ()) / 2));
				xo.Add (WeAre [i].transform.position.x + ((xoz.Max () - xoz.Min ()) / 2));
				yo.Add (WeAre [i].transform.position.y + ((yoz.Max () - yoz.Min ()) / 2));
				WeAre [i].gameObject.GetComponent<mama> ().StartSel ();
				WeAre [i].gameObject.GetComponent<mama> ().collector = cam.GetComponent<normal> ().selector;
			}
        }
                cam.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Add(WeAre[i]);
				// Every selected object must carry a PolygonCollider2D, and it is disabled while
				// selected.
				WeAre[i].GetComponent<PolygonCollider2D>().enabled = false;
        }
			// The position is the midpoint of the bounds and the scale is the extent plus 1. For
			// example, xo from 2 to 6 gives x 4 and width 5.
			cam.GetComponent<normal> ().selector.transform.position = new Vector3 (xo.Max () - ((xo.Max () - xo.Min ()) / 2), yo.Max () - ((yo.Max () - yo.Min ()) / 2), -0.2f);
			cam.GetComponent<normal> ().selector.transform.localScale = new Vector3 (xo.Max () - xo.Min () + 1, yo.Max () - yo.Min () + 1,1);
			cam.GetComponent<normal> ().dragger.transform.position = new Vector3 (xo.Max () - ((xo.Max () - xo.Min ()) / 2), yo.Max () - ((yo.Max () - yo.Min ()) / 2), -0.2f);
			cam.GetComponent<normal> ().dragger.transform.localScale = new Vector3 (xo.Max () - xo.Min () + 1, yo.Max () - yo.Min () + 1,1);
            maxi.Clear ();
            cam.GetComponent<normal>().recmode();
            zalBtn.SetActive(true);
        }
    }
    /// <summary>
    /// Orders lines by LineRenderer sortingOrder, so each object being compared needs a
    /// LineRenderer.
    /// </summary>
    class sort : IComparer<GameObject> {
      int IComparer<GameObject>.Compare(GameObject _objA, GameObject _objB) {
        var val1 = _objA.GetComponent<LineRenderer>().sortingOrder;
        var val2 = _objB.GetComponent<LineRenderer>().sortingOrder;
        return val1.CompareTo(val2);
      }
    }

    /// <summary>
    /// Sets mode 14 and tripuga 2 before activateCliders runs.
    /// </summary>
    public void kaka()
    {
        cam.GetComponent<normal>().mode = 14;
        cam.GetComponent<normal>().tripuga = 2;
        cam.GetComponent<normal>().activateCliders();
    }
}
