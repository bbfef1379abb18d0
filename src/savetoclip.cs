/*
 * Shows the save-clipart dialog through sisi and hides it through sisinono.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class savetoclip : MonoBehaviour
{
	public GameObject SaveClipartDialog;
	private void Start()
	{
	}
	public void sisi()
	{
		this.SaveClipartDialog.SetActive(true);
	}
	public void sisinono()
	{
		this.SaveClipartDialog.SetActive(false);
	}
}
