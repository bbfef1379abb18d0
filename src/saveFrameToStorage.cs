/*
 * Builds an animation sheet from a world's saved frames, uploads it to a web service and, once the
 * upload succeeds, gives the save button a link to the result. Start counts the consecutive frame
 * files "<world>-gad-1", "-gad-2" and so on. It then pastes each frame's capture image into one
 * large texture, eight frames per row, with the top row filled first. zhriSuka gives the sheet a
 * random name and starts PostRequest, which uploads the texture as a JPEG. PostInf then posts the
 * frame count and speed and hands the resulting address to the save button's moregames component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;





public class saveFrameToStorage : MonoBehaviour
{

	public GameObject saveBtn;
	public string ThumbName;
	public string SheetName;
	public Texture2D Pbyter;

/// <summary>
/// camshots counts how many frames in the counted run also have a "--screen-" file; it is only
/// stored.
/// </summary>
public int camshots;
public Text solo;
public GameObject splash;
public GameObject textBtn, imageBtn;

		public GameObject waitText;
		public GameObject goButt;
		public int num = 1;
		/// <summary>
		/// nfr ends as the highest n for which frames 1 to n all exist, and stays 0 when the first
		/// frame file is missing.
		/// </summary>
		public int nfr =  0 ;
		public string wn;
	public Texture2D screenShot;
		private string capar;
		private byte[] byter;
		public RawImage Test;
public Color[] aBaseTexturePixels;
public int kavi;

public string pelle;
void Start(){


// pelle gets the native name of seven system languages; any other language leaves whatever value
// it already holds.
var native = Application.systemLanguage;

	if (native  == SystemLanguage.English ){
				pelle = "English";
			}
			if (native  == SystemLanguage.Russian ){
				pelle = "Русский";
			}
			if (native  == SystemLanguage.Portuguese ){
				pelle = "Português";
			}
			if (native  == SystemLanguage.German ){
				pelle = "Deutsche";
			}
			if (native  == SystemLanguage.French ){
				pelle = "Français";
			}
			if (native  == SystemLanguage.Japanese ){
				pelle = "日本";
			}
			if (native  == SystemLanguage.Spanish ){
				pelle = "Español";
			}
		

 	saveBtn.SetActive(false);
waitText.SetActive(false);
		wn = PlayerPrefs.GetString("WorldName","");

	num = 1;
 nfr = 0;
camshots = 0;

	if (File.Exists (Application.persistentDataPath + "/" + wn +"-gad-"+ 1)){
    int loop = 1;
// Probes n = 1, 2, ... until a file is missing; with files 1 to 3 present, nfr reaches 4, fails
// the check and steps back to 3.
while (loop == 1){
nfr +=1;
if (File.Exists (Application.persistentDataPath + "/" + wn +"-gad-"+ nfr)){}else{loop = 0;nfr=nfr-1;}

if (loop == 1 && File.Exists (Application.persistentDataPath + "/" + wn +"--screen-"+ nfr)){camshots +=1;}

}}


// Row count is nfr divided by 8, rounded up: 17 frames give 2 full rows plus 1, so 3 rows.
// No frames still give one row, as a texture needs a height.
int rows = nfr/8;
int fullRowFrames = (rows*8);
if(nfr>fullRowFrames || nfr==0){rows+=1;}


	

// The width of 5456 is eight captures of 682 pixels each, and every row is one capture, 358
// pixels, tall.
screenShot= new Texture2D(5456, rows*358, TextureFormat.RGBA32, false);




int framesInRow = 0;
// Texture y starts at the bottom, so filling from row rows-1 places frame 1 at the top left.
int row = rows-1;


			for (int ib = 1; ib <= nfr; ib++) {

framesInRow+=1;


			// Every frame from 1 to nfr needs a "<world>--capt-<n>" file; ReadAllBytes throws if
			// one is absent.
			capar = wn + "--capt-"+ ib;
			
			Texture2D smallTex = new Texture2D(682, 358);
			byter = File.ReadAllBytes(Application.persistentDataPath + "/" + capar);
			smallTex.LoadImage(byter);
			byter = null;
			smallTex.Apply(false);
			aBaseTexturePixels = smallTex.GetPixels();
			// Only the pixel array is kept; the temporary texture is destroyed on each pass.
			Destroy(smallTex);
			// Each capture goes into column framesInRow-1 of the current row; frame 9 lands in column 0
			// of the second row from the top.
			screenShot.SetPixels((682*(framesInRow-1)), row*358, 682, 358, aBaseTexturePixels);
			screenShot.Apply(false);

	if (framesInRow == 8){
		framesInRow=0;
		row=row-1;
	}
	 }
		}
		public void zhriSuka()
		{


waitText.SetActive(true);
			// The sum of two draws gives a number from 0 to 19799998 for the sheet name.
			int rn = UnityEngine.Random.Range(0, 9900000) + UnityEngine.Random.Range(0, 9900000);
			SheetName = "sheet-"+rn;
if (pelle == "Русский"){
			StartCoroutine(PostRequest("https://animation-service.example/animation/temp/sabaka.php"));
}else{
StartCoroutine(PostRequest("https://animation-service.example/animation/temp/sabaka.php"));
}
			
			textBtn.SetActive(false);
			 // These controls stay locked until PostRequest or PostInf reports a failure; on
			 // success only the save button appears.
			 imageBtn.GetComponent<Button>().interactable = false;
            imageBtn.GetComponent<PressHand>().enabled=false;



		}
	void Update()
	{


		
		




	}

		/// <summary>
		/// Only after the sheet upload succeeds is the create request sent; a failure of either
		/// hides the wait text and unlocks the image button again.
		/// </summary>
		IEnumerator PostRequest(string url)
		{
			string  wz = PlayerPrefs.GetString("WorldName");

			WWWForm form = new WWWForm();
			form.AddField("action", "Upload Image");
			
			// The whole sheet is encoded at JPEG quality 100 and sent under the name
			// SheetName.jpg.
			form.AddBinaryData("fileUpload", screenShot.EncodeToJPG(100),SheetName + ".jpg", "image/jpg");

			

			
			WWW www = new WWW(url, form);
			StartCoroutine(WaitForRequest(www));
            yield return www;

            if (www.error == null)
            {


            StartCoroutine(PostInf("https://animation-service.example/animation/temp/create.cgi"));



        }else{
			waitText.SetActive(false);
			textBtn.SetActive(true);
			imageBtn.GetComponent<Button>().interactable = true;
			imageBtn.GetComponent<PressHand>().enabled=true;
		}




      }
    

    IEnumerator WaitForRequest(WWW www)
    {
			var www_error = www.error;
        yield return www;

    
    }
    
    public IEnumerator PostInf(string uploadUrl){
			yield return new WaitForEndOfFrame();

				    	


						WWWForm form = new WWWForm();


						float speed = 2f;


// Without a stored speed the default of 2 is kept.
if (PlayerPrefs.GetString(wn+"-speed").Length > 0){
// The speed is stored per world as text under "<world>-speed", for example "1.5", and is parsed
// with the current culture.
speed = float.Parse(PlayerPrefs.GetString(wn+"-speed"));
}
						form.AddField("num", nfr);
						form.AddField("action",  "send");
form.AddField("sheetname",  SheetName);
form.AddField("speed",  ""+speed+"");




						WWW w = new WWW(uploadUrl, form);
						yield return  w;
        		if(w.error == null){
					yield return new WaitForEndOfFrame();

					// The link's query repeats the three values sent, for example
					// sheetname=sheet-42&num=17&speed=2.
					string  sendadress = "https://animation-service.example/animation/temp/printGIF.cgi?sheetname="+SheetName+"&num="+nfr.ToString()+"&speed="+speed;


			saveBtn.SetActive(true);
					 waitText.SetActive(false);
			// The address and the close flag go to the save button, which becomes visible in the
			// same step.
			saveBtn.GetComponent<moregames>().adress= sendadress;
			saveBtn.GetComponent<moregames>().close= 1;
			}else{
			waitText.SetActive(false);
			textBtn.SetActive(true);
			imageBtn.GetComponent<Button>().interactable = true;
			imageBtn.GetComponent<PressHand>().enabled=true;
			}

		}
		

		public void openme(){
		}

	


}
