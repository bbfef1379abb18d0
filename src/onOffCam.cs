/*
 * Cycles through the webcams in WebCamTexture.devices, showing one at a time on the webcam
 * object's renderer and switching the view off after the last one. Update makes a switch shortly
 * after pidr is set to 1, while mePress either takes a shot or switches at once. cc is the index
 * of the next device to open, and normal's abucumba is 1 while a webcam is showing and 0
 * otherwise.
 */
using UnityEngine;


public class onOffCam : MonoBehaviour
{
    public int pidr;
    public int kpidr;
    public GameObject prewG;
    public GameObject prewb;
    public GameObject shootBut;
    public int cc;
    public GameObject cam;
    public GameObject webcam;
    public Renderer rend; 
    public string camName; 
    public WebCamDevice[] devices;
    public Texture txt;
    // Start is called before the first frame update
    void Start()
    {
        // Starts with no webcam open, so the first switch opens device 0.
        cc=0;
        shootBut.SetActive(false);
        cam.GetComponent<normal>().abucumba=0;
    }

    // Update is called once per frame
    void Update()
    {

        // pidr works as a request flag. From kpidr 0, the first Update raises kpidr to 1, and the
        // second takes it to 2, clears both and makes the switch.
        if (pidr==1)
        {
            kpidr++;
        }
        if (kpidr>1)
        {
            kpidr=0;
            pidr = 0;
            devices = WebCamTexture.devices;
            if (devices.Length != 0)
            { 
                // The texture shown so far is stopped, so its device is released before the next one
                // opens or the view goes off.
                if (txt is WebCamTexture) ((WebCamTexture)txt).Stop();
                // With two devices, cc runs 0, 1, 2. The first switch opens device 0 and the
                // second opens device 1. The third opens nothing, pushes cc to 3 and turns
                // everything off below, so the view cycles device 0, device 1, off.
                if (cc <= devices.Length-1)
                {
                    shootBut.SetActive(true);
                    webcam.SetActive(true);
                    rend = webcam.GetComponentInChildren<Renderer>(); 
                    camName = devices[cc].name; 
                    // A new texture is made on each switch; the texture shown before was stopped
                    // above.
                    WebCamTexture webcamTexture = new WebCamTexture();
                    webcamTexture.deviceName = camName; 
                    rend.material.mainTexture = webcamTexture; 
                    txt = webcamTexture; 
                    webcamTexture.Play();
                    cam.GetComponent<normal>().abucumba=1;
                }
                cc++;
                if (cc>devices.Length)
                {
                    cam.GetComponent<normal>().abucumba=0;
                    cc=0;
                    webcam.SetActive(false);
                    shootBut.SetActive(false);
                }
            }
        }
       
    }
    public void mePress()
    {
        // A shot is taken only while a webcam is live and treset is 1. treset is cleared here, so
        // a press made before it is set back to 1 switches the camera instead.
        if (cam.GetComponent<Paint>().treset==1 && cam.GetComponent<normal>().abucumba==1)
        {
            cam.GetComponent<Paint>().treset=0;
            cam.GetComponent<Camera>().Render();
            cam.GetComponent<normal>().NextFramePrint=1;
            cam.GetComponent<normal>().NFopType=2;
        }
        else
        {
            prewG.SetActive(false);
            devices = WebCamTexture.devices;
            if (devices.Length != 0)
            { 
                if (txt is WebCamTexture) ((WebCamTexture)txt).Stop();
                if (cc <= devices.Length-1)
                {
                    shootBut.SetActive(true);
                    webcam.SetActive(true);
                    rend = webcam.GetComponentInChildren<Renderer>(); 
                    camName = devices[cc].name; 
                    WebCamTexture webcamTexture = new WebCamTexture();
                    webcamTexture.deviceName = camName; 
                    rend.material.mainTexture = webcamTexture; 
                    txt = webcamTexture; 
                    webcamTexture.Play();
                    cam.GetComponent<normal>().abucumba=1;
                }
                cc++;
                if (cc>devices.Length)
                {
                    cam.GetComponent<normal>().abucumba=0;
                    cc=0;
                    webcam.SetActive(false);
                    shootBut.SetActive(false);
                }
            }
        } 
    }

    public void StupidLangC()
    {

    }
}
