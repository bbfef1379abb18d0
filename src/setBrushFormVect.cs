/*
 * Cycles through the Brushes sprites for the vector brush. Each sprite is paired by index with an
 * entry in a, which becomes the cap vertex count of relict's LineRenderer, so a needs at least as
 * many entries as Brushes.
 */
using UnityEngine;
using UnityEngine.UI;

public class setBrushFormVect : MonoBehaviour
{
    public int switcherBF;
    public GameObject cam;
    public int brushNum;
    public GameObject eraser;
    public GameObject brushGhost;
    public Sprite[] Brushes;
    public GameObject relict;
    public int[] a;
    void Start()
    {
        // Start only shows sprite 1 and leaves switcherBF unchanged, so the first press moves to
        // switcherBF + 1.
        brushGhost.GetComponent<Image>().sprite = Brushes[1];
    }
    public void kakahulya()
    {
        switcherBF++;
        if (switcherBF == Brushes.Length)
        {
            switcherBF = 0;
        }
        brushGhost.GetComponent<Image>().sprite = Brushes[switcherBF];
        relict.GetComponent<LineRenderer>().numCapVertices = a[switcherBF];
    }
}
