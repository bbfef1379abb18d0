using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks a brush for Paint and lets the eraser control update through ResetEraser.
/// </summary>
public class brush : MonoBehaviour
{
    public GameObject cam;
    public int brushNum;
    public GameObject eraser;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void setbrush()
    {
        cam.GetComponent<Paint>().brushNum = brushNum;
        // Runs after brushNum is set, so ResetEraser already sees the new brush.
        eraser.GetComponent<sterkapix>().ResetEraser();
    }
}
