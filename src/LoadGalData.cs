/*
 * Downloads one saved clipart field by field and hands it to the normal component on cam for
 * drawing. zad starts a run. Each Update then sends at most one GET for the next pending file, and
 * GetText stores the '+'-separated reply and advances pr, so requests run strictly one after
 * another. Once pr equals the name count, zai rises by one per frame and three thresholds drive
 * the hand-off: at 90 the camera's arrays are cleared, at 100 the new ones are copied in, and at
 * 105 the run resets and the frame is redrawn.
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

public class LoadGalData : MonoBehaviour
{
    public GameObject LoadingSplash;
    /// <summary>
    /// appu is the path segment naming which clipart to fetch; loadClipart overwrites it with the
    /// card's id.
    /// </summary>
    public string appu = "3";
    public string kda = "ozz";
    public GameObject line;
    public GameObject cam;
    public GameObject cntnt;
    public int zai;
    public string wn;
    public GameObject podkl;
    public int trig;
    /// <summary>
    /// purillo sets the request order: index pr picks the file name for the next download, and its
    /// Count (19 after Start) marks when all are done.
    /// </summary>
    public List<string> purillo = new List<string>(); //list of file names on server
    public List<string> pidrillo = new List<string>();
    public List<string> pidrilloz = new List<string>();
    /// <summary>
    /// pr is both the index of the next file and the selector in GetText for which array receives
    /// the reply.
    /// </summary>
    public int pr;
    public string urlo;
    private string WorldName;
    // Start is called before the first frame update
    void Start()
    {
        WorldName = "Web-" + (DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        // The list is rebuilt here, so any entries set in the Inspector are replaced; position 0
        // is "WorldName", which GetText fetches but stores in no array.
        purillo = new List<string>();
        purillo.Add("WorldName");
        purillo.Add("gad");
        purillo.Add("zad");
        purillo.Add("csad");
        purillo.Add("cead");
        purillo.Add("ugol");
        purillo.Add("tolst");
        purillo.Add("tolsti");
        purillo.Add("objt");
        purillo.Add("grp");
        purillo.Add("sc");
        purillo.Add("so");
        purillo.Add("zalpos");
        purillo.Add("zalrot");
        purillo.Add("zalblend");
        purillo.Add("zallev");
        purillo.Add("zalname");
        purillo.Add("zalcol");
        purillo.Add("zal");

        pidrillo = new List<string>();
        pidrillo.Add("WorldName");
        pidrillo.Add("gad");
        pidrillo.Add("zad");
        pidrillo.Add("csad");
        pidrillo.Add("cead");
        pidrillo.Add("ugol");
        pidrillo.Add("tolst");
        pidrillo.Add("tolsti");
        pidrillo.Add("objt");
        pidrillo.Add("grp");
        pidrillo.Add("sc");
        pidrillo.Add("so");
        pidrillo.Add("zalpos");
        pidrillo.Add("zalrot");
        pidrillo.Add("zalblend");
        pidrillo.Add("zallev");
        pidrillo.Add("zalname");
        pidrillo.Add("zalcol");
        pidrillo.Add("zal");

        pidrilloz = new List<string>();
        pidrilloz.Add("WorldName");
        pidrilloz.Add("gad");
        pidrilloz.Add("zad");
        pidrilloz.Add("csad");
        pidrilloz.Add("cead");
        pidrilloz.Add("ugol");
        pidrilloz.Add("tolst");
        pidrilloz.Add("tolsti");
        pidrilloz.Add("objt");
        pidrilloz.Add("grp");
        pidrilloz.Add("sc");
        pidrilloz.Add("so");
        pidrilloz.Add("zalpos");
        pidrilloz.Add("zalrot");
        pidrilloz.Add("zalblend");
        pidrilloz.Add("zallev");
        pidrilloz.Add("zalname");
        pidrilloz.Add("zalcol");
        pidrilloz.Add("zal");

        trig = 0;
        pr = 0;
    }
    /// <summary>
    /// zad arms a download run: trig 1 lets the next Update send the request for pr 0, and zai 0
    /// restarts the post-download frame counter.
    /// </summary>
    public void zad()
    {
        trig = 1;
        zai = 0;
        pr = 0;
        LoadingSplash.SetActive(true);
    }

    /// <summary>
    /// Fetches urlo and, on success, splits the body at '+' into the array chosen by pr, then
    /// advances pr and sets trig so the next Update requests the following file. For example, a
    /// reply "a+b" with pr 1 makes masda {"a","b"}.
    /// </summary>
    IEnumerator GetText()
    {
        UnityWebRequest www = UnityWebRequest.Get(urlo);
        yield return www.SendWebRequest();

		// On a failed request pr and trig stay unchanged, so no further request is sent; the
		// splash closes and a card can be chosen again.
		if (www.isNetworkError || www.isHttpError)
		{
			LoadingSplash.SetActive(false);
		}
		else
		{
			// kda keeps the raw reply; for pr 0 this is the only place the text remains.
			kda = www.downloadHandler.text;

            if (pr == 1) // gad
            {
                // "+"[0] is the char '+', so Split uses the single-character overload; an empty
                // reply gives a one-element array holding "".
                masda = kda.Split("+"[0]);
            }
            if (pr == 2) // zad
            {
                pasda = kda.Split("+"[0]);
            }
            if (pr == 3) // csad
            {
                cssda = kda.Split("+"[0]);
            }
            if (pr == 4) // cead
            {
                ecsda = kda.Split("+"[0]);
            }
            if (pr == 5) // ugol
            {
                nvsda = kda.Split("+"[0]);
            }
            if (pr == 6) // tolst
            {
                tlsda = kda.Split("+"[0]);
            }
            if (pr == 7) // tolsti
            {
                tisda = kda.Split("+"[0]);
            }
            if (pr == 8) // objt
            {
                objl = kda.Split("+"[0]);
            }
            if (pr == 9) // grp
            {
                objgrp = kda.Split("+"[0]);
            }
            if (pr == 10) // sc
            {
                objsc = kda.Split("+"[0]);
            }
            if (pr == 11) // so
            {
                objso = kda.Split("+"[0]);
            }
            if (pr == 12) // zalpos
            {
                objzalpos = kda.Split("+"[0]);
            }
            if (pr == 13) // zalrot
            {
                objzalrot = kda.Split("+"[0]);
            }
            if (pr == 14) // zalblend
            {
                objzalblend = kda.Split("+"[0]);
            }
            if (pr == 15) // zallev
            {
                objzallev = kda.Split("+"[0]);
            }
            if (pr == 16) // zalname
            {
                objzalname = kda.Split("+"[0]);
            }
            if (pr == 17) // zalcol
            {
                objzalcol = kda.Split("+"[0]);
            }
            if (pr == 18) // zal
            {
                objzal = kda.Split("+"[0]);
            }
			// Advancing only after storing keeps pr aligned with purillo; the last success makes
			// pr 19, which Update treats as finished.
			pr += 1;
			trig = 1;
		}
    }
    /// <summary>
    /// These arrays hold the latest reply per field, matched by the comment beside each pr branch
    /// in GetText, and keep their values until a later run overwrites them.
    /// </summary>
    public string[] objsc;
    public string[] objso;
    public string[] objzalpos;
    public string[] objzalrot;
    public string[] objzalblend;
    public string[] objzallev;
    public string[] objzalname;
    public string[] objzalcol;
    public string[] objzalR;
    public string[] objzal;
    public string[] objgrpR;
    public string[] objgrp;
    public string[] objl;
    public string[] masda;
    public string[] pasda;
    public string[] cssda;
    public string[] ecsda;
    public string[] nvsda;
    public string[] tlsda;
    public string[] tisda;
    public string[] empl;
    /// <summary>
    /// The zai checks come before the increment, so each threshold fires in the frame after zai
    /// reaches it, and only once per run, because 105 resets zai and pr.
    /// </summary>
    public void Update()
    {
		// Clearing the camera's references and collecting releases the old arrays ten frames
		// before the new ones are assigned.
		if (zai == 90)
		{
            cam.GetComponent<normal>().masda = null;
            cam.GetComponent<normal>().pasda = null;
            cam.GetComponent<normal>().cssda = null;
            cam.GetComponent<normal>().ecsda = null;
            cam.GetComponent<normal>().nvsda = null;
            cam.GetComponent<normal>().tlsda = null;
            cam.GetComponent<normal>().tisda = null;
            cam.GetComponent<normal>().objl = null;
            cam.GetComponent<normal>().objgrp = null;
            cam.GetComponent<normal>().objsc = null;
            cam.GetComponent<normal>().objso = null;
            cam.GetComponent<normal>().objzalpos = null;
            cam.GetComponent<normal>().objzalrot = null;
            cam.GetComponent<normal>().objzalblend = null;
            cam.GetComponent<normal>().objzallev = null;
            cam.GetComponent<normal>().objzalname = null;
            cam.GetComponent<normal>().objzalcol = null;
            cam.GetComponent<normal>().objzal = null;
            System.GC.Collect();
        }
        if (zai == 100)
        {
            // Split never returns an empty array, so this check passes once either masda or
            // objzalname has been downloaded.
            if ((masda.Length >= 1) || (objzalname.Length >= 1))
            {
                // allremove is called before the arrays are replaced, so it runs against the
                // camera's previous data.
                trig = 0;
                cam.GetComponent<normal>().allremove();
                cam.GetComponent<normal>().scrambi = 1;
                cam.GetComponent<normal>().masda = masda;
                cam.GetComponent<normal>().pasda = pasda;
                cam.GetComponent<normal>().cssda = cssda;
                cam.GetComponent<normal>().ecsda = ecsda;
                cam.GetComponent<normal>().nvsda = nvsda;
                cam.GetComponent<normal>().tlsda = tlsda;
                cam.GetComponent<normal>().tisda = tisda;
                cam.GetComponent<normal>().objl = objl;
                cam.GetComponent<normal>().objgrp = objgrp;
                cam.GetComponent<normal>().objsc = objsc;
                cam.GetComponent<normal>().objso = objso;
                cam.GetComponent<normal>().objzalpos = objzalpos;
                cam.GetComponent<normal>().objzalrot = objzalrot;
                cam.GetComponent<normal>().objzalblend = objzalblend;
                cam.GetComponent<normal>().objzallev = objzallev;
                cam.GetComponent<normal>().objzalname = objzalname;
                cam.GetComponent<normal>().objzalcol = objzalcol;
                cam.GetComponent<normal>().objzal = objzal;
                System.GC.Collect();
            }
        }
        // At 105 every counter returns to zero so the next zad starts clean; the splash is hidden
        // and PrintFrame draws with the arrays copied at 100.
        if (zai == 105)
        {
            trig = 0;
            zai = 0;
            pr = 0;
            LoadingSplash.SetActive(false);
            cam.GetComponent<normal>().PrintFrame();
        }
        // Counting starts only once every file in purillo has arrived; while a request is pending
        // or after a failure, pr stays below Count and zai stays put.
        if (pr == purillo.Count)
		{
			zai += 1;
		}
        // Clearing trig before StartCoroutine keeps one request in flight, and GetText sets it
        // again on success. The path ends in appu, then the file name plus ".txt", for example
        // "3/gad.txt" for appu "3" and pr 1.
        if ((trig == 1) && (pr != purillo.Count))
        {
            urlo = "https://cliparts.example/clipart/" + appu + "/" + purillo[pr] + ".txt";
            trig = 0;
            StartCoroutine(GetText());
        }  
    }
}
