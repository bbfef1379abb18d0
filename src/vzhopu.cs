/*
 * Holds two object references, kadrovka and zapisa; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class vzhopu : MonoBehaviour
{
	public GameObject kadrovka;
	public GameObject zapisa;
	public void Start ()
	{
	}
	
	public void Update ()
	{
	}
}
