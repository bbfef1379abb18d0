using UnityEngine;
using UnityEngine.SceneManagement;


public class switchSwicher : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
    // The panel is hidden each time this object starts.
    GetComponent<showhidepanel> ().HidePanel();
	}
}
