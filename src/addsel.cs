/*
 * Selects strokes by touching this object's 2D collider, drags copies of them, then writes the
 * moved ends back. Collisions add LineRenderer objects to selectedUnits while normal's mode is 4
 * and trig's vectPixel a is 1. OnMouseDown sorts the selection, hides each stroke and puts a copy
 * in naeb under collector at the same index. ApplyDrag, called from OnMouseUp, moves each
 * original's last two points to its copy's, rebuilds its collider, records undo data on normal and
 * clears both lists. With automatico on, the release then saves and opens a next frame that starts
 * with a copy of the current background file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class addsel : MonoBehaviour
{
    /// <summary>
    /// Set to 1 by OnMouseDown and back to 0 by OnMouseUp, except when the press lands while dello
    /// is the selected UI object.
    /// </summary>
    public int klicked;
    public GameObject joinbtn;
    /// <summary>
    /// Dragged objects, one per entry of selectedUnits at the same index: a copy for a plain
    /// stroke, the object itself when it has a mama component. Empty means no drag is under way,
    /// which many checks test with naeb.Count &lt; 1.
    /// </summary>
    public List<GameObject> naeb = new List<GameObject>();
    public List<GameObject> selectedUnits = new List<GameObject>();

    public GameObject dello;
    public GameObject trig;
    /// <summary>
    /// Orders by LineRenderer sortingOrder, lowest first, so strokes are copied and written back in
    /// drawing order; each compared object needs a LineRenderer, which the collision handler
    /// requires before adding one.
    /// </summary>
    private class sort : IComparer<GameObject>
    {
        int IComparer<GameObject>.Compare(GameObject _objA, GameObject _objB)
        {
            int objAScriptValue = _objA.GetComponent<LineRenderer>().sortingOrder;
            int objBScriptValue = _objB.GetComponent<LineRenderer>().sortingOrder;

            return objAScriptValue.CompareTo(objBScriptValue);
        }
    }

    /// <summary>
    /// When 1, ApplyDrag destroys each plain original after rebuilding its collider; every full
    /// ApplyDrag pass sets it back to 0.
    /// </summary>
    public int vpizdu;

    /// <summary>
    /// Scratch list for the four collider corners of one stroke, cleared after a plain stroke's
    /// collider is set.
    /// </summary>
    public List<Vector2> m_Points;
    //move
    public Vector3 str;
    /// <summary>
    /// Position of this object when the drag is applied; str holds it from the press.
    /// </summary>
    public Vector3 endr;
    public Vector3 razn;
    public GameObject norma;
    //Selecter
    public GameObject collector;

    public List<Material> selMaterial = new List<Material>();
    public Material selMat;
    public GameObject vectdragbtn;
    // Start is called before the first frame update
    void Start()
    {
        // The selection mesh draws at order 10000, and dragged copies at 100000 so they show above
        // it.
        GetComponent<MeshRenderer>().sortingOrder = 10000;
    }

    public void OnMouseUp()
    {
        // Nothing happens while dello is the current selected UI object, so clicking it leaves the
        // drag as it is.
        if (EventSystem.current.currentSelectedGameObject == dello)
        {
            return;
        }
        klicked = 0;

        // Without automatico the release only resets klicked; copies stay out until ApplyDrag is
        // called.
        if (norma.GetComponent<normal>().automatico.isOn)
        {
            if (norma.GetComponent<normal>().mode == 400) { return; }
            ApplyDrag();
            this.GetComponent<Renderer>().enabled = false;
            // With Tthumba at 1 the drag is applied and this object hidden, but no save or new
            // frame follows.
            if (norma.GetComponent<normal>().Tthumba == 1) { return; }
            norma.GetComponent<normal>().prewG.SetActive(false);
            norma.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
            norma.GetComponent<normal>().resetdraw();
            // Copies the current frame's background bytes to the next frame number: with nfr 5
            // they go to WorldName--screen-6, then nfr, keyNum and io all become 6.
            if (File.Exists(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + norma.GetComponent<normal>().keyNum))
            {
                norma.GetComponent<normal>().byter = File.ReadAllBytes(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + norma.GetComponent<normal>().keyNum);

                int a = norma.GetComponent<normal>().nfr + 1;

                File.WriteAllBytes(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + a, norma.GetComponent<normal>().byter);
            }
            norma.GetComponent<normal>().nfr++;
            norma.GetComponent<normal>().keyNum = norma.GetComponent<normal>().nfr;
            norma.GetComponent<normal>().io = norma.GetComponent<normal>().nfr;
            norma.GetComponent<normal>().deb = 68;
            norma.GetComponent<normal>().setthumb();
            norma.GetComponent<normal>().mode = 4;
        }

    }

    /// <summary>
    /// Writes a finished drag back to the originals; nothing happens without a selection or while
    /// trig's vectPixel a is not 1.
    /// </summary>
    public void ApplyDrag()
    {
        if (selectedUnits.Count > 0)
        {
            if (trig.GetComponent<vectPixel>().a == 1)
            {

                if (EventSystem.current.currentSelectedGameObject != dello)
                {

                    // Copies are matched to originals by index, so when the lengths differ every
                    // copy is destroyed and both lists are emptied without moving anything.
                    if (selectedUnits.Count != naeb.Count)
                    {
                        for (int k = 0; k < naeb.Count; k++)
                        {
                            naeb[k].transform.parent = null;
                            Destroy(naeb[k]);
                        }
                        selectedUnits.Clear();
                        naeb.Clear();
                        return;
                    }


                }
                endr = transform.position;



                for (int i = 0; i < selectedUnits.Count; i++)
                {
                    if (naeb.Count > 0)
                    {
                        if (selectedUnits[i] == null)
                        {
                            // A destroyed original is dropped with its copy, so the others are
                            // still applied, counted and cleaned up below.
                            Destroy(naeb[i]);
                            selectedUnits.RemoveAt(i);
                            naeb.RemoveAt(i);
                            i--;
                            continue;
                        }
                        // An object with a mama component was dragged itself rather than copied,
                        // and is made active again here.
                        if (naeb[i].GetComponent<mama>() != null)
                        {
                            selectedUnits[i].SetActive(true);
                        }


                        if (naeb[i].GetComponent<LineRenderer>() != null)
                        {
                            norma.GetComponent<normal>().alldis.Add(selectedUnits[i]);

                            selectedUnits[i].SetActive(true);
                            // E1/E2 and N/N1 are both the copy's last two points: N/N1 feed the
                            // move and the undo points, E1/E2 the undo corners.
                            Vector3 lineDotE1 = naeb[i].GetComponent<LineRenderer>().GetPosition(naeb[i].GetComponent<LineRenderer>().positionCount - 2);
                            Vector3 lineDotE2 = naeb[i].GetComponent<LineRenderer>().GetPosition(naeb[i].GetComponent<LineRenderer>().positionCount - 1);
                            Vector3 lineDotN = naeb[i].GetComponent<LineRenderer>().GetPosition(naeb[i].GetComponent<LineRenderer>().positionCount - 2);
                            Vector3 lineDotN1 = naeb[i].GetComponent<LineRenderer>().GetPosition(naeb[i].GetComponent<LineRenderer>().positionCount - 1);
                            // The copy's transform x and y are added to its point and z is set to
                            // 0. Example: point (5, 5, 0) on a copy at (2, 1, 0) becomes (7, 6, 0)
                            // on the original.
                            razn = new Vector3(lineDotN.x + naeb[i].GetComponent<Transform>().position.x, lineDotN.y + naeb[i].GetComponent<Transform>().position.y, 0);
                            selectedUnits[i].GetComponent<LineRenderer>().SetPosition(selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2, razn);
                            razn = new Vector3(lineDotN1.x + naeb[i].GetComponent<Transform>().position.x, lineDotN1.y + naeb[i].GetComponent<Transform>().position.y, 0);
                            selectedUnits[i].GetComponent<LineRenderer>().SetPosition(selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1, razn);


                            // Undo keeps the copy's untranslated points, tagged 2 and 1 to match
                            // the positionCount - 2 and positionCount - 1 indices just written.
                            norma.GetComponent<normal>().undoPoints1.Add(lineDotN);
                            norma.GetComponent<normal>().undoPolygonDots.Add(2);
                            norma.GetComponent<normal>().undoPoints1.Add(lineDotN1);
                            norma.GetComponent<normal>().undoPolygonDots.Add(1);

                            GameObject original = selectedUnits[i];

                            // Four corners half a width out around the segment between the
                            // original's last two points, start width below and end width above.
                            // Points (0,0) and (4,0) with widths 0.2 give (-0.1,-0.1), (4.1,-0.1),
                            // (4.1,0.1), (-0.1,0.1); undoPolygon gets the same corners from the
                            // copy's points.
                            Vector3 lineDot1 = original.GetComponent<LineRenderer>().GetPosition(original.GetComponent<LineRenderer>().positionCount - 2);
                            Vector3 lineDot2 = original.GetComponent<LineRenderer>().GetPosition(original.GetComponent<LineRenderer>().positionCount - 1);
                            m_Points.Add(new Vector2(lineDot1.x - (original.GetComponent<LineRenderer>().startWidth / 2), lineDot1.y - (original.GetComponent<LineRenderer>().startWidth / 2)));
                            norma.GetComponent<normal>().undoPolygon.Add(new Vector2(lineDotE1.x - (original.GetComponent<LineRenderer>().startWidth / 2), lineDotE1.y - (original.GetComponent<LineRenderer>().startWidth / 2)));
                            m_Points.Add(new Vector2(lineDot2.x + (original.GetComponent<LineRenderer>().startWidth / 2), lineDot2.y - (original.GetComponent<LineRenderer>().startWidth / 2)));
                            norma.GetComponent<normal>().undoPolygon.Add(new Vector2(lineDotE2.x + (original.GetComponent<LineRenderer>().startWidth / 2), lineDotE2.y - (original.GetComponent<LineRenderer>().startWidth / 2)));
                            m_Points.Add(new Vector2(lineDot2.x + (original.GetComponent<LineRenderer>().endWidth / 2), lineDot2.y + (original.GetComponent<LineRenderer>().endWidth / 2)));
                            norma.GetComponent<normal>().undoPolygon.Add(new Vector2(lineDotE2.x + (original.GetComponent<LineRenderer>().endWidth / 2), lineDotE2.y + (original.GetComponent<LineRenderer>().endWidth / 2)));
                            m_Points.Add(new Vector2(lineDot1.x - (original.GetComponent<LineRenderer>().endWidth / 2), lineDot1.y + (original.GetComponent<LineRenderer>().endWidth / 2)));
                            norma.GetComponent<normal>().undoPolygon.Add(new Vector2(lineDotE1.x - (original.GetComponent<LineRenderer>().endWidth / 2), lineDotE1.y + (original.GetComponent<LineRenderer>().endWidth / 2)));




                            if (naeb[i].GetComponent<mama>() == null)
                            {
                                original.GetComponent<PolygonCollider2D>().points = m_Points.ToArray();
                                m_Points.Clear();

                                // The stroke is baked into a mesh seen from Camera.main and given
                                // to the MeshCollider of the object tagged pipi; its triangles
                                // then give the 2D outline.
                                GameObject meshHolder = GameObject.FindGameObjectWithTag("pipi");

                                Mesh m = new Mesh();
                                original.GetComponent<LineRenderer>().BakeMesh(m, Camera.main, false);
                                meshHolder.GetComponent<MeshCollider>().sharedMesh = m;
                                int[] triangles = m.triangles;
                                Vector3[] vertices = m.vertices;
                                var identifiedEdges = new Dictionary<string, KeyValuePair<int, int>>();

                                // An edge shared by two triangles is added on its first sighting
                                // and removed on its second, so only outline edges, used once,
                                // remain; keys put the smaller index first so 0-2 and 2-0 match.
                                for (var triangleStartIndex = 0; triangleStartIndex < triangles.Length; triangleStartIndex += 3)
                                {
                                    for (var vertexIndex = 0; vertexIndex < 3; ++vertexIndex)
                                    {
                                        var startVertexIndex = triangles[triangleStartIndex + vertexIndex];
                                        // Wraps the third vertex back to the first: for the
                                        // triangle starting at index 3, vertexIndex 2 pairs
                                        // triangles[5] with triangles[3].
                                        var endVertexIndex = triangles[triangleStartIndex + vertexIndex + 1 > triangleStartIndex + 2 ? triangleStartIndex : triangleStartIndex + vertexIndex + 1];
                                        var distinctHash = Mathf.Min(startVertexIndex, endVertexIndex) + ":" + Mathf.Max(startVertexIndex, endVertexIndex);
                                        if (identifiedEdges.ContainsKey(distinctHash))
                                        {
                                            identifiedEdges.Remove(distinctHash);
                                        }
                                        else
                                        {
                                            identifiedEdges.Add(distinctHash, new KeyValuePair<int, int>(startVertexIndex, endVertexIndex));
                                        }
                                    }
                                }
                                // simple dictionary to be able to store pairs on edge vertices.
                                var vertexConnectionDictionary = new Dictionary<int, int>();
                                // add all edges into the vertex connection dictionary.
                                foreach (var edgeVertices in identifiedEdges.Values)
                                {
                                    // Only the first outline edge leaving each vertex is kept.
                                    if (!vertexConnectionDictionary.ContainsKey(edgeVertices.Key))
                                    {
                                        vertexConnectionDictionary.Add(edgeVertices.Key, edgeVertices.Value);
                                    }
                                }
                                var polyCollider = original.GetComponent<PolygonCollider2D>();
                                // Existing paths are cleared; each closed loop found below adds
                                // one.
                                polyCollider.pathCount = 0;
                                var currentVertex = 0;
                                var currentStartVertex = currentVertex;
                                var highestVertex = currentVertex;
                                var border = new List<Vector2>();

                                // Walks outline edges from vertex 0 until it returns to the start,
                                // storing each loop as a path. For triangles (0,1,2) and (0,2,3)
                                // the outline is 0→1→2→3→0: one path of four points, highest
                                // vertex 3, and no edge from 4 ends the walk. A vertex with no
                                // outgoing edge makes the lookup throw KeyNotFoundException.
                                while (true)
                                {
                                    // leave out z value to create Vector2
                                   
                                    border.Add(vertices[currentVertex]);
                                   
                                    // get the vertex this vertex is connected to.
                                    currentVertex = vertexConnectionDictionary[currentVertex];
                                    // remember the highest vertex reached so far
                                    if (currentVertex > highestVertex) highestVertex = currentVertex;
                                    // as long as we didn't reach the first vertex in the shape keep iterating                                    
                                    if (currentVertex != currentStartVertex) continue;
                                    // increment the polygoncollider current path 
                                    // and apply the vector2 array for this path.
                                    polyCollider.pathCount += 1;



                                    polyCollider.SetPath(polyCollider.pathCount - 1, border.ToArray());
                                    // reset the border for next path to empty.
                                    border.Clear();
                                    // if no new start vertex present anymore, all points of the collider mesh have been iterated.
                                    if (!vertexConnectionDictionary.ContainsKey(highestVertex + 1)) break;
                                    // set start vertex to next unvisited vertex.
                                    currentVertex = highestVertex + 1;
                                    currentStartVertex = currentVertex;

                                }
                                if (vpizdu == 1)
                                {
                                    Destroy(selectedUnits[i]);
                                }

                            }

                        }

                    }
                }

                // Every object in naeb is detached from collector; plain copies are destroyed,
                // while mama objects, being originals, stay.
                for (int i = 0; i < naeb.Count; i++)
                {
                    naeb[i].transform.parent = null;
                    if (naeb[i].GetComponent<mama>() == null)
                    {
                        Destroy(naeb[i]);
                    }
                }
                vpizdu = 0;
                naeb.Clear();
                // The undo entry stores how many objects moved with type 4; AddNewFrame's
                // auto-save checks this list for entries.
                norma.GetComponent<normal>().undcnt.Add(selectedUnits.Count);
                norma.GetComponent<normal>().undtype.Add(4);
                selectedUnits.Clear();
            }
        }
    }

    /// <summary>
    /// Starts a drag like OnMouseDown, but copies every selected object, mama ones included, and
    /// leaves the copies' colliders on.
    /// </summary>
    public void loh()
    {
        selectedUnits.Sort(new sort());
        norma.GetComponent<normal>().dragSel();
        str = transform.position;
        naeb.Clear();

        for (int i = 0; i < selectedUnits.Count; i++)
        {
            GameObject neue = Instantiate(selectedUnits[i]);
            
            naeb.Add(neue);
            neue.SetActive(true);
            selectedUnits[i].SetActive(false);
            neue.transform.parent = collector.transform;
            neue.gameObject.tag = "dog";
            neue.GetComponent<LineRenderer>().sortingOrder = 100000;
        }

    }
    public void OnMouseDown()
    {
        if (EventSystem.current.currentSelectedGameObject == dello)
        {
            return;
        }

        int fillMoved = 0;

        // Selected fills tagged zal that are not UnderSel are moved through Manipulate, even when
        // no stroke is selected.
        GameObject[] fills = GameObject.FindGameObjectsWithTag("zal");

        if (selectedUnits.Count > 0 && naeb.Count < 1 && trig.GetComponent<vectPixel>().a == 1)
        {
            // Counted once per press that will start a stroke drag, before any copy is made.
            norma.GetComponent<normal>().synhroUndi++;
        }

        for (int i = 0; i < fills.Length; i++)
        {

            if (fills[i].GetComponent<mama>().imSelected == 1)
            {
                if (fills[i].GetComponent<mama>().UnderSel == 0)
                {
                    fillMoved = 1;
                    fills[i].GetComponent<mama>().Manipulate();
                }
            }

        }





        klicked = 1;
        // A stroke drag starts only with strokes selected, none already out, and a at 1.
        if (selectedUnits.Count > 0 && naeb.Count < 1 && trig.GetComponent<vectPixel>().a == 1)
        {
            selectedUnits.Sort(new sort());
            norma.GetComponent<normal>().dragSel();
            str = transform.position;
            naeb.Clear();

            for (int i = 0; i < selectedUnits.Count; i++)
            {
                if (selectedUnits[i].GetComponent<mama>() == null)
                {
                    GameObject neue = Instantiate(selectedUnits[i]);
                    neue.SetActive(true);
                    naeb.Add(neue);
                    selectedUnits[i].SetActive(false);
                    neue.transform.parent = collector.transform;
                    neue.gameObject.tag = "dog";
                    neue.GetComponent<LineRenderer>().sortingOrder = 100000;

                    neue.GetComponent<PolygonCollider2D>().enabled = false;
                }
                else
                {
                    naeb.Add(selectedUnits[i]);
                }
            }
        }
        // With only fills moving, dragSel still runs and the start position is recorded, but
        // nothing is copied.
        if (fillMoved == 1 && selectedUnits.Count <= 0 && naeb.Count < 1 && trig.GetComponent<vectPixel>().a == 1)
        {
            norma.GetComponent<normal>().dragSel();
            str = transform.position;
            naeb.Clear();
        }


    }
    void OnCollisionEnter2D(Collision2D col)
    {

        // Adds only in mode 4 with a at 1 and objects not already listed, and returns at once
        // while VectorPartDrag holds objects of its own.
        if (norma.GetComponent<normal>().mode == 4 && selectedUnits.IndexOf(col.gameObject) < 0 && trig.GetComponent<vectPixel>().a == 1 && norma.GetComponent<normal>().mode != 14)
        {
            if (vectdragbtn.GetComponent<VectorPartDrag>().WeAre.Count > 0)
            {
                return;
            }
            if (col.gameObject.GetComponent<LineRenderer>() != null)
            {
              

                selectedUnits.Add(col.gameObject);



                // Join needs two or more strokes and no drag under way.
                if (selectedUnits.Count >= 2 && naeb.Count < 1 && trig.GetComponent<vectPixel>().a == 1)
                {
                    joinbtn.SetActive(true);
                }


                // A mama object is told it is selected and given collector.
                if (col.gameObject.GetComponent<mama>() != null)
                {
                    col.gameObject.GetComponent<mama>().StartSel();
                    col.gameObject.GetComponent<mama>().collector = collector;
                }
 
            }

        }
        
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (EventSystem.current.currentSelectedGameObject == dello)
        {
            return;
        }
        // While the dragger's abu is 1, or the copies of a drag are out (their originals hidden),
        // objects leaving the area stay selected.
        if (collector.GetComponent<dragger>().abu != 1 && naeb.Count < 1)
        {
            selectedUnits.Remove(col.gameObject);
            // Join needs two strokes, so the button hides once fewer are left.
            if (selectedUnits.Count < 2 && naeb.Count < 1 && trig.GetComponent<vectPixel>().a == 1)
            {
                joinbtn.SetActive(false);
            }
            // A stroke leaving the area gets its collider enabled again.
            col.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
            if (col.gameObject.GetComponent<mama>() != null)
            {
                col.gameObject.GetComponent<mama>().ExitSel();
            }
        }
    }
}
