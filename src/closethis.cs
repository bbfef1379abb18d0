using UnityEngine;

public class closethis : MonoBehaviour
{
    public GameObject pnl;
    // Start is called before the first frame update
    void Start()
    {
        // The panel always starts hidden, whatever its state in the scene.
        pnl.SetActive(false);
    }

    public void bee(){
        pnl.SetActive(false);
    }
}
