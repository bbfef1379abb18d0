using UnityEngine;
using UnityEngine.UI;

public class generateRandomName : MonoBehaviour {
	public InputField targetText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void randomTitle(){
		// Each draw is 0 to 9899999, so the sum is 0 to 19799998 and names can repeat.
		int number=Random.Range(0, 9900000)+Random.Range(0, 9900000);
		this.targetText.text="Cartoon-"+number;
	}
	

}
