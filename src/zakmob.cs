/*
 * Hides the GameObject assigned to mypdl each time vkl is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class zakmob : MonoBehaviour
{
    public GameObject mypdl;

	// Use this for initialization
	void Start ()
    {

    }

    public void vkl()
    {
                mypdl.SetActive(false);
    }
}
