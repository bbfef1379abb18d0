/*
 * onn switches normal to mode 400, sets zomb's RotateObj scaleOon to 0 so drags rotate, and then
 * calls activateCliders.
 */
using UnityEngine;

public class roton : MonoBehaviour
{
    public Camera myCam;
    public GameObject zomb,doska;
    private void Start()
    {
        myCam = Camera.main;
    }
    public void onn()
    {
        // In mode 5, Deselect runs before switching to mode 400.
        if (myCam.GetComponent<normal>().mode == 5)
        {
            doska.GetComponent<doska>().Deselect();
        }
            myCam.GetComponent<normal>().mode = 400;
        zomb.GetComponent<RotateObj>().scaleOon = 0f;
        myCam.GetComponent<normal>().activateCliders();
    }

}
