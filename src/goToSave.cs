using UnityEngine;
using UnityEngine.SceneManagement;

public class goToSave : MonoBehaviour {

	public void goToSavee(){
		// Scene "senda" must be in the build's scene list to load.
		SceneManager.LoadScene("senda");
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
