using UnityEngine;

/// <summary>
/// Closes the save splash; hides the object without destroying it.
/// </summary>
public class CancelSave : MonoBehaviour
{
    public GameObject mySplash;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void hideSplash()
    {
        mySplash.SetActive(false);
    }
}
