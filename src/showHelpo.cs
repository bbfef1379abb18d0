/*
 * Button handler that activates the help splash object assigned to helpSplasho.
 */
using UnityEngine;

public class showHelpo : MonoBehaviour
{
    public GameObject helpSplasho;

    void Start()
    {
        
    }
    public void goShowHelp()
    {
        helpSplasho.SetActive(true);
    }
}
