/*
 * Switches the editor between the frame view and the clipart-draft view of the normal component on
 * cam. pizdaVgovne is the entry point: it closes the loading splash, re-enables both save buttons
 * and then, by kito, shows drafts (1) or frames (0). When autosave is on, undo history exists and
 * the frame panel is visible, it saves first and defers the switch through the soap countdown in
 * Update.
 */
using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.UI;
using TMPro; 
using UnityEngine.Video;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.EventSystems;

public class kadroV : MonoBehaviour
{
	public GameObject LoadingSplash;
    public GameObject AddFrameBtn;
    public GameObject playBtn;
    public GameObject stopBtn;
	public GameObject vcam;
	public GameObject mtrig;
	public GameObject Vrsk;
	public GameObject VClip;
	public GameObject bgdd;
    public GameObject cam;
	public GameObject kadrovka;
	public GameObject zapisa;
	public GameObject clipartscroll;
	public GameObject saveFrameB;
	public GameObject saveClipartB;
	public Image icono;
	public Image iconoB;
    /// <summary>
    /// kito picks the target view: 1 for clipart drafts, 0 for frames.
    /// </summary>
    public int kito;
    /// <summary>
    /// pio holds the frame number that ShowFrames restores into keyNum and io.
    /// </summary>
    public int pio;
	public Toggle AutoSaveTgl;
	public int soap;
    // Start is called before the first frame update
    void Start()
    {
		soap = 0;
    }

    // Update is called once per frame
    void Update()
    {
		// soap is a frame countdown. Set to 1 after an autosave, it reaches 15 after 14 Update
		// calls. kito 1 then runs ShowClipartDrafts, kito 0 runs ShowFrames, and other values do nothing.
		if (soap > 0)
		{
			soap += 1;
			if (soap == 15)
			{
				soap = 0;
				if (kito == 1)
				{
					ShowClipartDrafts();
				}
				if (kito == 0)
				{
					ShowFrames();
				}
			}
		}
    }

    /// <summary>
    /// Enters draft mode: target 1, playback off, frame controls hidden, the frame panel swapped
    /// for zapisa, scene cleared, then PrintFrame. zlpa runs only when vectPixel's a is 0.
    /// </summary>
    public void ShowClipartDrafts()
    {
        icono.GetComponent<Image>().color = new Color32(91, 255, 0, 255);
		iconoB.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
		cam.GetComponent<normal>().target = 1;
        cam.GetComponent<normal>().playM = 0;
        cam.GetComponent<normal>().automatico.isOn = false;
        stopBtn.SetActive(false);
        AddFrameBtn.SetActive(false);
        playBtn.SetActive(false);
        // The frame number is stored in the pio of Vrsk's kadroV, while ShowFrames restores from this
        // instance's pio.
        Vrsk.GetComponent<kadroV>().pio = cam.GetComponent<normal>().keyNum;
		kadrovka.SetActive(false);
		zapisa.SetActive(true);
		cam.GetComponent<normal>().Tthumba = 1;
		bgdd.GetComponent<BGADD>().ShowWhiteBackground();
		cam.GetComponent<normal>().allremove();
		if (mtrig.GetComponent<vectPixel>().a == 0)
		{
			mtrig.GetComponent<vectPixel>().zlpa();
		}
        cam.GetComponent<normal>().PrintFrame();
    }

    public void ShowFrames()
    {
        icono.GetComponent<Image>().color = new Color32(255, 255, 255, 255);		
		iconoB.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
		cam.GetComponent<normal>().target = 0;
        AddFrameBtn.SetActive(true);
        playBtn.SetActive(true);
        kadrovka.SetActive(true);
		zapisa.SetActive(false);
		cam.GetComponent<normal>().Tthumba = 0;
		bgdd.GetComponent<BGADD>().ShowWhiteBackground();
        // Setting keyNum and io from pio returns to the frame that was current before drafts were
        // shown.
        cam.GetComponent<normal>().keyNum = pio;
        cam.GetComponent<normal>().io = pio;
		cam.GetComponent<normal>().allremove();
        cam.GetComponent<normal>().PrintFrame();

		// A pio of 0 or less leaves no valid frame, so keyNum is raised to 1 (pio 0 gives keyNum
		// 1), the frame is printed again and DispLey is called.
		if (cam.GetComponent<normal>().keyNum < 1)
        {
            cam.GetComponent<normal>().keyNum = 1;
			cam.GetComponent<normal>().PrintFrame();
			cam.GetComponent<normal>().DispLey();
        }
    }

	public void pizdaVgovne()
	{
		LoadingSplash.SetActive(false);
		saveClipartB.GetComponent<UnityEngine.UI.Button>().interactable = true;
		saveFrameB.GetComponent<UnityEngine.UI.Button>().interactable = true;		
		clipartscroll.SetActive(false);
		if (cam.GetComponent<normal>().automatico.isOn)
		{
			cam.GetComponent<normal>().automatico.isOn = false;
		}
		// Every path ends in the same view; only autosave with history and a visible frame panel
		// calls save and delays the switch by 14 frames.
		if (kito == 1)
		{
			if (AutoSaveTgl.isOn)
			{
				if (cam.GetComponent<normal>().undcnt.Count > 0)
				{
					if (kadrovka.activeInHierarchy)
					{
						cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
						soap = 1;
					} else
					{
						soap = 0;
						ShowClipartDrafts();
					}
				} else
				{
					soap = 0;
					ShowClipartDrafts();
				}
			} else
			{
				soap = 0;
				ShowClipartDrafts();
			}
		}
		if (kito == 0)
		{
			if (AutoSaveTgl.isOn)
			{
				if (cam.GetComponent<normal>().undcnt.Count > 0)
				{
					if (kadrovka.activeInHierarchy)
					{
						cam.GetComponent<normal>().saveScript.GetComponent<savegame>().save();
						soap = 1;
					} else
					{
						soap = 0;
						ShowFrames();
					}
					// kadrovka is forced active here, so it stays visible through the 14-frame
					// wait before ShowFrames.
					kadrovka.SetActive(true);
				} else
				{
					soap = 0;
					ShowFrames();
				}
			} else
			{
				soap = 0;
				ShowFrames();
			}
		}
	}
}
