using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resets normal.diblota, sets normal.perepih to this button's inspector value sa and goes back to
/// drawing (normal.mode 1).
/// </summary>
public class propuskline : MonoBehaviour
{
    public GameObject cam;
    public int sa;
    // Start is called before the first frame update
    void Start()
    {

    }



    public void Sasaka()
    {
        cam.GetComponent<normal>().diblota = 0;
        cam.GetComponent<normal>().perepih = sa;
        cam.GetComponent<normal>().mode = 1;
    }
}
