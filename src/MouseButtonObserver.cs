using UnityEngine;

/// <summary>
/// Both callbacks are empty, so attaching this component changes nothing.
/// </summary>
public class MouseButtonObserver : MonoBehaviour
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
