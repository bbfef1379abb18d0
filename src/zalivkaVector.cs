/*
 * Turns a chain of selected line segments into a filled, colored polygon object and records it on
 * the camera's normal component. kaka takes the last two points of each segment's LineRenderer and
 * centers them on their average. It fan-triangulates those points into a mesh, traces the mesh's
 * boundary edges into PolygonCollider2D paths, and then renders the mesh the collider generates.
 * Each kaka call that gets past its guard appends one entry to each of Zal, zalCol, Zpos, Zrot,
 * Zblend, Zlev, Zname and Zobj, so those lists stay index-aligned per fill. groupUs only appends a
 * point list to Zal for the current selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Globalization;


public class zalivkaVector : MonoBehaviour
{
    public Material mat;
    /// <summary>
    /// Rebuilt on every kaka call: two points per segment, in sorted segment order, kept in world
    /// coordinates.
    /// </summary>
    public List<Vector2> vertices2D = new List<Vector2>();
	public GameObject clicked, zomb;
	public GameObject cam;
		public Vector2[] Points;
		public int mustafa;
		public List<Vector2> sigment;
		public int pookie;
		/// <summary>
		/// Sorting order of the most recently built fill, also appended to normal.Zlev.
		/// </summary>
		public int Levl;
		/// <summary>
		/// Name of the most recently built fill, also appended to normal.Zname.
		/// </summary>
		public string Zname;
	
		void Start()
		{
		// Makes culture-sensitive number formatting and parsing on this thread follow en-US rules,
		// such as a dot as the decimal separator.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		}   
		
		public void kaka()
		{
			int closeLoop = 0;
			// With fewer than two segments kaka does nothing at all, not even activating
			// normal.line.
			if (clicked.GetComponent<VectorPartDrag>().WeAre.Count > 1)
			{
			cam.GetComponent<normal>().line.SetActive(true);
		// Ascending sortingOrder, so WeAre[0] becomes the lowest-ordered segment, which sets the
		// fill's own order near the end.
		clicked.GetComponent<VectorPartDrag>().WeAre.Sort(new sort());
		vertices2D.Clear();
			cam.GetComponent<normal>().Zal.Add(new List<Vector2>());
				for(int i = 0; i < clicked.GetComponent<VectorPartDrag>().WeAre.Count;i++)
				{
			// Each segment contributes its final point, then the one before it. Three segments
			// give six vertices in that order, and the same pair also goes into the new Zal entry.
			vertices2D.Add(clicked.GetComponent<VectorPartDrag>().WeAre[i].GetComponent<LineRenderer>().GetPosition(clicked.GetComponent<VectorPartDrag>().WeAre[i].GetComponent<LineRenderer>().positionCount-1));
				vertices2D.Add(clicked.GetComponent<VectorPartDrag>().WeAre[i].GetComponent<LineRenderer>().GetPosition(clicked.GetComponent<VectorPartDrag>().WeAre[i].GetComponent<LineRenderer>().positionCount-2));
					cam.GetComponent<normal>().Zal[cam.GetComponent<normal>().Zal.Count-1].Add(clicked.GetComponent<VectorPartDrag>().WeAre[i].GetComponent<LineRenderer>().GetPosition(clicked.GetComponent<VectorPartDrag>().WeAre[i].GetComponent<LineRenderer>().positionCount - 1));
				cam.GetComponent<normal>().Zal[cam.GetComponent<normal>().Zal.Count-1].Add(clicked.GetComponent<VectorPartDrag>().WeAre[i].GetComponent<LineRenderer>().GetPosition(clicked.GetComponent<VectorPartDrag>().WeAre[i].GetComponent<LineRenderer>().positionCount - 2));

				}

			   // array is a separate copy of the Vector2 values, so centering it below leaves
			   // vertices2D in world coordinates.
			   Vector2[] array = new Vector2[vertices2D.Count];
                Array.Copy(vertices2D.ToArray(), array, vertices2D.Count);
                 GameObject go = new GameObject("MakeCollider2D");
                go.AddComponent<mama>();
                Mesh mesh = new Mesh();
                               // Move vertices to local
                 // pivot (calculate center point)
                        Vector2 pivotPos = Vector3.zero;
                         for (int i = 0; i < array.Length; i++) pivotPos += array[i];
                         // Example: points (0,0), (2,0), (2,2) and (0,2) average to pivot (1,1)
                         // and become (-1,-1), (1,-1), (1,1) and (-1,1).
                         pivotPos /= array.Length;
                         // move to center
                         for (int i = 0; i < array.Length; i++) array[i] -= pivotPos;
                          // closeLoop is always 0 here, so only the front face (side 1) is built.
                          int side = closeLoop != 0 ? 2 : 1;
                         // The using block disposes the VertexHelper right after FillMesh has
                         // copied its data into mesh.
                         using (VertexHelper vh = new VertexHelper())
                           {
                            go.GetComponent<mama>().vh = vh;
                            int counter = 0;
                             for (int j = 0; j < side; j++)
                                {
                                    for (int i = 0; i < array.Length; i++)
                                    {
                                      // get index/calc order
                                      int index = j == 0 ? i : array.Length - 1 - i;
                                      Vector2 position = array[index];
                                      UIVertex vertex = new UIVertex();
                                      vertex.position = new Vector3(position.x, position.y, 0f);
                                       // UVs equal the centered positions, so texture coordinates
                                       // use the shape's own units rather than a 0 to 1 range.
                                       vertex.uv0 = new Vector2(position.x, position.y);
                                       vh.AddVert(vertex);
                                        // create triangles (start from 1)
                                      if (i > 1 && i < array.Length || i > array.Length + 1 ) {
                                        if (j == 0) vh.AddTriangle(0, counter - 1, counter);
                                        if (j == 1) vh.AddTriangle(array.Length, counter - 1, counter);
                                                                                       } counter++;
                                 }
                                                         }
                             vh.FillMesh(mesh); // set new UI mesh
                             }
                // Added here, but its paths are rebuilt from the mesh boundary further down.
                go.AddComponent<PolygonCollider2D>();
                mesh.RecalculateBounds();
                mesh.RecalculateNormals();
                MeshFilter meshFilter= go.AddComponent<MeshFilter>();
                meshFilter.mesh = mesh;
                go.AddComponent<MeshRenderer>();
		 // Reading .material gives this renderer its own material instance, so the color set below
		 // affects only this fill.
		 go.GetComponent<MeshRenderer>().material = mat;
		 // When randColor is 1, the shared line gets random start and end colors whose alpha comes
		 // from blander.value. The fill then picks up the new start color.
		 if( cam.GetComponent<normal>().randColor == 1)
		 {
				Color randomStart = new Color( UnityEngine.Random.Range(0f,1f),UnityEngine.Random.Range(0f,1f),UnityEngine.Random.Range(0f,1f), cam.GetComponent<normal>().blander.value);
				Color randomEnd = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), cam.GetComponent<normal>().blander.value);
                cam.GetComponent<normal>().line.GetComponent<LineRenderer>().SetColors(randomStart, randomEnd);
		 }
		 // The fill always takes line's start color; the end color is not used.
		 go.GetComponent<MeshRenderer>().material.color = cam.GetComponent<normal>().line.GetComponent<LineRenderer>().startColor;
			cam.GetComponent<normal>().zalCol.Add(cam.GetComponent<normal>().line.GetComponent<LineRenderer>().startColor);
			go.tag = "zal";
		            Vector3[] vertices = mesh.vertices;
                 int[] triangles = mesh.triangles;
                 Vector3[] pointsmesh = mesh.vertices;

                 // get all edges
                  Dictionary<string, KeyValuePair<int, int>> edges = new Dictionary<string, KeyValuePair<int, int>>();

                  // Triangle (a,b,c) yields the edges a-b, b-c and c-a, because the index
                  // expression wraps e = 2 back to i.
                  for (int i = 0; i < triangles.Length; i += 3)
                    {
                     // for each triangle, add its edges
                     for (int e = 0; e < 3; e++)
                    {
                       int vert1 = triangles[i + e];
                       int vert2 = triangles[i + e + 1 > i + 2 ? i : i + e + 1];
                       // Keying by min:max makes a-b and b-a the same edge, so an edge shared by
                       // two triangles is added and then removed. In the fan (0,1,2), (0,2,3),
                       // edge 0:2 cancels, leaving 0-1, 1-2, 2-3 and 3-0.
                       string edge = Mathf.Min(vert1, vert2).ToString() + ":" + Mathf.Max(vert1, vert2);
                       // if edge already exists then remove, if not then add
                       if (edges.ContainsKey(edge))
                       {
                           edges.Remove(edge);
                       } else edges.Add(edge, new KeyValuePair<int, int>(vert1, vert2));
                   }
                }

                    // next: peak out yer nearest vertex and continue until close path

                     // to make sure inner hole paths are searched - create a list filled with edges
                     Dictionary<int, int> holeCheck = new Dictionary<int, int>();
                     // Maps each remaining edge's first vertex to its second in triangle winding
                     // order, giving 0→1, 1→2, 2→3 and 3→0 for the fan above. If two edges start
                     // at one vertex, only the first is kept.
                     foreach (KeyValuePair<int, int> ed in edges.Values)
                     {
                          if (!holeCheck.ContainsKey(ed.Key)) holeCheck.Add(ed.Key, ed.Value);
                       }

                    PolygonCollider2D pCollider = go.GetComponent<PolygonCollider2D>();
                    pCollider.pathCount = 0; // reset paths
					int start = 0; // start of hole
             int holecounter = start; // hole counter
              int holeMarker = holecounter; // to be able to walk back ..

             List<Vector2> newColliderVertices = new List<Vector2>();

            // Each loop follows holeCheck from start back to start and stores the visited points
            // as one path, so the fan example gives the single path 0,1,2,3. The next loop starts
            // at holeMarker+1 if that vertex has an entry, and otherwise the walk ends. A vertex
            // missing from holeCheck makes the lookup throw KeyNotFoundException.
            while (true)
            {
              // save current point
              newColliderVertices.Add(pointsmesh[holecounter]);

             // walk to next point
             holecounter = holeCheck[holecounter];

              // make sure we dont walk back up..
              if (holecounter > holeMarker) holeMarker = holecounter;

              // when loop is closed set path
              if (holecounter == start)
                {
                      // if there are any remaining entries step to next and restart
                      pCollider.pathCount++;
                      // Path points are the centered local vertices, not world positions.
                      pCollider.SetPath(pCollider.pathCount - 1, newColliderVertices.ToArray());
                      newColliderVertices.Clear();

                      if (!holeCheck.ContainsKey(holeMarker + 1)) break;
                      else holecounter = holeMarker + 1; start = holecounter;

                  }
           }
        // set mesh
        Mesh newMesh = pCollider.CreateMesh(true, true);
        // The renderer now shows the mesh built from the collider paths, and the VertexHelper mesh
        // is destroyed once meshFilter holds the replacement.
        meshFilter.mesh = newMesh;
        Destroy(mesh);
			
			 
			

	
			// Zpos gets the centroid, which also becomes the object's position below. Zrot starts
			// at 0 and Zblend at the fill's alpha.
			cam.GetComponent<normal>().Zpos.Add(new Vector2(pivotPos.x,pivotPos.y));
			cam.GetComponent<normal>().Zrot.Add(0f);
			cam.GetComponent<normal>().Zblend.Add(go.GetComponent<MeshRenderer>().material.color.a);
			// Moving the object to pivotPos puts the centered vertices back at their original
			// world positions.
			go.transform.position = pivotPos;
			go.AddComponent<LineRenderer>();
			// A new LineRenderer has two positions by default, so these two calls set positions 0
			// and 1, both to the pivot.
			go.GetComponent<LineRenderer>().SetPosition(go.GetComponent<LineRenderer>().positionCount - 2, go.transform.position);
			go.GetComponent<LineRenderer>().SetPosition(go.GetComponent<LineRenderer>().positionCount - 1, go.transform.position);
			// One below the lowest segment order (WeAre[0] after sorting), so the fill draws
			// behind the outlines; segments at 5 and 7 give 4.
			go.GetComponent<MeshRenderer>().sortingOrder = clicked.GetComponent<VectorPartDrag>().WeAre[0].GetComponent<LineRenderer>().sortingOrder - 1;
			Levl =  go.GetComponent<MeshRenderer>().sortingOrder;
			cam.GetComponent<normal>().Zlev.Add(Levl);
			// A sum of two draws from 0 to 9,899,999, so values run from 0 to 19,799,998, and
			// names are not checked for repeats.
			int randomName = UnityEngine.Random.Range(0, 9900000) + UnityEngine.Random.Range(0, 9900000);
			 Zname = "fill-" + randomName;
			cam.GetComponent<normal>().Zname.Add(Zname);
			cam.GetComponent<normal>().Zobj.Add(go.gameObject);
			cam.GetComponent<normal>().line.SetActive(false);
			}
		}
		
		
		public void groupUs()
		{
				   // An empty selection leaves everything untouched.
				   if (zomb.GetComponent<addsel>().selectedUnits.Count >0)
		   {
			   mustafa = 0;
			
		   // mustafa and pookie are both set to 0 just before their checks, so a non-empty
		   // selection always reaches the append below.
		   if (mustafa >= 0)
		   {
			sigment.Clear();
				pookie = 0;
				for(int i = 0; i < cam.GetComponent<normal>().Zal.Count;i++)
				{
				}
				
			if(pookie == 0)
		{
			// Only Zal grows here; none of the other lists that kaka keeps aligned with it get an
			// entry.
			cam.GetComponent<normal>().Zal.Add(new List<Vector2>());
			for (int i = 0; i < zomb.GetComponent<addsel>().selectedUnits.Count; i++)
			{
				// Like kaka, this takes each unit's last point and then the one before it, but in
				// selection order, unsorted.
				Vector2 lastPoint = zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1);
				Vector2 prevPoint = zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2);
					
					cam.GetComponent<normal>().Zal[cam.GetComponent<normal>().Zal.Count-1].Add(lastPoint);
					cam.GetComponent<normal>().Zal[cam.GetComponent<normal>().Zal.Count-1].Add(prevPoint);
			}
		}
		   }
		   }
		}

		/// <summary>
		/// Orders ascending by LineRenderer.sortingOrder, so every object compared must have a
		/// LineRenderer. Equal orders compare as 0, and List.Sort does not keep their original
		/// order.
		/// </summary>
		private class sort : IComparer<GameObject>
		{
			int IComparer<GameObject>.Compare(GameObject objA, GameObject objB)
			{
				int orderA = objA.GetComponent<LineRenderer>().sortingOrder;
				int orderB = objB.GetComponent<LineRenderer>().sortingOrder;
				return orderA.CompareTo(orderB);
			}
		}
}
