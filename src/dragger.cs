using UnityEngine;

public class dragger : MonoBehaviour {
	public GameObject cam;
	public int abu;
	// Use this for initialization
	void Start () {
		abu=0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
		/// <summary>
		/// abu is 1 only while the mouse is held on this collider.
		/// </summary>
		public void OnMouseDown(){
		abu=1;
	}
	public void OnMouseUp(){
		abu=0;
	}

}
