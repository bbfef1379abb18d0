/*
 * Empty MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class SelectSystem : MonoBehaviour
{

	void Start () {
		
	}
	
	void Update () {
		
	}
}
