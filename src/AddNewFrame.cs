/*
 * Starts a new animation frame through the normal component on cam. With the auto-save toggle on
 * and a non-empty undcnt list, it saves first and lets Update call newFrame later; otherwise
 * newFrame runs at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddNewFrame : MonoBehaviour
{
    public GameObject cam;
    public Toggle AutoSaveTgl;
    public int soap;

    // Start is called before the first frame update
    void Start()
    {
        soap = 0;
    }

    public void zhaba()
    {
        if (AutoSaveTgl.isOn == true)
        {
            if (cam.GetComponent<normal>().undcnt.Count > 0)
            {
                cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
                soap = 1;

            }
            else
            {

                soap = 0;
                cam.GetComponent<normal>().newFrame();
            }
        }
        else
        {
            soap = 0;
            cam.GetComponent<normal>().newFrame();
        }
    }

    void Update()
    {
        // soap is 0 when idle; after a save it counts from 1 and reaches 15 on the 14th Update,
        // which runs newFrame once and returns soap to 0.
        if (soap > 0)
        {
            soap++;
            if (soap == 15)
            {
                soap = 0;
                cam.GetComponent<normal>().newFrame();
            }

        }
    }

}
