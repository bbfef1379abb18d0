/*
 * Gives a line renderer its sorting order, and on mouse input either moves two handle objects onto
 * its last two points or hands the line to a drag tool, depending on the mode held by the normal
 * component.
 */
using UnityEngine;

public class myLine : MonoBehaviour
{
    public GameObject norma;
    public GameObject poa;
    public GameObject pob;
    public GameObject papa;
    public GameObject btnDrag;
    public int onme;
    public int lama; //0-нет 1-да
    public int myindx;
    // Start is called before the first frame update
    void Start()
    {
        if (this.gameObject.tag == "line")
        {
            this.gameObject.transform.parent = papa.transform;
        }

        // With lama 0, if maxObj is 5, the line gets order 6 and the shared counter rises to 6.
        if (lama == 0)
        {
            GetComponent<LineRenderer>().sortingOrder = norma.GetComponent<normal>().maxObj + 1;
            norma.GetComponent<normal>().maxObj = GetComponent<LineRenderer>().sortingOrder;
            myindx = GetComponent<LineRenderer>().sortingOrder;
        }
        else
        {
            GetComponent<LineRenderer>().sortingOrder = myindx;
        }

        // These tag checks run last and override the order set above, so a dog line with myindx 6
        // gets 20006.
        if (this.gameObject.tag == "dog")
        {
            GetComponent<LineRenderer>().sortingOrder = myindx + 20000;
        }

        if (this.gameObject.tag == "prew")
        {
            GetComponent<LineRenderer>().sortingOrder = 1;
        }
        

        onme = 0;
    }

    public void OnMouseDown()
    {
        norma.GetComponent<normal>().kabuzzha = 1;
        onme = 1;
        // Handles move only while neither is held and mode is 3; the line needs at least two
        // points.
        if ((poa.GetComponent<drag1>().imon == 0) && (pob.GetComponent<drag2>().imon == 0) && norma.GetComponent<normal>().mode == 3)
        {
            if (this.gameObject.activeInHierarchy)
            {
                    poa.transform.position = GetComponent<LineRenderer>().GetPosition(GetComponent<LineRenderer>().positionCount - 2);
                    poa.GetComponent<drag1>().linni = this.gameObject;

                    pob.transform.position = GetComponent<LineRenderer>().GetPosition(GetComponent<LineRenderer>().positionCount - 1);
                    pob.GetComponent<drag2>().linni = this.gameObject;
            }
        }
    }

    public void OnMouseExit()
    {
        onme = 0;
        norma.GetComponent<normal>().kabuzzha = 0;
    }

    public void OnMouseUp()
    {
        // The released line is stored as clicked before PickClicked runs.
        if (norma.GetComponent<normal>().mode == 14 || norma.GetComponent<normal>().mode == 400 || norma.GetComponent<normal>().mode == 4)
        {
            btnDrag.GetComponent<VectorPartDrag>().clicked = this.gameObject;
            btnDrag.GetComponent<VectorPartDrag>().PickClicked();
        }

    }
}
