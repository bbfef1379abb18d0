/*
 * Starts and stops playback on normal through the button's playM, where vval 1 means play. With
 * autosave on and undo entries present, playM saves first and sets soap. Update then counts frames
 * before starting playback. Stopping shows the play button, clears and reprints the frame, and
 * resets the next-frame settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class play : MonoBehaviour
{
    public GameObject cam;
    public GameObject pplay;
    public GameObject sstop;

    public int vval;


    public Toggle AutoSaveTgl;

    public int soap;
    // Start is called before the first frame update
    void Start()
    {
        soap = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (soap > 0 && vval == 1)
        {
            soap++;
            // soap is 1 after the save, so playback starts on the 14th Update call.
            if (soap == 15)
            {
                cam.GetComponent<normal>().playM = vval;
                soap = 0;
                pplay.SetActive(false);
                sstop.SetActive(true);
            }
        }
    }





    public void playM()
    {
        if (vval == 1)
        {
            if (AutoSaveTgl.isOn == true)
            {
                if (cam.GetComponent<normal>().undcnt.Count > 0)
                {

                    cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
                    soap = 1;
                    // Returns so the buttons stay unchanged until Update switches them.
                    return;

                }
                else
                {
                    soap = 0;
                    cam.GetComponent<normal>().playM = vval;

                }
            }
            else
            {
                soap = 0;
                cam.GetComponent<normal>().playM = vval;
            }
        }
        else
        {
            cam.GetComponent<normal>().playM = vval;
        }

        if (cam.GetComponent<normal>().playM == 1)
        {
            pplay.SetActive(false);
            sstop.SetActive(true);
        }
        else
        {
            pplay.SetActive(true);
            sstop.SetActive(false);
            // Stopping clears, then reprints the current frame before resetting the next-frame
            // values.
            cam.GetComponent<normal>().allremove();
            cam.GetComponent<normal>().PrintFrame();
            cam.GetComponent<normal>().NFopType = 0;
            cam.GetComponent<normal>().NextFramePrint = 1;


        }



    }
}
