/*
 * Hides the splash object at Start. showSplash makes it active again when called.
 */
using UnityEngine;

public class showSaveSplash : MonoBehaviour
{
    public GameObject mySplash;
    void Start()
    {
        mySplash.SetActive(false);
    }

    void Update()
    {
        
    }
    public void showSplash()
    {
        mySplash.SetActive(true);
    }
}
