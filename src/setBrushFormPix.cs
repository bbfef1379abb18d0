/*
 * Cycles through the Brushes sprites. The chosen sprite is shown on brushGhost, its index goes to
 * Paint.brushNum on the camera, and the eraser is reset on every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class setBrushFormPix : MonoBehaviour
{
    public int switcherBF;
    public GameObject cam;
    public int brushNum;
    public GameObject eraser;
    public GameObject brushGhost;
    public Sprite[] Brushes;
    /// <summary>
    /// Start shows sprite 6, sets the counter to 7 and advances once. The brush in effect is
    /// therefore index 8, or 0 when Brushes has exactly 8 entries.
    /// </summary>
    void Start()
    {
        brushGhost.GetComponent<Image>().sprite = Brushes[6];
        switcherBF = 7;
        kakahulya();
    }
    public void kakahulya()
    {
        switcherBF++;
        if (switcherBF == Brushes.Length)
        {
            switcherBF=0;
        }
        brushGhost.GetComponent<Image>().sprite = Brushes[switcherBF];
        cam.GetComponent<Paint>().brushNum=switcherBF;
        eraser.GetComponent<sterkapix>().ResetEraser();
    }
}
