using UnityEngine;

public class hideOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Start runs once, so the object stays visible when it is enabled later.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
