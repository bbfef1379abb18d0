using UnityEngine;
using UnityEngine.UI;

public class hidePududu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	 void Update () {
		// Checked every frame: the image is hidden while the rect height is under 21.
		if(GetComponent<RectTransform>().rect.height<21){
			GetComponent<Image>().enabled=false;
		}else{
			GetComponent<Image>().enabled=true;
		}
		
		
		
	}
}
