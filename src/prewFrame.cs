/*
 * Toggles a view of the previous frame with pressa. trig alternates between 1 and 0. On 1, pf is
 * shown and normal clears and reprints the preview, but only when normal.io - 1 is at least 1. On
 * 0, pf is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class prewFrame : MonoBehaviour
{

    public int trig;
    public GameObject pf;
    public GameObject line;
    public GameObject main;
    public Material selMat;

    // Start is called before the first frame update
    void Start()
    {
        pf.SetActive(false);
    }

    public void pressa()
    {
        trig++;
        // With io at 1 or less, trig still becomes 1 but nothing is shown. The next press returns
        // it to 0.
        if (trig == 1 && main.GetComponent<normal>().io - 1 >= 1)
        {
            pf.SetActive(true);
            main.GetComponent<normal>().removePrew();
            main.GetComponent<normal>().PrintPrewFrame();

        }

        if (trig >= 2)
        {
            trig = 0;
        }
        if (trig == 0)
        {
            pf.SetActive(false);
        }
    }
}
