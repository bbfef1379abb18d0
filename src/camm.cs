using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it only adds an empty component.
/// </summary>
public class camm : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
