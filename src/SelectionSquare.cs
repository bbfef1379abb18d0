/*
 * Draws a drag-selection rectangle and sizes two selection volumes to match it. SelectUnits tells
 * a click from a hold by timing the mouse press. On a hold it calls DisplaySquare, which turns the
 * world point hit at press time back into a screen point. It then stretches the UI rectangle
 * between that point and the cursor. It also places and scales zomb (a 2D collider) and collector
 * (a 3D collider) over the same area, one unit in front of the camera. ResetSquare parks all three
 * at (-500,-500) and re-anchors the start point. Nothing here calls SelectUnits or ResetSquare, so
 * another component has to drive them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectionSquare : MonoBehaviour
{

    private void Start()
    {
        mimisassa = 0;
    }
    /// <summary>
    /// Does nothing while the collector's dragger.abu equals 1. Otherwise it moves the square, zomb
    /// and collector to (-500,-500), which is off the usual screen area. It then re-seeds the drag
    /// start from whatever lies under the cursor.
    /// </summary>
    public void ResetSquare()
    {
        if (collector.GetComponent<dragger>().abu != 1)
        {
            selectionSquareTrans.position = new Vector2(-500, -500);
            zomb.transform.position = new Vector3(-500, -500, 0);
            collector.transform.position = new Vector3(-500, -500, 0);
            RaycastHit hitInfo;
            Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            // Raycasts up to 200 units against layer mask 1, the Default layer only. On a miss,
            // squareStartPos keeps its previous value.
            if (Physics.Raycast(ray, out hitInfo, 200, 1))
            {
                squareStartPos = hitInfo.point;
            }
            // The screen corner is derived from the world hit point rather than stored directly.
            // This lets it follow the world when the camera moves or zooms.
            squareStartScreen = cam.GetComponent<Camera>().WorldToScreenPoint(squareStartPos);
        }

    }
    public int mimisassa;
    public GameObject dello;
    public GameObject muchi;
    void Update()
    {
        // Works as a short frame timer. Start sets it to 0, so it stays idle until other code
        // raises it. Once it is above zero, it counts up once per frame and drops back to 0 when
        // it reaches 10.
        if (mimisassa > 0)
        {
            mimisassa++;
            if (mimisassa == 10)
            {
                mimisassa = 0;
            }
        }
    }

    public GameObject trigg;
    public bool isClicking;
    public bool isHoldingDown;
    public float sizeX;
    public float sizeY;
    public Vector3 shiX;
    public Vector3 shiY;
    public Vector3 aa;
    public Vector3 middle;
    public GameObject tolst;
    public GameObject blendamed;
    public Vector3 squareStartScreen;
    public GameObject collector;
    public Slider zoom;
    public int a;
    public List<GameObject> selectedUnits = new List<GameObject>();
    public float delay = 0.3f;
    public GameObject zomb;
    public GameObject cam;
    public GameObject[] allUnits;
    public RectTransform selectionSquareTrans;
    public Transform sphere1;
    public Transform sphere2;
    public Transform sphere3;
    public Transform sphere4;
    public Material normalMaterial;
    public Material highlightMaterial;
    public Material selectedMaterial;
    private GameObject highlightThisUnit;
    public float clickTime;
    public Vector3 squareStartPos;
    public Vector3 squareEndPos;
    public bool hasCreatedSquare;
    public Vector3 TL;
    public Vector3 TR;
    public Vector3 BL;
    public Vector3 BR;
    /// <summary>
    /// Both flags are cleared at the start of each call, so they only describe the current frame.
    /// For example, with a press at t=1.0 and the default delay of 0.3, a release at 1.2 (0.2 ≤
    /// 0.3) is a click. Still holding at 1.4 (0.4 &gt; 0.3) is a hold, and that is what draws the
    /// square.
    /// </summary>
    public void SelectUnits()
    {
        isClicking = false;
        isHoldingDown = false;
        if (Input.GetMouseButtonDown(0))
        {
            clickTime = Time.time;

            RaycastHit hitInfo;
            Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hitInfo, 200, 1))
            {
                squareStartPos = hitInfo.point;
            }
        }
        if (Input.GetMouseButtonUp(0) && (Time.time - clickTime) <= delay)
        {
            isClicking = true;
            // A short click also zeroes normal.gruopClipboard on the camera.
            cam.GetComponent<normal>().gruopClipboard = 0;
        }
        if (Input.GetMouseButton(0) && (Time.time - clickTime) > delay)
        {
            isHoldingDown = true;
        }
        if (isHoldingDown == true)
        {

            // If a UI object is selected, the square is drawn only when that object is none of
            // dello, tolst or blendamed and has no setcolor or zina component. This keeps drags on
            // those controls from also drawing a selection. With nothing selected, drawing goes
            // ahead.
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                if (EventSystem.current.currentSelectedGameObject != dello && EventSystem.current.currentSelectedGameObject != tolst && EventSystem.current.currentSelectedGameObject.GetComponent<setcolor>() == null && EventSystem.current.currentSelectedGameObject != blendamed && EventSystem.current.currentSelectedGameObject.GetComponent<zina>() == null)
                {
                    squareEndPos = Input.mousePosition;
                    DisplaySquare();

                }
            }
            else
            {
                squareEndPos = Input.mousePosition;
                DisplaySquare();
            }

        }

    }
    void DisplaySquare()
    {
        // With more than one touch, everything is parked off-screen and the method returns before
        // hasCreatedSquare is set. Multi-touch gestures therefore never draw a square.
        if (Input.touchCount > 1)
        {
            selectionSquareTrans.position = new Vector2(-500, -500);
            zomb.transform.position = new Vector3(-500, -500, 0);

            collector.transform.position = new Vector3(-500, -500, 0);

            return;
        }
        // The zomb and collector colliders are switched off during the drag only while vectPixel.a
        // is 0.
        if (trigg.GetComponent<vectPixel>().a == 0)
        {
            zomb.GetComponent<BoxCollider2D>().enabled = false;
            collector.GetComponent<BoxCollider>().enabled = false;
        }
        GetComponent<Paint>().mpx = (int)Input.mousePosition.x;
        GetComponent<Paint>().mpy = (int)Input.mousePosition.y;
        // The start corner is recomputed from the world point on every draw, and z is fixed at 10.
        squareStartScreen = cam.GetComponent<Camera>().WorldToScreenPoint(squareStartPos);
        squareStartScreen.z = 10f;
        // Example: a start of (100,200) and a cursor at (300,50) give a centre of (200,125) and a
        // size of 200 by 150.
        middle = (squareStartScreen + squareEndPos) / 2;
        selectionSquareTrans.position = middle;

        sizeX = Mathf.Abs((squareStartScreen.x - squareEndPos.x));
        sizeY = Mathf.Abs((squareStartScreen.y - squareEndPos.y));

        // In mode 5 the UI rectangle keeps its old size and zomb is not re-centred. Zomb and
        // collector are still rescaled below, so collector takes zomb's earlier position.
        if (GetComponent<normal>().mode != 5)
        {
            selectionSquareTrans.sizeDelta = new Vector2(sizeX, sizeY);
            // Zomb sits on the camera ray through the rectangle centre, one unit out, with z then
            // forced to -0.2.
            zomb.transform.position = Camera.main.ScreenPointToRay(selectionSquareTrans.position).GetPoint(1);
            zomb.transform.position = new Vector3(zomb.transform.position.x, zomb.transform.position.y, -.2f);
        }
        // Both screen corners are mapped to points one unit along their camera rays. Their
        // difference is the rectangle's width and height in world units at that depth, and those
        // become the scale of zomb and collector.
        shiX = Camera.main.ScreenPointToRay(new Vector2(squareStartScreen.x, squareStartScreen.y)).GetPoint(1);
        shiY = Camera.main.ScreenPointToRay(new Vector2(squareEndPos.x, squareEndPos.y)).GetPoint(1);
        aa = shiX - shiY;
        zomb.transform.localScale = new Vector3(Mathf.Abs(aa.x), Mathf.Abs(aa.y), -.2f);

        collector.transform.localScale = new Vector3(Mathf.Abs(aa.x), Mathf.Abs(aa.y), 1);
        collector.transform.position = new Vector3((zomb.transform.position.x), zomb.transform.position.y, 0f);


        hasCreatedSquare = true;

    }
}
