/*
 * Joins two selected lines end to start. kiki takes the last two points of every unit selected
 * through zomb's addsel and drops any point that already meets the end of another "line" object.
 * The first remaining last point and the first remaining second-to-last point are the open ends.
 * piska is the line that owns the open last point, and popka owns the open second-to-last point.
 * The change is first pushed onto the undo lists held by cam's normal component, and then piska's
 * last point is moved onto popka's second-to-last point.
 */
using System.Collections.Generic;
using System.Data.SqlTypes;
using UnityEngine;

public class loinlines : MonoBehaviour
{
    public GameObject cam;
    public GameObject zomb;
    Vector3 t, z, tz, zz;
    GameObject hit;
    GameObject[] respawns;
    /// <summary>
    /// Set by kiki to the selected line whose last point equals nossi[0]; this is the only line
    /// whose points are changed.
    /// </summary>
    public GameObject piska;
    /// <summary>
    /// Set by kiki to the selected line whose second-to-last point equals zado[0]; it only supplies
    /// the target position.
    /// </summary>
    public GameObject popka;
    List<Vector2> m_Points = new List<Vector2>();
    public List<Vector2> zae, cabi;
    public Vector3 nos, zad;
    /// <summary>
    /// Holds the last points of the selected lines, pruned by kiki down to those not touching
    /// another line.
    /// </summary>
    public List<Vector2> nossi;
    /// <summary>
    /// Holds the second-to-last points of the selected lines, pruned by kiki in the same passes as
    /// nossi.
    /// </summary>
    public List<Vector2> zado;
    // Start is called before the first frame update
    void Start()
    {        
        // The object starts inactive, but kiki can still be called directly on the component.
        gameObject.SetActive(false);
    }    
    
    public void kiki()
    {        
        // Both are cleared first, so a search with no match leaves them null and the final join is
        // skipped.
        piska = null; popka = null;                        
        nossi.Clear();
        zado.Clear();

        respawns = GameObject.FindGameObjectsWithTag("line");
        for (int i = 0; i < zomb.GetComponent<addsel>().selectedUnits.Count; i++)
        {
            nossi.Add((Vector2)zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1));
            zado.Add((Vector2)zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2));            
        }

        for (int i = 0; i < respawns.Length; i++)
        {
            Vector2 lineLast, linePrev;
            lineLast = (Vector2)respawns[i].GetComponent<LineRenderer>().GetPosition(respawns[i].GetComponent<LineRenderer>().positionCount - 1);
            linePrev = (Vector2)respawns[i].GetComponent<LineRenderer>().GetPosition(respawns[i].GetComponent<LineRenderer>().positionCount - 2);
            for (int y = 0; y < zomb.GetComponent<addsel>().selectedUnits.Count; y++)
            {
                Vector2 end;                
                end = (Vector2)zomb.GetComponent<addsel>().selectedUnits[y].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[y].GetComponent<LineRenderer>().positionCount - 1);
                // A selected line whose last point is another line's second-to-last point is
                // already joined, so that point leaves both lists. List.Remove drops only the
                // first equal entry and does nothing if there is none.
                if (end == linePrev)
                {
                    nossi.Remove(end);
                    zado.Remove(end);
                }
                end = (Vector2)zomb.GetComponent<addsel>().selectedUnits[y].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[y].GetComponent<LineRenderer>().positionCount - 2);
                // Likewise, a second-to-last point that equals another line's last point counts as
                // joined.
                if (end == lineLast)
                {
                    nossi.Remove(end);
                    zado.Remove(end);
                }
            }
        }

        for (int i = 0; i < zomb.GetComponent<addsel>().selectedUnits.Count; i++)
        {
            Vector2 lastPoint,prevPoint;
            lastPoint = (Vector2)zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 1);
            prevPoint = (Vector2)zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().GetPosition(zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<LineRenderer>().positionCount - 2);
            // nossi[0] and zado[0] are the earliest surviving open points in selection order. If
            // several units share that point, the last one reached in this loop is kept.
            if (nossi[0] == lastPoint) 
            {
                piska = zomb.GetComponent<addsel>().selectedUnits[i];
            }
            if (zado[0] == prevPoint)
            {
                popka = zomb.GetComponent<addsel>().selectedUnits[i];
            }
        }

        if (popka != null && piska != null) 
        {
            Vector3 prevPoint, lastPoint;
            prevPoint = piska.GetComponent<LineRenderer>().GetPosition(piska.GetComponent<LineRenderer>().positionCount - 2);
            lastPoint = piska.GetComponent<LineRenderer>().GetPosition(piska.GetComponent<LineRenderer>().positionCount - 1);
            //undo
            cam.GetComponent<normal>().undoPolygon.Add((Vector2)prevPoint);
            // Four undo points: the two points of piska plus two offset by sh. For example, sh 0.1
            // turns lastPoint (2,3) into (1.9,3.1), and the fourth point adds a further 0.02 to x.
            cam.GetComponent<normal>().undoPolygon.Add((Vector2)lastPoint);
            cam.GetComponent<normal>().undoPolygon.Add(new Vector2(lastPoint.x - cam.GetComponent<normal>().sh, lastPoint.y + cam.GetComponent<normal>().sh));
            cam.GetComponent<normal>().undoPolygon.Add(new Vector2(prevPoint.x + .02f - cam.GetComponent<normal>().sh, prevPoint.y + cam.GetComponent<normal>().sh));
            // Records one undo entry of type 3 that covers a single object, piska.
            cam.GetComponent<normal>().alldis.Add(piska);
            cam.GetComponent<normal>().undcnt.Add(1);
            cam.GetComponent<normal>().undtype.Add(3);          
            // The last point (1 from the end) is the one that moves, so undo puts it back.
            cam.GetComponent<normal>().undoPoints1.Add(lastPoint);
            cam.GetComponent<normal>().undoPolygonDots.Add(1);

            // The join itself: piska's last point takes popka's second-to-last position, so both
            // lines now share that point.
            piska.GetComponent<LineRenderer>().SetPosition(piska.GetComponent<LineRenderer>().positionCount - 1, popka.GetComponent<LineRenderer>().GetPosition(popka.GetComponent<LineRenderer>().positionCount - 2));
        }
    }  
}
