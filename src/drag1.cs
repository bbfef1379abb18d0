/*
 * Lets a handle drag the second-to-last point of one LineRenderer, and carries along other lines
 * tagged "line" whose endpoint sits at the same spot. Pressing the handle collects those connected
 * lines, records the state before the drag in undo lists on the camera's normal component, and
 * sets imon so that Update follows the mouse each frame. Releasing can snap the point to a nearby
 * line endpoint. It then rebuilds the PolygonCollider2D of the dragged line, and of each connected
 * line, from the outline of its baked mesh. When automatic mode is on, releasing also saves and
 * moves the thumbnail numbering on by one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;

public class drag1 : MonoBehaviour
{
    /// <summary>
    /// Its typedrag value a switches snapping on release: 0 turns snapping on.
    /// </summary>
    public GameObject magnetBtn;
    /// <summary>
    /// Scratch list for the four-corner quad given to a PolygonCollider2D; it is cleared after each
    /// use.
    /// </summary>
    public List<Vector2> m_Points;
    public GameObject linni;
    /// <summary>
    /// Supplies the Camera used for mouse-to-world conversion and the normal component that holds
    /// the undo, save and thumbnail state.
    /// </summary>
    public GameObject cam;
    public Vector3 m;
    /// <summary>
    /// Set to 1 by OnMouseDown and to 0 by OnMouseUp; Update moves points only while it is 1 and
    /// the left button is held.
    /// </summary>
    public int imon;
    public GameObject[] respawns;
    /// <summary>
    /// Lines joined to the dragged point. OnMouseDown gathers them, they move with the point, and
    /// OnMouseUp clears the list.
    /// </summary>
    public List<GameObject> twin;
    /// <summary>
    /// Runs parallel to twin. A value of 1 means the joined line's last point touches the dragged
    /// point, and 2 means its second-to-last point does; Update subtracts the value from
    /// positionCount to get the index.
    /// </summary>
    public List<int> twinC;
    /// <summary>
    /// Lines already matched by the snap step in OnMouseUp, so that each is used only once.
    /// </summary>
    public List<GameObject> atwin;

    void Start()
    {
        imon = 0;
    }

    public void OnMouseDown()
    {

        respawns = GameObject.FindGameObjectsWithTag("line");
        twin.Clear();
        twinC.Clear();
        Vector3 bp = linni.GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 2);
        for (int i = 0; i < respawns.Length; i++)
        {
            // Other lines are indexed with linni's positionCount, so this assumes every tagged
            // line has the same point count. Unity's Vector3 == allows only tiny float
            // differences, so only endpoints that already coincide match.
            Vector3 a = respawns[i].GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 1);
            Vector3 b = respawns[i].GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 2);
            if (a == bp && respawns[i] != linni && twin.IndexOf(respawns[i]) < 0)
            {
                twin.Add(respawns[i]);
                twinC.Add(1);
            }
            // If both ends of a line equal bp, the IndexOf check keeps only the first match, which
            // is stored with code 1.
            if (b == bp && respawns[i] != linni && twin.IndexOf(respawns[i]) < 0)
            {
                twin.Add(respawns[i]);
                twinC.Add(2);
            }
        }
        imon = 1;

        // linni is appended so that one undo entry covers it together with its joined lines. It is
        // removed afterwards, so dragging and the collider rebuild touch only the joined lines.
        if (twin.Count > 0)
        {
            twin.Add(linni);
            for (int i = 0; i < twin.Count; i++)
            {
                cam.GetComponent<normal>().alldis.Add(twin[i]);
                // aa/cc and bb/dd read the same two points. For each object, undoPoints1 gets the
                // second-to-last point tagged 2 and the last point tagged 1 in undoPolygonDots,
                // and undoPolygon gets four corners built with linni's widths.
                Vector3 aa = twin[i].GetComponent<LineRenderer>().GetPosition(twin[i].GetComponent<LineRenderer>().positionCount - 2);
                Vector3 bb = twin[i].GetComponent<LineRenderer>().GetPosition(twin[i].GetComponent<LineRenderer>().positionCount - 1);
                Vector3 cc = twin[i].GetComponent<LineRenderer>().GetPosition(twin[i].GetComponent<LineRenderer>().positionCount - 2);
                Vector3 dd = twin[i].GetComponent<LineRenderer>().GetPosition(twin[i].GetComponent<LineRenderer>().positionCount - 1);
                cam.GetComponent<normal>().undoPoints1.Add(cc);
                cam.GetComponent<normal>().undoPolygonDots.Add(2);
                cam.GetComponent<normal>().undoPoints1.Add(dd);
                cam.GetComponent<normal>().undoPolygonDots.Add(1);
                cam.GetComponent<normal>().undoPolygon.Add(new Vector2(aa.x - linni.GetComponent<LineRenderer>().startWidth / 2f, aa.y - linni.GetComponent<LineRenderer>().startWidth / 2f));
                cam.GetComponent<normal>().undoPolygon.Add(new Vector2(bb.x + linni.GetComponent<LineRenderer>().startWidth / 2f, bb.y - linni.GetComponent<LineRenderer>().startWidth / 2f));
                cam.GetComponent<normal>().undoPolygon.Add(new Vector2(bb.x + linni.GetComponent<LineRenderer>().endWidth / 2f, bb.y + linni.GetComponent<LineRenderer>().endWidth / 2f));
                cam.GetComponent<normal>().undoPolygon.Add(new Vector2(aa.x - linni.GetComponent<LineRenderer>().endWidth / 2f, aa.y + linni.GetComponent<LineRenderer>().endWidth / 2f));
            }
            // undcnt stores how many objects the entry spans (the joined lines plus linni), and
            // undtype 4 marks it as a group move.
            cam.GetComponent<normal>().undcnt.Add(twin.Count);
            cam.GetComponent<normal>().undtype.Add(4);
            twin.Remove(linni);
        }

        // Lone-line case: a type 3 entry for one object. Its corners come from its own points, and
        // the handle's position is stored with tag 2.
        if (twin.Count == 0)
        {
            Vector3 aaa = linni.GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 2);
            Vector3 bbb = linni.GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 1);
            cam.GetComponent<normal>().undoPolygon.Add(new Vector2(aaa.x - linni.GetComponent<LineRenderer>().startWidth / 2f, aaa.y - linni.GetComponent<LineRenderer>().startWidth / 2f));
            cam.GetComponent<normal>().undoPolygon.Add(new Vector2(bbb.x + linni.GetComponent<LineRenderer>().startWidth / 2f, bbb.y - linni.GetComponent<LineRenderer>().startWidth / 2f));
            cam.GetComponent<normal>().undoPolygon.Add(new Vector2(bbb.x + linni.GetComponent<LineRenderer>().endWidth / 2f, bbb.y + linni.GetComponent<LineRenderer>().endWidth / 2f));
            cam.GetComponent<normal>().undoPolygon.Add(new Vector2(aaa.x - linni.GetComponent<LineRenderer>().endWidth / 2f, aaa.y + linni.GetComponent<LineRenderer>().endWidth / 2f));
            cam.GetComponent<normal>().alldis.Add(linni);
            cam.GetComponent<normal>().undcnt.Add(1);
            cam.GetComponent<normal>().undtype.Add(3);
            cam.GetComponent<normal>().undoPoints1.Add(transform.position);
            cam.GetComponent<normal>().undoPolygonDots.Add(2);
        }

    }

    public void OnMouseUp()
    {
        imon = 0;
        // Snapping only runs when magnetBtn's typedrag value is 0.
        if (magnetBtn.GetComponent<typedrag>().a == 0)
        {
            {
                respawns = GameObject.FindGameObjectsWithTag("line");
                atwin.Clear();
                Vector3 bpp = linni.GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 2);
                for (int i = 0; i < respawns.Length; i++)
                {
                    Vector3 a = respawns[i].GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 2);
                    Vector3 b = respawns[i].GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 1);
                    // A match needs both x and y within 0.2 world units. Each match overwrites
                    // linni's point while bpp stays fixed, so the last matching line in respawns
                    // order decides where the point lands. Example: bpp (1,1) and an endpoint at
                    // (1.15,0.9) match.
                    if (Mathf.Abs(a.x - bpp.x) < 0.2 && Mathf.Abs(a.y - bpp.y) < 0.2 && respawns[i] != linni && atwin.IndexOf(respawns[i]) < 0)
                    {
                        atwin.Add(respawns[i]);
                        linni.GetComponent<LineRenderer>().SetPosition(linni.GetComponent<LineRenderer>().positionCount - 2, a);
                    }
                    if (Mathf.Abs(b.x - bpp.x) < 0.2 && Mathf.Abs(b.y - bpp.y) < 0.2 && respawns[i] != linni && atwin.IndexOf(respawns[i]) < 0)
                    {
                        atwin.Add(respawns[i]);
                        linni.GetComponent<LineRenderer>().SetPosition(linni.GetComponent<LineRenderer>().positionCount - 2, b);
                    }
                }
            }
        }
        Vector3 ab = linni.GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 2);
        Vector3 bb = linni.GetComponent<LineRenderer>().GetPosition(linni.GetComponent<LineRenderer>().positionCount - 1);
        // Corners are start-left-bottom, end-right-bottom, end-right-top and start-left-top.
        // Example: ab (0,0), bb (4,0) and widths 0.2 give (-0.1,-0.1), (4.1,-0.1), (4.1,0.1) and
        // (-0.1,0.1).
        m_Points.Add(new Vector2(ab.x - linni.GetComponent<LineRenderer>().startWidth / 2f, ab.y - linni.GetComponent<LineRenderer>().startWidth / 2f));
        m_Points.Add(new Vector2(bb.x + linni.GetComponent<LineRenderer>().startWidth / 2f, bb.y - linni.GetComponent<LineRenderer>().startWidth / 2f));
        m_Points.Add(new Vector2(bb.x + linni.GetComponent<LineRenderer>().endWidth / 2f, bb.y + linni.GetComponent<LineRenderer>().endWidth / 2f));
        m_Points.Add(new Vector2(ab.x - linni.GetComponent<LineRenderer>().endWidth / 2f, ab.y + linni.GetComponent<LineRenderer>().endWidth / 2f));
        
        linni.GetComponent<PolygonCollider2D>();
        linni.GetComponent<PolygonCollider2D>().points = m_Points.ToArray();
        m_Points.Clear();

        GameObject meshHolder = GameObject.FindGameObjectWithTag("pipi");

        Mesh mesh = new Mesh();
        // The line is baked into a mesh so its true outline, caps and joins included, can become
        // the 2D collider. The "pipi" object must exist or meshHolder is null.
        linni.GetComponent<LineRenderer>().BakeMesh(mesh, Camera.main, false);
        meshHolder.GetComponent<MeshCollider>().sharedMesh = mesh;
        var vertices = mesh.vertices;
        var triangles = mesh.triangles;
        var vertices2D = mesh.vertices;


        // Each triangle edge is keyed by its sorted vertex pair. An edge shared by two triangles
        // is added and then removed, so only outline edges remain, each keeping its original
        // direction.
        Dictionary<string, KeyValuePair<int, int>> edges = new Dictionary<string, KeyValuePair<int, int>>();

        for (int i = 0; i < triangles.Length; i += 3)
        {
            for (int e = 0; e < 3; e++)
            {
                int vert1 = triangles[i + e];
                // For e = 2 the index wraps back to i, which closes the triangle's third edge.
                int vert2 = triangles[i + e + 1 > i + 2 ? i : i + e + 1];
                string edge = Mathf.Min(vert1, vert2) + ":" + Mathf.Max(vert1, vert2);
                if (edges.ContainsKey(edge))
                {
                    edges.Remove(edge);
                }
                else
                {
                    edges.Add(edge, new KeyValuePair<int, int>(vert1, vert2));
                }
            }
        }

        // Maps each outline vertex to the next one. If a vertex starts more than one remaining
        // edge, only the first is kept. Example: triangles (0,1,2) and (2,1,3) drop edge 1:2 and
        // leave 0→1, 1→3, 3→2 and 2→0.
        Dictionary<int, int> vertPairs = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> vertPair in edges.Values)
        {
            if (!vertPairs.ContainsKey(vertPair.Key))
            {
                vertPairs.Add(vertPair.Key, vertPair.Value);
            }
        }

        PolygonCollider2D polygonCollider = linni.GetComponent<PolygonCollider2D>();
        polygonCollider.pathCount = 0;
        // Walks the outline from vertex 0 until it returns there, which closes one path. In the
        // example above the path is v0, v1, v3, v2.
        int startVert = 0;
        int nextVert = startVert;
        int highestVert = startVert;
        List<Vector2> colliderPath = new List<Vector2>();
        while (true)
        {
            // The implicit Vector3 to Vector2 conversion drops z.
            colliderPath.Add(vertices2D[nextVert]);

            // A vertex with no entry in vertPairs throws KeyNotFoundException. The loop ends only
            // through the break below.
            nextVert = vertPairs[nextVert];
            if (nextVert > highestVert)
            {
                highestVert = nextVert;
            }
            if (nextVert == startVert)
            {
                polygonCollider.pathCount += 1;
                polygonCollider.SetPath(polygonCollider.pathCount - 1, colliderPath.ToArray());
                colliderPath.Clear();
                // A further outline is looked for at the vertex just above the highest index
                // visited. This relies on each separate loop occupying a contiguous index range
                // that follows the previous loop.
                if (!vertPairs.ContainsKey(highestVert + 1))
                {
                    break;
                }
                else
                {
                    startVert = highestVert + 1;
                    nextVert = startVert;
                }
            }
        }


        // Rebuilds each joined line's collider the same way, gated by ring's typedrag value as in
        // Update. The quad uses linni's widths, and the one mesh is re-baked for each line.
        if (twin.Count > 0 && cam.GetComponent<normal>().ring.GetComponent<typedrag>().a == 0)
        {
            for (int j = 0; j < twin.Count; j++)
            {
                Vector3 a = twin[j].GetComponent<LineRenderer>().GetPosition(twin[j].GetComponent<LineRenderer>().positionCount - 2);
                Vector3 b = twin[j].GetComponent<LineRenderer>().GetPosition(twin[j].GetComponent<LineRenderer>().positionCount - 1);
                m_Points.Add(new Vector2(a.x - linni.GetComponent<LineRenderer>().startWidth / 2f, a.y - linni.GetComponent<LineRenderer>().startWidth / 2f));
                m_Points.Add(new Vector2(b.x + linni.GetComponent<LineRenderer>().startWidth / 2f, b.y - linni.GetComponent<LineRenderer>().startWidth / 2f));
                m_Points.Add(new Vector2(b.x + linni.GetComponent<LineRenderer>().endWidth / 2f, b.y + linni.GetComponent<LineRenderer>().endWidth / 2f));
                m_Points.Add(new Vector2(a.x - linni.GetComponent<LineRenderer>().endWidth / 2f, a.y + linni.GetComponent<LineRenderer>().endWidth / 2f));

                twin[j].GetComponent<PolygonCollider2D>();
                twin[j].GetComponent<PolygonCollider2D>().points = m_Points.ToArray();
                m_Points.Clear();

                GameObject twinMeshHolder = GameObject.FindGameObjectWithTag("pipi");

                twin[j].GetComponent<LineRenderer>().BakeMesh(mesh, Camera.main, false);
                twinMeshHolder.GetComponent<MeshCollider>().sharedMesh = mesh;
                var vertices4 = mesh.vertices;
                triangles = mesh.triangles;
                vertices2D = mesh.vertices;


                edges.Clear();

                for (int q = 0; q < triangles.Length; q += 3)
                {
                    for (int e = 0; e < 3; e++)
                    {
                        int vert1 = triangles[q + e];
                        int vert2 = triangles[q + e + 1 > q + 2 ? q : q + e + 1];
                        string edge = Mathf.Min(vert1, vert2) + ":" + Mathf.Max(vert1, vert2);
                        if (edges.ContainsKey(edge))
                        {
                            edges.Remove(edge);
                        }
                        else
                        {
                            edges.Add(edge, new KeyValuePair<int, int>(vert1, vert2));
                        }
                    }
                }

                vertPairs = new Dictionary<int, int>();
                foreach (KeyValuePair<int, int> vertPair in edges.Values)
                {
                    if (!vertPairs.ContainsKey(vertPair.Key))
                    {
                        vertPairs.Add(vertPair.Key, vertPair.Value);
                    }
                }

                polygonCollider = twin[j].GetComponent<PolygonCollider2D>();
                polygonCollider.pathCount = 0;
                startVert = 0;
                nextVert = startVert;
                highestVert = startVert;
                colliderPath.Clear();
                while (true)
                {
                    colliderPath.Add(vertices2D[nextVert]);

                    nextVert = vertPairs[nextVert];
                    if (nextVert > highestVert)
                    {
                        highestVert = nextVert;
                    }
                    if (nextVert == startVert)
                    {
                        polygonCollider.pathCount += 1;
                        polygonCollider.SetPath(polygonCollider.pathCount - 1, colliderPath.ToArray());
                        colliderPath.Clear();
                        if (!vertPairs.ContainsKey(highestVert + 1))
                        {
                            break;
                        }
                        else
                        {
                            startVert = highestVert + 1;
                            nextVert = startVert;
                        }
                    }
                }
            }
        }

        // After a drag, automatic mode saves the game, resets drawing and opens a new thumbnail
        // slot.
        if (cam.GetComponent<normal>().automatico.isOn)
        {
            if (cam.GetComponent<normal>().Tthumba == 1)
            {
                // Returning here skips the clearing at the end; OnMouseDown clears both lists
                // again before they are reused.
                return;
            }

            cam.GetComponent<normal>().poki1.SetActive(false);
            cam.GetComponent<normal>().poki2.SetActive(false);
            cam.GetComponent<normal>().sassi = 1;
            cam.GetComponent<normal>().prewG.SetActive(false);
            cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
            cam.GetComponent<normal>().resetdraw();
            // If a screenshot file exists for the current keyNum, its bytes are copied to the slot
            // nfr + 1. Example: keyNum 3 and nfr 5 copy "--screen-3" to "--screen-6".
            if (File.Exists(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + cam.GetComponent<normal>().keyNum.ToString()))
            {
                cam.GetComponent<normal>().byter = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + cam.GetComponent<normal>().keyNum.ToString());
                int thumbnumber = cam.GetComponent<normal>().nfr + 1;
                File.WriteAllBytes(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + thumbnumber.ToString(), cam.GetComponent<normal>().byter);
            }
            // nfr moves on to that new slot, and keyNum and io are pointed at it before setthumb
            // runs.
            cam.GetComponent<normal>().nfr++;
            cam.GetComponent<normal>().keyNum = cam.GetComponent<normal>().nfr;
            cam.GetComponent<normal>().io = cam.GetComponent<normal>().nfr;
            cam.GetComponent<normal>().deb = 68;
            cam.GetComponent<normal>().setthumb();
        }

        twin.Clear();
        twinC.Clear();
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && imon == 1)
        {
            m = Input.mousePosition;
            m.z = 10.0f;
            // ScreenToWorldPoint places the handle 10 units in front of the camera, and linni's
            // second-to-last point follows it.
            transform.position = cam.GetComponent<Camera>().ScreenToWorldPoint(m);
            linni.GetComponent<LineRenderer>().SetPosition(linni.GetComponent<LineRenderer>().positionCount - 2, transform.position);
            if (twin.Count > 0 && cam.GetComponent<normal>().ring.GetComponent<typedrag>().a == 0)
            {
                for (int i = 0; i < twin.Count; i++)
                {
                    // IndexOf(twin[i]) is i because twin holds no duplicates. Example: with 2
                    // points, code 1 moves index 1 and code 2 moves index 0.
                    twin[i].GetComponent<LineRenderer>().SetPosition(linni.GetComponent<LineRenderer>().positionCount - twinC[twin.IndexOf(twin[i])], transform.position);
                }
            }
        }
    }
}
