/*
 * Searches the server for shared cliparts and fills the scroll view with one card per returned id.
 * dello or the soap countdown leads into SearchClipart, which switches the camera to clipart mode,
 * clears the scene and the old cards, then starts GetText. GetText posts the filter text and
 * creates a lvl card under kuda for each id, passing the id to both loadimg for the thumbnail and
 * LoadGalData for the full download.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.UI;
using TMPro; 
using UnityEngine.Video;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.EventSystems;

public class loadClipart : MonoBehaviour
{
    public GameObject LoadingSplash;
    public GameObject AddFrameBtn;
    public GameObject playBtn;
    public GameObject stopBtn;
    public GameObject sharedClipScr;
    public GameObject PixVectTrig;
    public GameObject vcam;
    public GameObject cam;
    public GameObject kuda;
    public GameObject scroll;
    public GameObject saveFrameB1;
    public GameObject saveClipartB1;
    public string adress;
    public string urlo;
    public List<string> sapu = new List<string>();
    public string levels;
    public GameObject lvl;
    public GameObject clonelo;
	public GameObject cloneloz;
	public GameObject cubello;
    public string fltr = "";
    public InputField namo;
	public Toggle AutoSaveTgl;
	/// <summary>
	/// karti tracks the cards created by GetText so the next search can destroy them.
	/// </summary>
	public List<GameObject> karti = new List<GameObject>();
	public int soap;
	public Image icono;
	public Image iconoB;
    // Start is called before the first frame update
    void Start()
    {
        urlo = adress;
        LoadingSplash.SetActive(false);
		soap = 0;
    }
    // Update is called once per frame
    void Update()
    {
		// This is the same countdown as in kadroV. soap set to 1 by dello reaches 15 after 14
		// frames, and then SearchClipart runs.
		if (soap > 0)
		{
			soap += 1;
			if (soap == 15)
			{
				soap = 0;
				SearchClipart();
			}
		}
    }
    public void SearchClipart()
    {
		icono.GetComponent<Image>().color = new Color32(0, 217, 255, 255);
		iconoB.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
		cam.GetComponent<normal>().target = 1;
        AddFrameBtn.SetActive(false);
        cam.GetComponent<normal>().playM = 0;
        cam.GetComponent<normal>().automatico.isOn = false;
        sharedClipScr.SetActive(false);
        playBtn.SetActive(false);
        stopBtn.SetActive(false);
        if (PixVectTrig.GetComponent<vectPixel>().a == 0)
        {
            PixVectTrig.GetComponent<vectPixel>().zlpa();
        }
        urlo = adress;
        cam.GetComponent<normal>().allremove();
        vcam.SetActive(false);
        // Both save buttons stay disabled while browsing; kadroV.pizdaVgovne re-enables them.
        saveFrameB1.GetComponent<UnityEngine.UI.Button>().interactable = false;
		saveClipartB1.GetComponent<UnityEngine.UI.Button>().interactable = false;

		for (int a = 0; a < karti.Count; a++)
		{
			if (karti.Count > 0)
			{
				Destroy(karti[a]);
			}
		}
		karti = new List<GameObject>();

		// The filter is read from namo at search time, so edits made afterwards do not affect the
		// request in flight.
		fltr = namo.text;
        StartCoroutine(top());
        scroll.GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 1;
        StartCoroutine(GetText());
    }
	/// <summary>
	/// With autosave on and undo history present, it saves first and SearchClipart runs 14 frames
	/// later. Otherwise SearchClipart runs at once.
	/// </summary>
	public void dello()
	{
		if (AutoSaveTgl.isOn)
		{
			if (cam.GetComponent<normal>().undcnt.Count > 0)
			{
				cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
				soap = 1;
			} else
			{
				soap = 0;
				SearchClipart();
			}
		} else
		{
			soap = 0;
			SearchClipart();
		}
	}
    /// <summary>
    /// Sets the scroll to the top, then yields the float, which Unity treats as waiting one frame
    /// before the coroutine ends.
    /// </summary>
    IEnumerator top()
    {
        scroll.GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 1;
        yield return scroll.GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition;
    }
    /// <summary>
    /// Posts one form field, filter, to urlo and turns the comma-separated reply into cards. Empty
    /// ids are dropped and the rest reversed, so "12,7," gives cards for "7" then "12".
    /// </summary>
    IEnumerator GetText()
    {
		scroll.SetActive(true);		
		WWWForm form = new WWWForm();
		form.AddField("filter", fltr);
		UnityWebRequest www = UnityWebRequest.Post(urlo, form);
		yield return www.SendWebRequest();
		// On an error nothing is added, so the list stays empty after SearchClipart destroyed the old
		// cards.
		if (www.isNetworkError || www.isHttpError)
		{
		}
		else
		{
			levels = www.downloadHandler.text;
			sapu = new List<string>();
			string[] ids = levels.Split(","[0]);
			for (int a = 0; a < ids.Length; a++)
			{
				if (ids[a].Length > 0)
				{
					sapu.Add(ids[a]);
				}
			}
			sapu.Reverse();
			RectTransform trf = GetComponent<RectTransform>();
			for (int i = 0; i < sapu.Count; i++)
			{
				if (sapu[i].Length > 0)
				{
					clonelo = Instantiate(lvl.gameObject);
					// Passing false keeps the prefab's local position, rotation and scale under
					// kuda instead of preserving its world placement.
					clonelo.transform.SetParent(kuda.transform, false);
					// loadimg.Start reads idd; Start runs only on enabled components and after
					// this method returns, so idd is already set when it fires.
					clonelo.GetComponent<loadimg>().enabled = true;
					clonelo.GetComponent<loadimg>().idd = sapu[i];
					clonelo.GetComponent<LoadGalData>().appu = sapu[i];
					karti.Add(clonelo);
				}
			}
		}
    }
}
