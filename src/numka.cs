using UnityEngine;

public class numka : MonoBehaviour
{
    /// <summary>
    /// Reset to 1 in Start, so a value set in the Inspector is overwritten.
    /// </summary>
    public int numa;
    // Start is called before the first frame update
    void Start()
    {
        numa=1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
