using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resets normal.diblota and sets normal.perepih to this button's inspector value sa.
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
    }
}
