/*
 * Sets the cap vertex count of relict's LineRenderer to the value a.
 */
using UnityEngine;
using UnityEngine.UI;

public class endcapverticles : MonoBehaviour {
	public GameObject relict;
	
	public int a;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void endcapv(){
		relict.GetComponent<LineRenderer>().numCapVertices =a;
		
	}
	
}
