/*
 * Routes left-button presses and releases on the board into the tools held by the camera and
 * selector objects. A press on a selected UI control is left to that control. Any other press
 * resets drawing state and drops a selection that holds destroyed units. Unless one of the listed
 * tool controls is selected, it then deselects, hides the join, unjoin and fill buttons and sets
 * gavno so the matching release finishes the work. On that release the rotate tool may save a
 * frame, and a line in odinochi state 4 gets a 2D collider traced from the outline of its baked
 * mesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class doska : MonoBehaviour
{
    /// <summary>
    /// Reset to 0 on each handled press and set to 1 when the selection list holds a destroyed
    /// unit; only read later in the same press.
    /// </summary>
    public int asti;
    public GameObject zalBtn;
    public GameObject colorpnl;
    public GameObject setpnl;
    public GameObject scalebutt;
    public GameObject rotbut;
    public GameObject sb;
    public GameObject blendamed;
    public GameObject tolst;
    public GameObject delsel;
    public GameObject copb;
    public GameObject dragger;
    public GameObject selector;
    public GameObject cam;
    public GameObject poa;
    public GameObject pob;
    public GameObject join;
    public GameObject obja;
    public GameObject seett;
    public GameObject hndl;
    public GameObject bp;
    public GameObject endtolst;
    public GameObject starttolst;
    public GameObject unjoin;
    /// <summary>
    /// 0 while idle, 1 from a background press until its release; the press branch needs 0 and the
    /// collider-building release branch needs 1, so each background press pairs with exactly one
    /// release.
    /// </summary>
    public int gavno;

    /// <summary>
    /// Parks both markers at (-500, -500, 5), the same parking spot Deselect and DropSelection use,
    /// and clears the selection square so the board opens with nothing selected.
    /// </summary>
    void Start()
    {
        this.poa.transform.position = new Vector3(-500f, -500f, 5f);
        this.pob.transform.position = new Vector3(-500f, -500f, 5f);
        cam.GetComponent<SelectionSquare>().ResetSquare();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && this.gavno == 0)
        {

            // When a UI control is already selected the press is left entirely to it; gavno stays
            // 0, so the gavno-guarded release work below is skipped as well.
            GameObject selectedObject = EventSystem.current.currentSelectedGameObject;
            if (selectedObject != null)
            {
                return;
            }

            cam.GetComponent<normal>().tt = 1;
            cam.GetComponent<normal>().resetdraw();
            // normal.m receives the screen-space press position with its z set to 10.
            cam.GetComponent<normal>().m = Input.mousePosition;
            cam.GetComponent<normal>().m.z = 10f;
            this.asti = 0;
            // A destroyed unit left in the selection list compares equal to null; one such entry
            // is enough to drop the whole list and reset through DropSelection, unless the copies of a drag
            // are out: then the put-down below applies the others and shows them again.
            if (this.selector.GetComponent<addsel>().selectedUnits.Count > 0)
            {
                for (int i = 0; i < this.selector.GetComponent<addsel>().selectedUnits.Count; i++)
                {
                    if (this.selector.GetComponent<addsel>().selectedUnits[i] == null)
                    {
                        this.asti = 1;
                    }
                }
            }
            if (this.asti == 1 && this.selector.GetComponent<addsel>().naeb.Count < 1)
            {
                this.selector.GetComponent<addsel>().selectedUnits.Clear();
                this.DropSelection();
            }
            // The press counts as a background click only when the selected object is none of
            // these tool controls; otherwise resetMee.isonme is set to 1 and the selection is
            // kept.
            if (EventSystem.current.currentSelectedGameObject != this.zalBtn && EventSystem.current.currentSelectedGameObject != this.setpnl && EventSystem.current.currentSelectedGameObject != this.scalebutt &&
                EventSystem.current.currentSelectedGameObject != this.unjoin && EventSystem.current.currentSelectedGameObject != this.scalebutt && EventSystem.current.currentSelectedGameObject != this.rotbut
                && EventSystem.current.currentSelectedGameObject != this.starttolst && EventSystem.current.currentSelectedGameObject != this.endtolst && EventSystem.current.currentSelectedGameObject != this.bp && EventSystem.current.currentSelectedGameObject != this.selector && EventSystem.current.currentSelectedGameObject != this.copb
                && EventSystem.current.currentSelectedGameObject != this.delsel && EventSystem.current.currentSelectedGameObject != this.tolst && EventSystem.current.currentSelectedGameObject != this.join &&
                EventSystem.current.currentSelectedGameObject != this.seett && EventSystem.current.currentSelectedGameObject != this.obja && EventSystem.current.currentSelectedGameObject != this.hndl)
            {

                // In mode 1 with the automatic toggle on and nothing selected, resetdraw runs a
                // second time before the deselect.
                if (!EventSystem.current.currentSelectedGameObject && cam.GetComponent<normal>().mode == 1 && cam.GetComponent<normal>().automatico.isOn)
                {
                    cam.GetComponent<normal>().resetdraw();
                }
                this.DeselectUnlessToolPressed();
                // Set after DeselectUnlessToolPressed so the release handler below knows this press was taken as a
                // background click.
                this.gavno = 1;
                cam.GetComponent<normal>().backmode();
                this.join.SetActive(false);
                this.unjoin.SetActive(false);
                this.zalBtn.SetActive(false);
                // The group clipboard flag survives a background click only in mode 5; every other
                // mode clears it.
                if (cam.GetComponent<normal>().mode != 5)
                {
                    cam.GetComponent<normal>().gruopClipboard = 0;
                }
            }
            else
            {
                cam.GetComponent<resetMee>().isonme = 1;
            }

            
        }
        if (Input.GetMouseButtonUp(0) && this.gavno == 1)
        {


            // The rotate tool's SaveAndNextFrame runs only when klopik was set during this press, automatic
            // mode is on and mode is 400.
            if (this.selector.GetComponent<RotateObj>().klopik == 1 && cam.GetComponent<normal>().automatico.isOn && cam.GetComponent<normal>().mode == 400)
            {
                // The final condition needs the event system to have no selected object at
                // release, so a release over a control never triggers the save.
                if (EventSystem.current.currentSelectedGameObject != this.selector && EventSystem.current.currentSelectedGameObject != this.unjoin && EventSystem.current.currentSelectedGameObject != this.scalebutt &&
                    EventSystem.current.currentSelectedGameObject != this.rotbut && EventSystem.current.currentSelectedGameObject != this.starttolst && EventSystem.current.currentSelectedGameObject != this.endtolst
                    && EventSystem.current.currentSelectedGameObject != this.bp && EventSystem.current.currentSelectedGameObject != this.selector && EventSystem.current.currentSelectedGameObject != this.copb
                    && EventSystem.current.currentSelectedGameObject != this.delsel && EventSystem.current.currentSelectedGameObject != this.tolst && EventSystem.current.currentSelectedGameObject != this.join &&
                    EventSystem.current.currentSelectedGameObject != this.seett && EventSystem.current.currentSelectedGameObject != this.obja && EventSystem.current.currentSelectedGameObject != this.hndl
                    && !EventSystem.current.currentSelectedGameObject)
                {
                    this.selector.GetComponent<RotateObj>().SaveAndNextFrame();
                }

            }
            // klopik and gavno are cleared on every background release, whether or not the save
            // ran, so the next press starts from idle.
            this.selector.GetComponent<RotateObj>().klopik = 0;
            this.gavno = 0;
            cam.GetComponent<normal>().resetdraw();
            // State 2 falls back to 1 on release; state 4 marks a finished line whose collider is
            // built below, after which it moves to 3.
            if (cam.GetComponent<normal>().odinochi == 2)
            {
                cam.GetComponent<normal>().odinochi = 1;
            }
            if (cam.GetComponent<normal>().odinochi == 4)
            {
                // Needs at least two points in carline, since the last two positions are read.
                Vector3 prevPoint = cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().GetPosition(cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().positionCount - 2);
                Vector3 lastPoint = cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().GetPosition(cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().positionCount - 1);
                cam.GetComponent<normal>().m_Pointz.Clear();
                // Example: prev (0,0), last (4,0), both widths 1 give (-0.5,-0.5), (4.5,-0.5),
                // (4.5,0.5), (-0.5,0.5); the offsets are along the axes, not perpendicular to the
                // segment.
                cam.GetComponent<normal>().m_Pointz.Add(new Vector2(prevPoint.x - cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().startWidth / 2.0f, prevPoint.y - cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().startWidth / 2.0f));
                cam.GetComponent<normal>().m_Pointz.Add(new Vector2(lastPoint.x + cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().startWidth / 2.0f, lastPoint.y - cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().startWidth / 2.0f));
                cam.GetComponent<normal>().m_Pointz.Add(new Vector2(lastPoint.x + cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().endWidth / 2.0f, lastPoint.y + cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().endWidth / 2.0f));
                cam.GetComponent<normal>().m_Pointz.Add(new Vector2(prevPoint.x - cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().endWidth / 2.0f, prevPoint.y + cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().endWidth / 2.0f));
                PolygonCollider2D component2 = cam.GetComponent<normal>().carline.GetComponent<PolygonCollider2D>();
                // This quad is the collider's single path until pathCount is set to 0 further
                // down.
                cam.GetComponent<normal>().carline.GetComponent<PolygonCollider2D>().points = cam.GetComponent<normal>().m_Pointz.ToArray();
                // FindGameObjectWithTag returns null when nothing carries the tag "pipi", and the
                // GetComponent call on it then throws, so such an object must exist.
                GameObject meshHolder = GameObject.FindGameObjectWithTag("pipi");
                Mesh mesh = new Mesh();
                // BakeMesh fills the new mesh with the line's triangles for Camera.main; the same
                // mesh feeds the MeshCollider and the outline trace below.
                cam.GetComponent<normal>().carline.GetComponent<LineRenderer>().BakeMesh(mesh, Camera.main, false);
                meshHolder.GetComponent<MeshCollider>().sharedMesh = mesh;
                Vector3[] vertices = mesh.vertices;
                int[] triangles = mesh.triangles;
                Vector3[] vector3Array = mesh.vertices;
                // Keys are "low:high" vertex indices so both directions of an edge share one key;
                // values keep the direction the edge had in its triangle.
                Dictionary<string, KeyValuePair<int, int>> edges = new Dictionary<string, KeyValuePair<int, int>>();
                for (int index1 = 0; index1 < triangles.Length; index1 += 3)
                {
                    for (int index2 = 0; index2 < 3; ++index2)
                    {
                        int vert1 = triangles[index1 + index2];
                        // The second vertex is the next corner, with the third wrapping back to
                        // the first: at index1 = 6, index2 = 2 pairs triangles[8] with
                        // triangles[6].
                        int vert2 = triangles[index1 + index2 + 1 > index1 + 2 ? index1 : index1 + index2 + 1];
                        string str = Mathf.Min(vert1, vert2).ToString() + ":" + Mathf.Max(vert1, vert2).ToString();
                        // An edge shared by two triangles is added then removed, leaving only
                        // boundary edges. Example: triangles (0,1,2) and (2,1,3) leave (0,1),
                        // (2,0), (1,3), (3,2) after key "1:2" cancels.
                        if (edges.ContainsKey(str))
                        {
                            edges.Remove(str);
                        }
                        else
                            edges.Add(str, new KeyValuePair<int, int>(vert1, vert2));
                    }
                }
                // Maps each boundary edge's start vertex to its end; if a vertex starts more than
                // one edge, only the first seen is kept. The example gives 0→1, 2→0, 1→3, 3→2.
                Dictionary<int, int> vertPairs = new Dictionary<int, int>();
                foreach (KeyValuePair<int, int> keyValuePair in edges.Values)
                {
                    if (!vertPairs.ContainsKey(keyValuePair.Key))
                    {
                        vertPairs.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
                PolygonCollider2D polygonCollider2D = cam.GetComponent<normal>().carline.GetComponent<PolygonCollider2D>();
                // Resetting pathCount to 0 drops the quad; each closed walk below is appended as a
                // new path.
                polygonCollider2D.pathCount = 0;
                int startVert = 0;
                int nextVert = startVert;
                int highestVert = startVert;
                List<Vector2> vector2List = new List<Vector2>();
                // Follows next links from startVert until the walk returns to it, giving one closed
                // path. highestVert tracks the largest index seen, and the next loop starts at highestVert+1.
                // This assumes each loop uses a contiguous block of vertex indices starting at its
                // lowest one. A missing link throws KeyNotFoundException, and a chain that never
                // returns to its start would loop forever.
                while (true)
                {
                    // Points are the baked vertex positions with z dropped by the Vector2 cast.
                    // Example walk: 0→1→3→2→0 gives one four-point path, highestVert 3, and with
                    // no key 4 the loop ends.
                    vector2List.Add((Vector2)vector3Array[nextVert]);
                    nextVert = vertPairs[nextVert];
                    if (nextVert > highestVert)
                    {
                        highestVert = nextVert;
                    }

                    if (nextVert == startVert)
                    {
                        polygonCollider2D.pathCount = polygonCollider2D.pathCount + 1;
                        polygonCollider2D.SetPath(polygonCollider2D.pathCount - 1, vector2List.ToArray());
                        vector2List.Clear();
                        if (!vertPairs.ContainsKey(highestVert + 1))
                        {
                            break;
                        }

                        startVert = highestVert + 1;
                        nextVert = startVert;
                    }
                }
                // Clearing carline and moving to state 3 keeps later releases from rebuilding this
                // line's collider.
                cam.GetComponent<normal>().carline = null;
                cam.GetComponent<normal>().odinochi = 3;
            }
        }
        // This tail runs on every left release, including ones whose press was left to a UI
        // control, so resetdraw and the 2→1 step happen even when gavno was 0.
        if (!Input.GetMouseButtonUp(0))
        {
            return;
        }

        cam.GetComponent<normal>().resetdraw();
        if (cam.GetComponent<normal>().odinochi == 2)
        {
            cam.GetComponent<normal>().odinochi = 1;
        }

    }
    /// <summary>
    /// Unity calls OnMouseUp on release after a press on this object's collider; it repeats the tt
    /// = 1 and resetdraw done at the start of a board press.
    /// </summary>
    public void OnMouseUp()
    {
        cam.GetComponent<normal>().tt = 1;
        cam.GetComponent<normal>().resetdraw();
    }
    /// <summary>
    /// Deselects when nothing is selected, or when the selected object is none of the listed tools
    /// and carries neither a setcolor nor a zina component; pressing one of those keeps the current
    /// selection.
    /// </summary>
    public void DeselectUnlessToolPressed()
    {
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            if (EventSystem.current.currentSelectedGameObject != this.selector && EventSystem.current.currentSelectedGameObject != this.copb
                && EventSystem.current.currentSelectedGameObject != this.delsel && EventSystem.current.currentSelectedGameObject != this.tolst && EventSystem.current.currentSelectedGameObject.GetComponent<setcolor>() == null &&
                EventSystem.current.currentSelectedGameObject != this.blendamed && EventSystem.current.currentSelectedGameObject.GetComponent<zina>() == null && EventSystem.current.currentSelectedGameObject != this.join)
            {
                this.Deselect();
            }
        }
        else
        {
            this.Deselect();
        }
    }
    public void Deselect()
    {
        // Nothing is deselected while playM is 1 or while the dragger's abu is 1.
        if (cam.GetComponent<normal>().playM != 1)
        {
            if (this.dragger.GetComponent<dragger>().abu != 1)
            {
                // Every object tagged "zal" whose imSelected is 1 leaves selection through
                // ExitSel.
                GameObject[] fills = GameObject.FindGameObjectsWithTag("zal");
                for (int index = 0; index < fills.Length; ++index)
                {
                    if (fills[index].GetComponent<mama>().imSelected == 1)
                    {
                        fills[index].GetComponent<mama>().ExitSel();
                    }
                }
                cam.GetComponent<normal>().butti = 0;
                cam.GetComponent<normal>().PastePix();
                // ApplyDrag runs before the objects tagged "dog" are destroyed; Destroy takes
                // effect at the end of the frame, so those objects still exist during this call.
                this.selector.GetComponent<addsel>().ApplyDrag();
                foreach (GameObject dragCopy in GameObject.FindGameObjectsWithTag("dog"))
                {
                    UnityEngine.Object.Destroy(dragCopy);
                }
                // Mode 5 is left for 4 when tripuga is 1 and for 14 when it is 2; any other
                // tripuga value leaves mode 5 unchanged.
                if (cam.GetComponent<normal>().tripuga == 1 && cam.GetComponent<normal>().mode == 5)
                {
                    cam.GetComponent<normal>().mode = 4;
                }
                if (cam.GetComponent<normal>().tripuga == 2 && cam.GetComponent<normal>().mode == 5)
                {
                    cam.GetComponent<normal>().mode = 14;
                }
                cam.GetComponent<SelectionSquare>().ResetSquare();
                // The markers are parked only when kabuzzha is 0; otherwise they stay where they
                // are.
                if (cam.GetComponent<normal>().kabuzzha == 0)
                {
                    this.poa.transform.position = new Vector3(-500f, -500f, 5f);
                    this.pob.transform.position = new Vector3(-500f, -500f, 5f);
                }
                cam.GetComponent<normal>().activateCliders();
                obja.GetComponent<VectorPartDrag>().WeAre.Clear();
            }
        }
    }
    /// <summary>
    /// A shorter put-down than Deselect: it ignores playM, leaves "zal" objects alone, always turns
    /// mode 5 into 4 and always parks both markers, but still waits on the dragger's abu.
    /// </summary>
    public void DropSelection()
    {
        if (this.dragger.GetComponent<dragger>().abu != 1)
        {
            this.selector.GetComponent<addsel>().ApplyDrag();
            foreach (GameObject dragCopy in GameObject.FindGameObjectsWithTag("dog"))
            {
                UnityEngine.Object.Destroy(dragCopy);
            }
            if (cam.GetComponent<normal>().mode == 5)
            {
                cam.GetComponent<normal>().mode = 4;
            }
            cam.GetComponent<SelectionSquare>().ResetSquare();
            this.poa.transform.position = new Vector3(-500f, -500f, 5f);
            this.pob.transform.position = new Vector3(-500f, -500f, 5f);
        }
    }
}
