/*
 * Drives a fill object built from a loop of lines. It hands mouse clicks to a drag tool, tracks
 * selection state, keeps a per-object undo stack of transforms, matches the object against stored
 * polygons and sets its sorting order. A selection runs StartSel, then Manipulate, which records
 * the transform and parents the object to collector, then ExitSel, which detaches it. The object's
 * LineRenderer keeps its last two points on the object's position, so code that reads line
 * endpoints can treat the fill like a line. Most shared state is read from the normal component on
 * the main camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using EasyPeasyFirstPersonController;
using System.Linq;

public class mama : MonoBehaviour
{
    public GameObject btnDrag;
    public GameObject totta;
    /// <summary>
    /// Holds the per-polygon match counts written by MyPosInList.
    /// </summary>
    public List<int> srub = new List<int>();
    /// <summary>
    /// Index into normal.Zal of the best-matching polygon; it stays -1 until MyPosInList runs with
    /// a non-empty Zal.
    /// </summary>
    public int ListPos = -1;
    public VertexHelper vh;
    public List<Vector2> vertices2D = new List<Vector2>();   
    GameObject[] respawns;
    public int amm, sam;
    public GameObject cam;
    public GameObject collector;
    public int imSelected;
    public Vector3[] verticess;
    public string myname;
    public List<Vector3> Sx;
    public int sampo;
    /// <summary>
    /// Cached position, refreshed at Start, at deselection and before each recorded manipulation.
    /// </summary>
    public Vector3 pisi;

    /// <summary>
    /// The five undo lists grow and shrink together, one entry per Manipulate, so the same index
    /// describes one step.
    /// </summary>
    public List<Vector3> undoZalPos = new List<Vector3>();
    public List<Vector3> undoZalScale = new List<Vector3>();
    public List<float> undoZalRot = new List<float>();
    public List<float> undoZalBlend = new List<float>();
    public List<int> UndoRoll = new List<int>();
    public int UnderSel, ForceSel;

    /// <summary>
    /// Drops the undo history but, unlike reset, keeps the selection flags.
    /// </summary>
    public void killUndo()
    {
        undoZalPos.Clear();
        undoZalScale.Clear();
        undoZalRot.Clear();
        undoZalBlend.Clear();
        UndoRoll.Clear();
    }
    public void reset()
    {
        imSelected = 0;
        UnderSel = 0;
        ForceSel = 0;
        undoZalPos.Clear();
        undoZalScale.Clear();
        undoZalRot.Clear();
        undoZalBlend.Clear();
        UndoRoll.Clear();
    }

    void Start()
    {        
        // btnDrag is found through the camera's normal.line, so that object must exist when Start
        // runs.
        cam = Camera.main.gameObject;
        btnDrag = cam.GetComponent<normal>().line.GetComponent<myLine>().btnDrag;
        pisi = gameObject.transform.position;
    }

    public void OnMouseEnter()
    {

    }
    public void OnMouseDown()
    {
        if (cam.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count == 0 && cam.GetComponent<normal>().mode != 14 )
        {
        }          
    }
    public void OnMouseUp()
    {          
        // Releasing the mouse on the fill hands it to VectorPartDrag only when nothing is selected
        // and the mode is 14, 400 or 4.
        if (cam.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.Count == 0)
        {
            if (cam.GetComponent<normal>().mode == 14 || cam.GetComponent<normal>().mode == 400 || cam.GetComponent<normal>().mode == 4)
            {                
                cam.GetComponent<normal>().kabuzzha = 1;
                    btnDrag.GetComponent<VectorPartDrag>().clicked = gameObject;
                btnDrag.GetComponent<VectorPartDrag>().PickClicked();
            }
        }
    }

    public void mynuminlist() 
    {

    }
    public void deletto()
    {
        int sam = cam.GetComponent<normal>().Zname.IndexOf(myname);
        gameObject.SetActive(false);
    }
    public void MyPosInList()
    {
        srub.Clear();
        if (cam.GetComponent<normal>().Zal.Count > 0)
        {
            // For each stored polygon, counts every pair of an equal collider point and polygon
            // point, so a repeated point counts more than once. For example, counts [3,5,5] give
            // ListPos 1, the first maximum.
            for (int i=0; i< cam.GetComponent<normal>().Zal.Count; i++)
            {
                int matches = 0; 
                for (int y=0; y< cam.GetComponent<normal>().Zal[i].Count; y++)
                {
                    for (int u=0; u< gameObject.GetComponent<PolygonCollider2D>().points.Length; u++)
                    {
                        if (gameObject.GetComponent<PolygonCollider2D>().points[u].x == cam.GetComponent<normal>().Zal[i][y].x && gameObject.GetComponent<PolygonCollider2D>().points[u].y == cam.GetComponent<normal>().Zal[i][y].y)
                        {
                            matches++;
                        }
                    }
                }
                srub.Add(matches);                            
            }
            ListPos = srub.IndexOf(srub.Max());
        }
    }

    public void StartSel()
    {
        if (imSelected == 0)
        {
            imSelected = 1;
            // Places both final line points on the object's position, leaving a zero-length line
            // there.
            gameObject.GetComponent<LineRenderer>().SetPosition(gameObject.GetComponent<LineRenderer>().positionCount - 2, gameObject.transform.position);
            gameObject.GetComponent<LineRenderer>().SetPosition(gameObject.GetComponent<LineRenderer>().positionCount - 1, gameObject.transform.position);

            // In mode 400, ForceSel makes Update parent the object to the selector once the
            // selector is placed.
            if (cam.GetComponent<normal>().mode == 400)
            {
                ForceSel = 1;
            }
        }
    }

    public void ExitSel()
    {
        ForceSel = 0;
        UnderSel = 0;
        gameObject.transform.parent = null;
        imSelected = 0;
        // sampo makes the next Update realign the line points with the new position.
        sampo = 1;
        pisi = gameObject.transform.position;
        
    }

    public void Undo()
    {
        if (UndoRoll.Count > 0)
        {
            // Only the newest entry is restored, and only when its stamp equals normal.synhroUndi,
            // so objects that recorded nothing for that step stay where they are.
            if (UndoRoll[UndoRoll.Count - 1] == cam.GetComponent<normal>().synhroUndi)
            {
                transform.position = undoZalPos[undoZalPos.Count - 1];
                transform.localScale = undoZalScale[undoZalScale.Count - 1];
                transform.transform.eulerAngles = new Vector3(0, 0, undoZalRot[undoZalRot.Count - 1]);
                UndoRoll.RemoveAt(UndoRoll.Count - 1);
                undoZalPos.RemoveAt(undoZalPos.Count - 1);
                undoZalScale.RemoveAt(undoZalScale.Count - 1);
                undoZalRot.RemoveAt(undoZalRot.Count - 1);                
                // undoZalBlend is popped to keep the five lists aligned; its value is not applied
                // here.
                undoZalBlend.RemoveAt(undoZalBlend.Count - 1);
            }
        }
    }
    public void Manipulate()
    {
        if (imSelected == 1)
        {
            if (cam.GetComponent<normal>().selector.GetComponent<addsel>().selectedUnits.IndexOf(gameObject) >= 0)
            {
                // Detaching first makes localScale the object's own scale rather than a scale
                // relative to a parent.
                gameObject.transform.parent = null;
                undoZalPos.Add(GetComponent<mama>().transform.position);
                undoZalScale.Add(GetComponent<mama>().transform.localScale);
                undoZalRot.Add(GetComponent<mama>().transform.eulerAngles.z);
                undoZalBlend.Add(GetComponent<MeshRenderer>().material.color.a);
                // This stamp ties the entry to the current synhroUndi value, which Undo compares
                // against.
                UndoRoll.Add(cam.GetComponent<normal>().synhroUndi);
                pisi = gameObject.transform.position;
                gameObject.transform.parent = collector.transform;
                UnderSel = 1;
            }
        }
    }         
    void Update()
    {
        if (ForceSel == 1)
        {
            // Waits, frame by frame, until the selector's position is above -1000 on both axes.
            if (cam.GetComponent<normal>().selector.transform.position.x > -1000 && cam.GetComponent<normal>().selector.transform.position.y > -1000)
            {
                ForceSel = 0;
                // StartSel changes nothing while imSelected is already 1; the parenting below
                // still runs.
                StartSel();
                gameObject.transform.parent = cam.GetComponent<normal>().selector.transform;
            }            
        }
        // sam flips to 1 once a MeshFilter is present and is not cleared anywhere in this class.
        if (sam == 0)
        {
            if (gameObject.GetComponent<MeshFilter>() != null)
            {
                sam = 1;
            }
        }        

        if (sampo > 0)
        {
            sampo = 0;
            // Runs once after ExitSel, moving both line points to where the object was released.
            gameObject.GetComponent<LineRenderer>().SetPosition(gameObject.GetComponent<LineRenderer>().positionCount - 2, gameObject.transform.position);
            gameObject.GetComponent<LineRenderer>().SetPosition(gameObject.GetComponent<LineRenderer>().positionCount - 1, gameObject.transform.position);
        }
    }
    public void setLvl()
    {
        respawns = GameObject.FindGameObjectsWithTag("line");

        for (int i = 0; i < respawns.Length; i++)
        {
            if (respawns[i].GetComponent<LineRenderer>() != null)
            {
                Vector2 lastPoint;
                Vector2 prevPoint;
                lastPoint = (Vector2)respawns[i].GetComponent<LineRenderer>().GetPosition(respawns[i].GetComponent<LineRenderer>().positionCount - 1);
                prevPoint = (Vector2)respawns[i].GetComponent<LineRenderer>().GetPosition(respawns[i].GetComponent<LineRenderer>().positionCount - 2);
                // A line touching the collider's first point sets the draw order to that line's
                // sibling index. If several lines match, the last one found in the array wins.
                if (lastPoint == gameObject.GetComponent<PolygonCollider2D>().points[0] || prevPoint == gameObject.GetComponent<PolygonCollider2D>().points[0])
                {
                    gameObject.GetComponent<MeshRenderer>().sortingOrder = respawns[i].transform.GetSiblingIndex();
                }
            }
        }
    }    
}
