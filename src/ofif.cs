using UnityEngine;

public class ofif : MonoBehaviour
{
    public GameObject cam;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Turns the automatico toggle off only while Tthumba is 1; otherwise it does nothing.
    /// </summary>
    public void tobik()
    {
        if (cam.GetComponent<normal>().Tthumba==1)
        {
            cam.GetComponent<normal>().automatico.isOn=false;
        }
    }
}
