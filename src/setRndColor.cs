/*
 * Button handler that copies its configured vval into normal.randColor on the camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class setRndColor : MonoBehaviour
{
    public GameObject cam;
    public int vval;
    void Start()
    {
        
    }

    public void setRnd()
    {
        cam.GetComponent<normal>().randColor = vval;
    }
}
