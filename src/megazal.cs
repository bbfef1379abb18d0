/*
 * Builds a colored fill from lines connected end to end, or recolors an existing fill, when this
 * object first collides with a line. The collision either recolors a fill it hits or seeds WeAre
 * and calls CollectConnectedLines. That method grows WeAre through shared endpoints and then calls
 * BuildFill. BuildFill fan-triangulates the collected points around their centroid, traces the
 * outline edges into a PolygonCollider2D and replaces the mesh with one made from that collider.
 * It then registers the new object, with an undo entry, in the lists of the camera's normal
 * component. Each line contributes only its last two LineRenderer points.
 */
using EasyPeasyFirstPersonController;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class megazal : MonoBehaviour
{    
    public List<Vector2> vertices2D = new List<Vector2>();
    public Slider blend;
    public Color tra;
    public GameObject relict;
    public GameObject check;
    /// <summary>
    /// Orders lines by LineRenderer sortingOrder, lowest first, so after sorting WeAre[0] is the
    /// bottom line.
    /// </summary>
    private class sort : IComparer<GameObject>
    {
        public int Compare(GameObject _objA, GameObject _objB)
        {            
            int _sortOrderA = _objA.GetComponent<LineRenderer>().sortingOrder;
            int _sortOrderB = _objB.GetComponent<LineRenderer>().sortingOrder;

            return _sortOrderA.CompareTo(_sortOrderB);
        }

    }
    public int Levl;
    public string Zname;
    public Material mat;
    public GameObject[] respawns;
    /// <summary>
    /// Lines gathered for one fill; the first entry comes from the collision.
    /// </summary>
    public List<GameObject> WeAre;
    public GameObject cam;
    
    /// <summary>
    /// Gate so that only the first line collision is handled; it is set on that collision and not
    /// cleared in this class.
    /// </summary>
    public int once;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D col)
    {        
        if (col.gameObject.GetComponent<LineRenderer>() != null && once==0)
        {
            once = 1;
            WeAre.Add(col.gameObject);            
            // Resets zlpc and hides zalupitta with zero scale and a far-off position; BuildFill
            // repeats this on its abort and success paths.
            cam.GetComponent<normal>().zlpc = 0;
            cam.GetComponent<normal>().zalupitta.transform.localScale = new Vector3(0, 0, 1);
            cam.GetComponent<normal>().zalupitta.transform.position = new Vector3(-50000, -50000, 1);
            // An object with mama is an existing fill, so it is recolored instead of building a
            // new one.
            if(col.gameObject.GetComponent<mama>() !=null)
            {                
                // zlpc was set to 0 just above, so this test passes here.
                if (cam.GetComponent<normal>().zlpc < 2)
                {
                    if (cam.GetComponent<normal>().randColor == 1)
                    {
                        Color randomStart = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), cam.GetComponent<normal>().blander.value);                  
                        Color randomEnd = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), cam.GetComponent<normal>().blander.value);
                        cam.GetComponent<normal>().line.GetComponent<LineRenderer>().SetColors(randomStart, randomEnd);                                       
                    }
                    // The old color goes onto the undo lists first, as one entry of type 8
                    // covering one object, so undo can restore it.
                    cam.GetComponent<normal>().undoColor.Add(col.gameObject.GetComponent<MeshRenderer>().material.color);
                    cam.GetComponent<normal>().undcnt.Add(1);
                    cam.GetComponent<normal>().undtype.Add(8);
                    cam.GetComponent<normal>().alldis.Add(col.gameObject);
                    tra = relict.GetComponent<LineRenderer>().startColor;
                    // The new fill color is relict's start color with its alpha taken from the
                    // blend slider.
                    tra.a = blend.value;
                    col.gameObject.GetComponent<MeshRenderer>().material.color = tra;
                }
            }
            else
            {
                CollectConnectedLines();
            }
        }
    }

    public void CollectConnectedLines()
    {
        // WeAre.Count is read again on each pass, so lines added during the loop are scanned as
        // well and the set grows along chains of shared endpoints. For example, if A touches B and
        // B touches C, all three end up in WeAre.
        for (int i = 0; i < WeAre.Count; i++)
        {
            Vector2 lastPoint;
            Vector2 prevPoint;
            lastPoint = (Vector2)WeAre[i].GetComponent<LineRenderer>().GetPosition(WeAre[i].GetComponent<LineRenderer>().positionCount - 1);
            prevPoint = (Vector2)WeAre[i].GetComponent<LineRenderer>().GetPosition(WeAre[i].GetComponent<LineRenderer>().positionCount - 2);
            for (int y = 0; y < respawns.Length; y++)
            {
                // respawns must be filled before this runs. Lines already in WeAre are skipped,
                // but this check runs once before the four comparisons, so a line that matches on
                // two ends is added twice.
                if (WeAre.IndexOf(respawns[y]) < 0)
                {
                    Vector2 otherLast;
                    Vector2 otherPrev;
                    otherLast = (Vector2)respawns[y].GetComponent<LineRenderer>().GetPosition(respawns[y].GetComponent<LineRenderer>().positionCount - 1);
                    otherPrev = (Vector2)respawns[y].GetComponent<LineRenderer>().GetPosition(respawns[y].GetComponent<LineRenderer>().positionCount - 2);
                    // Any of the four pairings of last and second-to-last points counts as
                    // connected, compared exactly on x and y.
                    if (lastPoint.x == otherPrev.x && lastPoint.y == otherPrev.y)
                    {
                        WeAre.Add(respawns[y]);
                    }
                    if (prevPoint.x == otherLast.x && prevPoint.y == otherLast.y)
                    {
                        WeAre.Add(respawns[y]);
                    }
                    if (prevPoint.x == otherPrev.x && prevPoint.y == otherPrev.y)
                    {
                        WeAre.Add(respawns[y]);
                    }
                    if (lastPoint.x == otherLast.x && lastPoint.y == otherLast.y)
                    {
                        WeAre.Add(respawns[y]);
                    }
                }
            }
        }

        // BuildFill itself does nothing with fewer than two lines.
        if (WeAre.Count > 0)
        {
            BuildFill();
        }
    }
    public void BuildFill()
    {        
        // _closeLoop stays 0, so the triangulation below runs a single front-facing loop.
        int _closeLoop = 0;
        if (WeAre.Count > 1)
        {            
            cam.GetComponent<normal>().line.SetActive(true);
            // Sorting fixes the vertex order to the lines' sorting order, and both the fan and the
            // outline walk follow that order.
            WeAre.Sort(new sort());
            vertices2D.Clear();            
            // The new Zal entry receives the same points as vertices2D, in the same order.
            cam.GetComponent<normal>().Zal.Add(new List<Vector2>());               
            for (int bb = 0; bb < WeAre.Count; bb++)
            {
                // Each line adds its last point and then its second-to-last point, so n lines give
                // 2n vertices.
                vertices2D.Add(WeAre[bb].GetComponent<LineRenderer>().GetPosition(WeAre[bb].GetComponent<LineRenderer>().positionCount-1));
                vertices2D.Add(WeAre[bb].GetComponent<LineRenderer>().GetPosition(WeAre[bb].GetComponent<LineRenderer>().positionCount-2)); 
                cam.GetComponent<normal>().Zal[cam.GetComponent<normal>().Zal.Count-1].Add( WeAre[bb].GetComponent<LineRenderer>().GetPosition(WeAre[bb].GetComponent<LineRenderer>().positionCount-1));
                cam.GetComponent<normal>().Zal[cam.GetComponent<normal>().Zal.Count - 1].Add( WeAre[bb].GetComponent<LineRenderer>().GetPosition(WeAre[bb].GetComponent<LineRenderer>().positionCount-2));               
            }                    
            Vector2[] vertices2D_ = new Vector2[vertices2D.Count];
            System.Array.Copy(vertices2D.ToArray(), vertices2D_, vertices2D.Count);            
            
            GameObject go = new GameObject("MakeCollider2D");
            go.AddComponent<mama>();

            var mesh = new Mesh();
            
            // Shifts the vertices so their average sits at the origin. For example, corners (0,0),
            // (2,0), (2,2), (0,2) average to (1,1) and become (-1,-1), (1,-1), (1,1), (-1,1).
            Vector2 centroid = Vector2.zero;
            for (int i = 0; i < vertices2D_.Length; i++)
            {
                centroid += vertices2D_[i];
            }
            centroid /= vertices2D_.Length;
            for (int i = 0; i < vertices2D_.Length; i++)
            {
                vertices2D_[i] -= centroid;
            }    
            
            var twoSided = _closeLoop != 0;
            var loops = twoSided ? 2 : 1;
            using (var vh = new VertexHelper())
            {
                go.GetComponent<mama>().vh = vh;
                var base_index = 0;
                for (int loop = 0; loop < loops; loop++)
                {
                    for (int i = 0; i < vertices2D_.Length; i++)
                    {
                        // On loop 0, current_index and base_index both equal i.
                        var current_index = loop == 0 ? i : vertices2D_.Length - 1 - i;
                        var v = vertices2D_[current_index];
                        var vert = new UIVertex() { position = new Vector3(v.x, v.y) };
                        vert.uv0 = new Vector2(v.x, v.y);

                        vh.AddVert(vert);

                        // Fan triangulation from vertex 0: from i=2 on, each vertex closes
                        // triangle (0, i-1, i), so 4 vertices give (0,1,2) and (0,2,3). The clause
                        // for i beyond the vertex count cannot fire while loops is 1.
                        if (i > 1 && i < vertices2D_.Length
                             || i > vertices2D_.Length + 1 && i < vertices2D_.Length * 2)
                        {
                            if (loop == 0)
                            {
                                vh.AddTriangle(0, base_index - 1, base_index);
                            }
                            if (loop == 1)
                            {
                                vh.AddTriangle(vertices2D_.Length, base_index - 1, base_index);
                            }
                        }
                        base_index++;
                    }
                }
                // FillMesh copies the vertices and triangles into mesh before the using block
                // disposes vh.
                vh.FillMesh(mesh);
            }             
            Vector3 creationPos = go.transform.position;
            var polygonCollider2D = go.AddComponent<PolygonCollider2D>();
             go.transform.position = centroid;
            // On a hit, the object returns to creationPos and building continues. With no hit, the
            // helper state is reset and the new object and mesh are destroyed before returning.
            if ((Physics2D.Raycast((Vector2)cam.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward)))
            {
                go.transform.position = creationPos; 
            }
            else
            {
                cam.GetComponent<normal>().line.SetActive(false);
                cam.GetComponent<normal>().zlpc = 0;
                cam.GetComponent<normal>().zalupitta.transform.localScale = new Vector3(0, 0, 1);
                cam.GetComponent<normal>().zalupitta.transform.position = new Vector3(-50000, -50000, 1);
                Destroy(go);
                Destroy(mesh);
                return;
            }            
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();

            var meshFilter = go.AddComponent<MeshFilter>();            
            meshFilter.mesh = mesh;            
            go.AddComponent<MeshRenderer>();
            go.GetComponent<MeshRenderer>().material = mat;            
            if (cam.GetComponent<normal>().randColor == 1)
            {
                Color randomStart = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), cam.GetComponent<normal>().blander.value);
                Color randomEnd = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), cam.GetComponent<normal>().blander.value);
                cam.GetComponent<normal>().line.GetComponent<LineRenderer>().SetColors(randomStart, randomEnd);
            }
            // The fill takes the line's start color, randomized just above when randColor is 1,
            // and that color is also stored in zalCol.
            go.GetComponent<MeshRenderer>().material.color = cam.GetComponent<normal>().line.GetComponent<LineRenderer>().startColor;
            cam.GetComponent<normal>().zalCol.Add(cam.GetComponent<normal>().line.GetComponent<LineRenderer>().startColor);
            go.tag = "zal";
            var verticess = mesh.vertices;
            var triangles = mesh.triangles;
            var meshPoints = mesh.vertices;
            var edgeVertexPairs = new Dictionary<string, KeyValuePair<int, int>>();
            // Each triangle edge is keyed by its sorted vertex indices. An edge met twice is
            // shared by two triangles and is removed, leaving only outline edges. For triangles
            // (0,1,2) and (0,2,3), key 0:2 cancels out and 0→1, 1→2, 2→3, 3→0 remain.
            for (var i = 0; i < triangles.Length; i += 3)
            {
                for (var i2 = 0; i2 < 3; i2++)
                {
                    var v1 = triangles[i + i2];
                    // For the third edge the index wraps from i+3 back to i, closing the triangle.
                    var v2 = triangles[(i + i2 + 1) > (i + 2) ? i : (i + i2 + 1)];
                    var key = Mathf.Min(v1, v2).ToString() + ":" + Mathf.Max(v1, v2).ToString();
                    if (edgeVertexPairs.ContainsKey(key))
                    {
                        edgeVertexPairs.Remove(key);
                    }
                    else
                    {
                        edgeVertexPairs.Add(key, new KeyValuePair<int, int>(v1, v2));
                    }
                }
            }       

            // Maps each outline edge's start vertex to its end vertex; if two edges start at the
            // same vertex, the first one enumerated is kept.
            var sortedVertexPairs = new Dictionary<int, int>();
            foreach (var edge in edgeVertexPairs.Values)
            {
                if (!sortedVertexPairs.ContainsKey(edge.Key))
                    sortedVertexPairs.Add(edge.Key, edge.Value);
            }

            var polygon = go.GetComponent<PolygonCollider2D>();
            polygon.pathCount = 0;

            // Find consecutive vertexes to build paths (a path is a list of vertex constituting an outline).
            var startIdx = 0;
            // Walks start→end links from vertex 0 until it returns to the start, and writes each
            // closed walk as one collider path. A further outline is started only at maxIdx + 1,
            // the index just past the highest vertex visited.
            var idx = startIdx;
            var maxIdx = idx;
            var path = new List<Vector2>();
            while (true)
            {
                path.Add(meshPoints[idx]);

                // Next vertice
                idx = sortedVertexPairs[idx];
                if (idx > maxIdx)
                    maxIdx = idx;

                // If back to start, assign new outline path.
                if (idx == startIdx)
                {
                    polygon.pathCount++;
                    polygon.SetPath(polygon.pathCount - 1, path.ToArray());
                    path.Clear();

                    // If another outline remain, start a new path from it.
                    if (sortedVertexPairs.ContainsKey(maxIdx + 1))
                    {
                        idx = maxIdx + 1;
                        startIdx = idx;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // The collider outline becomes the displayed mesh, and the fan mesh is then destroyed.
            var outlineMesh = polygon.CreateMesh(true, true);
            meshFilter.mesh = outlineMesh;          
            Destroy(mesh);

            cam.GetComponent<normal>().Zpos.Add(new Vector2(centroid.x, centroid.y));
            cam.GetComponent<normal>().Zrot.Add(0);
            cam.GetComponent<normal>().Zblend.Add(go.GetComponent<MeshRenderer>().material.color.a);
            // The position is set to the centroid again because the raycast branch may have moved
            // it to creationPos.
            go.transform.position = centroid;
            
            go.AddComponent<LineRenderer>();
            // Both final points of the new LineRenderer sit at the centroid, giving a zero-length
            // line that mama keeps on the object's position.
            go.GetComponent<LineRenderer>().SetPosition(go.GetComponent<LineRenderer>().positionCount - 2, go.transform.position);
            go.GetComponent<LineRenderer>().SetPosition(go.GetComponent<LineRenderer>().positionCount - 1, go.transform.position);
            // The fill sits one below the lowest line so it draws beneath its outline; for
            // example, orders 5, 7, 9 give 4.
            go.GetComponent<MeshRenderer>().sortingOrder = WeAre[0].GetComponent<LineRenderer>().sortingOrder-1;
            Levl = go.GetComponent<MeshRenderer>().sortingOrder;
            cam.GetComponent<normal>().Zlev.Add(Levl);
            // Summing two draws from 0 to 9,899,999 gives a value from 0 to 19,799,998; the
            // resulting name is not checked for uniqueness.
            int randomNumber = Random.Range(0, 9900000) + Random.Range(0, 9900000);
            Zname = "fill-" + randomNumber.ToString();
            go.GetComponent<mama>().myname = Zname;
            cam.GetComponent<normal>().Zname.Add(Zname);
            cam.GetComponent<normal>().Zobj.Add(go.gameObject);
            cam.GetComponent<normal>().Zsc.Add(go.gameObject.transform.localScale);
            cam.GetComponent<normal>().line.SetActive(false);
            cam.GetComponent<normal>().zlpc = 0;
            cam.GetComponent<normal>().zalupitta.transform.localScale = new Vector3(0, 0, 1);
            cam.GetComponent<normal>().zalupitta.transform.position = new Vector3(-50000, -50000, 1);
            // Records one undo entry of type 13 covering the single new object.
            cam.GetComponent<normal>().alldis.Add(go);
            cam.GetComponent<normal>().undcnt.Add(1);
            cam.GetComponent<normal>().undtype.Add(13);
        }
    }     
}
