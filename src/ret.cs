/*
 * Start copies tak into the solo label and into the gnida fields of klitor's kall and dell's
 * activateDelDialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ret : MonoBehaviour
{
	public Text wg,solo;
    public string tak;
	public GameObject klitor,dell,raw,zalupa;
	
	void Start()
	{
		solo.text = tak;
		klitor.GetComponent<kall>().gnida = tak;
		dell.GetComponent<activateDelDialog>().gnida = tak;
	}
}
