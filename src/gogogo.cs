/*
 * Leaves for the scene named bu. It saves first when autosave is on, there is undo history and
 * kadrovka is active, then waits a few frames before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gogogo : MonoBehaviour {
	public GameObject alertSplash;
	public string bu;
	public GameObject cam;
	public GameObject kadrovka;
	public Toggle AutoSaveTgl;
	// Use this for initialization
	
	public int soap;
	
	void Start () {
		soap=0;
	}
	
	// Update is called once per frame
	void Update () {
		// After a save, soap counts up once per frame; at 15, fourteen frames after being set to
		// 1, it resets and the scene is left.
		if(soap>0){
			soap++;
			if(soap==15){
				soap=0;
				GoToScene();
			}
		}
	}
	
	public void GoToScene(){
		// When normal's target is 1, an alert is shown and no scene loads.
		if (cam.GetComponent<normal>().target==1){
			alertSplash.SetActive(true);
			return;
		}
		SceneManager.LoadScene (bu);
	}
	public void samotyk(){
		if(AutoSaveTgl.isOn==true){
			if(cam.GetComponent<normal> ().undcnt.Count>0){
				if(kadrovka.activeInHierarchy==true){
					cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
					soap=1;
				}else{
					soap=0;
					GoToScene();
				}
			} else{
				soap=0;
				GoToScene();
			}
		}else{
			soap=0;
			GoToScene();
		}
	}
}
