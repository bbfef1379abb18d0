using UnityEngine;

public class resetMee : MonoBehaviour
{

    public int isonme;
    // Start is called before the first frame update
    void Start()
    {
        isonme = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }





    /// <summary>
    /// Sets a flag that stays at 1. Nothing in this class clears it after Start.
    /// </summary>
    public void bebezha()
    {
        isonme = 1;
    }
}
