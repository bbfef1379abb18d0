using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Puts the editor into scaling mode.
/// </summary>
public class scaleon : MonoBehaviour
{
	public Camera myCam;
	public GameObject zomb;
	public GameObject doska;
	private void Start()
	{
		this.myCam = Camera.main;
	}
	public void onn()
	{
		// Leaving mode 5 first calls doska.Deselect so that mode's state is closed before switching.
		if (this.myCam.GetComponent<normal>().mode == 5)
		{
			this.doska.GetComponent<doska>().Deselect();
		}
		// 400 is the mode value read by the camera script.
		this.myCam.GetComponent<normal>().mode = 400;
		this.zomb.GetComponent<RotateObj>().scaleOon = 1f;
		this.myCam.GetComponent<normal>().activateCliders();
	}
}
