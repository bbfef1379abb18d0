/*
 * Writes the current drawing to text files keyed by world name and frame number, covering line
 * strokes, groups of strokes and filled shapes, with each property in its own file. save() hides
 * gryszha, shows the frame's stored screen image when one exists, and sets pidr. Update then
 * cleans up papa's children over two frames and runs a stage counter, cana, one stage per frame:
 * reset, groups, fills, lines, write and finish, with garbage collection in between. The text
 * builders and separators are shared fields, so the stages depend on running in this order.
 * qsave() builds lines, groups and fills in a single call and writes a smaller set of files.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Threading;

using System.IO;





public class savegame : MonoBehaviour {

	public GameObject saveSplash;
/// <summary>
/// keyNum is the frame number used in every file name; it is copied from normal at stage 2 and in
/// qsave.
/// </summary>
public int keyNum =1;
	public GameObject gryszha;

	/// <summary>
	/// dobava is the name infix: "T" for thumbnail saves and empty otherwise, so thumbnail files
	/// get names such as "clipart-Tgad-1".
	/// </summary>
	private string dobava = "";
		/// <summary>
		/// wall is 1 when exactly one tagged line exists, and it shifts the last-item test in stage
		/// 8.
		/// </summary>
		public int wall;
		/// <summary>
		/// cana is the stage counter: 0 means idle, and values 1 to 11 walk through the save steps
		/// in Update, one per frame.
		/// </summary>
		public int cana;
		public GameObject doska;
		public GameObject papa;
		private string wn;
		/// <summary>
		/// pidr flags the cleanup pass, and kpidr counts the frames that pass has run.
		/// </summary>
		public int pidr;
		public int kpidr;
		public GameObject prewG;
		public GameObject cam;
		private string sc = "";
		public GameObject[] respawns;
		 private string so = "";
		 private string zalpos = "";
		 private string zalrot = "";
		  private string zalblend = "";
		   private string zallev = "";
		    private string zalname = "";
		 private string zalcol = "";
		   private string zal = "";
		    private string grp = "";
		 private string gad = "";
		  private string zad = "";
		   private string csad = "";
		    private string cead = "";
		    private string ugol = "";
		    private string tolst = "";
		    private string tolsti = "";
		    private string objt = "";
		  /// <summary>
		  /// zpt separates items of one property, zptg separates groups or shapes, and zptga
		  /// separates points of one group or shape; each is set to "" when its loop reaches the
		  /// last item.
		  /// </summary>
		  private string zpt = "|";
		   private string zptg = "|";
		    private string zptga = "*";
/// <summary>
/// bu holds the end colour text of the last enabled line seen by qsave, and tr holds the Color
/// parsed from it.
/// </summary>
public string bu;
public Color tr;
public string[] colors;

private Vector3 razn;
		
	/// <summary>
	/// Prepares a save and starts the staged pipeline by setting pidr; Update writes the data
	/// itself on later frames.
	/// </summary>
	public void save(){
gryszha.SetActive(false);		
		cana = 0;
doska.GetComponent<doska>().DropSelection();
		dobava="";
		wn = PlayerPrefs.GetString("WorldName");

// In thumbnail mode, files go under the world name "clipart" with the "T" infix.
if (cam.GetComponent<normal>().Tthumba ==  1){dobava="T";wn="clipart";}	
	

pidr =  1;
prewG.SetActive(false);
// Uses the stored world name even in thumbnail mode; with an empty infix, world "Park" and frame 3
// give "Park--screen-3".
string screenFile = PlayerPrefs.GetString("WorldName")+"-"+dobava+"-screen-"+cam.GetComponent<normal>().keyNum;


if(System.IO.File.Exists(Application.persistentDataPath+"/"+screenFile)){
				// When the frame's screen image exists, SavePixelLayer runs first and the image is
				// then shown on the webcam object; otherwise that object gets material jj.
				cam.GetComponent<Paint>().SavePixelLayer();
				cam.GetComponent<normal>().webcam.SetActive(true);
				cam.GetComponent<normal>().byterz = System.IO.File.ReadAllBytes(Application.persistentDataPath+"/"+screenFile);
				cam.GetComponent<normal>().load_s01_texturea.LoadImage(cam.GetComponent<normal>().byterz);	
 				cam.GetComponent<normal>().webcam.GetComponent<Renderer>().material.mainTexture = cam.GetComponent<normal>().load_s01_texturea;

				cam.GetComponent<normal>().byterz = null;
				if(cam.GetComponent<normal>().correct.isOn==true){cam.GetComponent<normal>().webcam.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;}
				// Point filtering and clamp wrapping show the image's pixels unblended and without
				// repeating at the edges.
				cam.GetComponent<normal>().webcam.GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Point;
				cam.GetComponent<normal>().webcam.GetComponent<Renderer>().material.mainTexture.wrapMode = TextureWrapMode.Clamp;
				
		}else{cam.GetComponent<normal>().webcam.GetComponent<Renderer>().material = cam.GetComponent<normal>().jj;}

	
		


		


			
	

	}

	void Start(){
wn = PlayerPrefs.GetString("WorldName");

		cana = 0;
	}

	/// <summary>
	/// Runs the save as a chain of frames: pidr triggers cleanup, kpidr then starts cana, and cana
	/// rises by one each frame until stage 11 sets it back to 0.
	/// </summary>
	void Update(){

	





		// The increment comes before the stage checks, so a cana set to 1 at the end of one frame
		// runs stage 2 on the next.
		if(cana>0){cana +=1;}


		if (pidr == 1){
			saveSplash.SetActive(true);
// Cleanup runs on two frames: kpidr reaches 1 on the first and 2 on the second, when the check at
// the end of Update hands over to cana.
kpidr+=1;




			// Destroy is deferred to the end of the frame, so the child indices stay valid while
			// this loop runs; children that remain lose their Rigidbody2D.
			for (int i = 0; i < papa.transform.childCount; ++i) {
				if (papa.transform.GetChild(i).gameObject.activeInHierarchy == false) {
					Destroy(papa.transform.GetChild(i).gameObject);
				}
				if (papa.transform.GetChild(i).gameObject.GetComponent<Rigidbody2D>()) {
					Destroy(papa.transform.GetChild(i).gameObject.GetComponent<Rigidbody2D>());
					
				}
				
			}}

		if (cana == 2) {

			
			// The en-US culture makes float text use '.', so it does not clash with the ',' placed
			// between coordinates.
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			
			
			respawns = GameObject.FindGameObjectsWithTag("line");

			// The tagged array fixes the length, and its slots are then filled with papa's
			// children in child order.
			for (int i = 0; i < papa.transform.childCount; ++i) {respawns[i]= papa.transform.GetChild(i).gameObject;}
			
			
			
			
			
			
			sc = "";
			
			
			
			
			so = "";
			
			
			
			zalcol =    "";
			zal = "";
			grp = "";
			gad = "";
			zad = "";
			csad = "";
			cead = "";
			ugol = "";
			tolst = "";
			tolsti = "";
			objt = "";
			
			// After this reset, items are joined by '+', groups by '+', and points inside a group
			// by '*'.
			zpt =   "+";
			
			zptg =   "+";
			zptga =   "*";
			zalpos = "";
			zalrot = "";
			zalblend = "";
			
			keyNum = cam.GetComponent<normal>().keyNum;
			
			// A frame number of 0 is raised to 1 both here and in normal, so files are numbered
			// from 1.
			if (keyNum == 0){keyNum = 1;cam.GetComponent<normal>().keyNum = 1;}
			
			
			
			}
			
			
		// Stages 3, 5, 7, 9 and 11 run a garbage collection between the build steps.
		if (cana == 3) {System.GC.Collect();}
			
		if (cana == 4) {
				
				wall =0;
				// With one line, wall = 1 makes stage 8 compare l with 1, which the loop's only
				// index, 0, never equals, so that line keeps its '+' suffix.
				if (respawns.Length == 1){wall =1;}
				
				
				if (cam.GetComponent<normal>().GroupsG.Count > 0){
						for (int j = 0; j < cam.GetComponent<normal>().GroupsG.Count; j++)
						{
								
								
								if ((cam.GetComponent<normal>().GroupsG[j]).ToString().Length > 1){
										
										if (j == cam.GetComponent<normal>().GroupsG.Count-1){
												zptg =   "";
										}
										
										
										zptga =   "*";
										
										for (int k = 0; k < cam.GetComponent<normal>().GroupsG[j].Count; k++)
										{
												if (cam.GetComponent<normal>().GroupsG[j][k] != null){
														if (k == cam.GetComponent<normal>().GroupsG[j].Count - 1){
																zptga =   "";
														}
														
														
														// Each member stroke is saved as its last point and
														// then its second-to-last, so two strokes make
														// "(1,2)*(0,0)*(3,4)*(2,2)" before the group
														// separator; each stroke needs at least two points.
														Vector2 k2 = (Vector2) (cam.GetComponent<normal>().GroupsG[j][k].GetComponent<LineRenderer>().GetPosition(cam.GetComponent<normal>().GroupsG[j][k].GetComponent<LineRenderer>().positionCount - 1)); 
														
														
														Vector2 k1 = (Vector2) (cam.GetComponent<normal>().GroupsG[j][k].GetComponent<LineRenderer>().GetPosition(cam.GetComponent<normal>().GroupsG[j][k].GetComponent<LineRenderer>().positionCount - 2)); 
														
														
														
														
														
														grp = grp + "("+k2.x.ToString()+"," + k2.y.ToString() + ")" +   "*";
														grp = grp + "("+k1.x.ToString()+"," + k1.y.ToString() + ")" + zptga;
												}
								}
								
								// Groups are joined by '+', and the last group sets zptg to ""
								// before this append.
								grp += zptg;
								}
						}
				}
		}
			
			
		if (cana == 5) {System.GC.Collect();}
			
		if (cana == 6) {

				so = "";
			zal = "";
			zalcol =    "";
			zptg =   "+";
			zptga =   "*";
			zallev = "";
			zalname = "";
			zalpos = "";
			zalrot = "";
			zalblend = "";
			
			// Only fills whose object exists and is active are written; the index j lines up Zal,
			// Zobj and Zname.
			if (cam.GetComponent<normal>().Zal.Count >= 0){
					for (int j = 0; j < cam.GetComponent<normal>().Zal.Count; j++)
					{
							
							// A destroyed fill object is skipped like a hidden one.
							if (cam.GetComponent<normal>().Zobj[j] == null){continue;}
							if (cam.GetComponent<normal>().Zobj[j].activeInHierarchy) {}else{continue;}
							
							if (j == cam.GetComponent<normal>().Zal.Count - 1){
									zpt =   "";
							}
							
						
						// Colour and scale use Unity's own text forms, such as "RGBA(1.000, 0.000,
						// 0.000, 1.000)"; sc is cleared only in stage 2.
						zalcol += cam.GetComponent<normal>().Zobj[j].GetComponent<MeshRenderer>().material.color + zpt;
						zallev += cam.GetComponent<normal>().Zobj[j].GetComponent<MeshRenderer>().sortingOrder + zpt;
						zalname += (cam.GetComponent<normal>().Zname[j]) + zpt;
						
						
						// Only the x and y of the world position are kept, and the rotation keeps
						// only the z angle.
						Vector2 k2 = new Vector3(cam.GetComponent<normal>().Zobj[j].transform.position.x, cam.GetComponent<normal>().Zobj[j].transform.position.y) ;
						zalpos += "(" + k2.x.ToString() + "," + k2.y.ToString() + ")" + zpt;
						
						zalrot += cam.GetComponent<normal>().Zobj[j].transform.eulerAngles.z + zpt;
						zalblend += cam.GetComponent<normal>().Zobj[j].GetComponent<MeshRenderer>().material.color.a + zpt;
						sc += cam.GetComponent<normal>().Zobj[j].transform.localScale + zpt;
						
						
						
						
						if (j == cam.GetComponent<normal>().Zal.Count - 1){
								zptg =   "";
						}
						zptga =   "*";
						
						for (int k = 0; k < cam.GetComponent<normal>().Zal[j].Count; k++)
						{
								
								
								// Every point of the shape is written as "(x,y)" followed by '*',
								// and '+' then follows unless this is the last listed shape.
								Vector2 k1 = cam.GetComponent<normal>().Zal[j][k]; 
								
								
								zal = zal + "("+k1.x.ToString()+"," + k1.y.ToString() + ")" + zptga;
								if (k == cam.GetComponent<normal>().Zal[j].Count - 1){
										zptga =   "";
								}
						}
						
						zal += zptg;
						
				}
			}
		}
		if (cana == 7) {System.GC.Collect();}
			if (cana == 8) {
				
				
				zpt =   "+";
				
				
				// Only lines whose LineRenderer exists and is enabled are written, one entry per
				// property string.
				for (int l = 0; l < respawns.Length; l++)
				{
						if (l == respawns.Length - 1+wall){
								zpt =   "";
						}

				if (respawns[l].GetComponent<LineRenderer>() != null){
				if (respawns[l].gameObject.GetComponent<LineRenderer>().enabled == true) {	
				
				
				// gad takes the second-to-last point and zad the last, each as "(x,y,0.0)"; points
				// (0,0) and (2,3) give "(0,0,0.0)" and "(2,3,0.0)".
				gad += "(" + respawns[l].GetComponent<LineRenderer>().GetPosition(respawns[l].GetComponent<LineRenderer>().positionCount - 2).x.ToString() + "," + respawns[l].GetComponent<LineRenderer>().GetPosition(respawns[l].GetComponent<LineRenderer>().positionCount - 2).y.ToString() + ",0.0)" + zpt;
				
				zad += "(" + respawns[l].GetComponent<LineRenderer>().GetPosition(respawns[l].GetComponent<LineRenderer>().positionCount - 1).x.ToString() + "," + respawns[l].GetComponent<LineRenderer>().GetPosition(respawns[l].GetComponent<LineRenderer>().positionCount - 1).y.ToString() + ",0.0)" + zpt;
				so = so + respawns[l].GetComponent<LineRenderer>().sortingOrder + zpt;
				
				
				
				
				
				
				// Colours, cap vertex count, start and end widths and point count go into parallel
				// strings in the same order as gad.
				csad += respawns[l].GetComponent<LineRenderer>().startColor + zpt;
				cead += respawns[l].GetComponent<LineRenderer>().endColor + zpt;
				ugol = ugol + respawns[l].GetComponent<LineRenderer>().numCapVertices + zpt;
				tolst = tolst + respawns[l].GetComponent<LineRenderer>().startWidth + zpt;
				tolsti = tolsti + respawns[l].GetComponent<LineRenderer>().endWidth + zpt;
				objt = objt + respawns[l].GetComponent<LineRenderer>().positionCount + zpt;
				}}
				}}

			
			if (cana == 9) {System.GC.Collect();}
			
			if (cana == 10)
			{
				// Each property goes to its own file named world-infix-property-frame, such as
				// "Park-gad-3"; saveFrameToStorage counts frames by these "-gad-" names.
				File.WriteAllText (Application.persistentDataPath + "/" + wn +"-"+ dobava + "gad-"+ keyNum, gad);
				File.WriteAllText (Application.persistentDataPath + "/" + wn+"-"+ dobava +"zad-"+ keyNum, zad);
				File.WriteAllText (Application.persistentDataPath + "/" + wn+"-"+ dobava +"csad-"+ keyNum,  csad);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"cead-"+ keyNum, cead);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"ugol-"+ keyNum, ugol);
				File.WriteAllText (Application.persistentDataPath + "/" + wn +"-"+ dobava + "tolst-"+ keyNum, tolst);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"tolsti-"+ keyNum, tolsti);
				File.WriteAllText (Application.persistentDataPath + "/" + wn +  "-"+ dobava +"obj-"+ keyNum, objt);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"grp-"+ keyNum, grp);
				File.WriteAllText (Application.persistentDataPath + "/" + wn  +"-"+ dobava +"zal-"+ keyNum, zal);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava+"zalcol-"+ keyNum, zalcol);
				
				File.WriteAllText (Application.persistentDataPath + "/" + wn +"-"+ dobava + "zallev-"+ keyNum, zallev);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava+"zalname-"+ keyNum, zalname);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava+"zalpos-"+ keyNum, zalpos);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava+"zalrot-"+ keyNum, zalrot);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava+"zalblend-"+ keyNum, zalblend);
				
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"so-"+ keyNum, so);
				File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"sc-"+ keyNum, sc);
				





			
			// After the text files, a high-resolution shot is taken and normal is flagged with
			// NextFramePrint 1 and NFopType 2.
			cam.GetComponent<ScreenCapture>().TakeHiResShot();



			cam.GetComponent<normal>().NextFramePrint = 1;
			cam.GetComponent<normal>().NFopType = 2;
			
			}
			
			
			if (cana == 11) {
				System.GC.Collect();
				// Setting cana to 0 stops the per-frame increment and ends the save, and the
				// splash gives way to gryszha again.
				cana = 0;
saveSplash.SetActive(false);
gryszha.SetActive(true);
			}
			
						
			// This is reached on the second cleanup frame; starting cana at 1 lets stage 2 run on
			// the next frame.
			if (kpidr > 1){
				kpidr=0;
				pidr = 0;
				cana = 1;
				
			}

			
					
			
		
		}
	
	
	
	/// <summary>
	/// Parses Unity's Color text into tr: "RGBA(0.500, 0.000, 1.000, 1.000)" is cut to "0.500,
	/// 0.000, 1.000, 1.000" and split into four parts, whose leading spaces float.Parse accepts,
	/// giving Color(0.5, 0, 1, 1).
	/// </summary>
	void StringToColor(string colorText){
		//*** remove the "RGBA(" prefix and ")"
		colorText = colorText.Substring(5, colorText.Length-6);
		
		//*** pass Color values in string array
		string[] sArray = colorText.Split(',');
		
		//*** store converted Color values
		tr = new Color(float.Parse(sArray[0]), 
		               float.Parse(sArray[1]), 
		               float.Parse(sArray[2]), 
		               float.Parse(sArray[3]));
	}
	
	


	
	/// <summary>
	/// Builds and writes lines, groups and fills in a single call, with no cleanup, screen image,
	/// fill properties or screenshot; unlike stage 2, it leaves a keyNum of 0 unchanged.
	/// </summary>
	public void qsave() {
		Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
		dobava="";
		wn = PlayerPrefs.GetString("WorldName");
		

		respawns = GameObject.FindGameObjectsWithTag("line");
		
		
		
		
		zal = "";
		grp = "";
		gad = "";
		zad = "";
		csad = "";
		cead = "";
		ugol = "";
		tolst = "";
		tolsti = "";
		objt = "";
		bu = "";
		
		zpt =   "+";
		
		// Here groups are joined by '|' rather than '+'.
		zptg =   "|";
		zptga =   "*";

		keyNum = cam.GetComponent<normal>().keyNum;

		if (cam.GetComponent<normal>().GroupsG.Count > 0){
				for (int j = 0; j < cam.GetComponent<normal>().GroupsG.Count; j++)
				{
						
						
						if ((cam.GetComponent<normal>().GroupsG[j]).ToString().Length > 1){
								
								if (j == cam.GetComponent<normal>().GroupsG.Count-1){
										zptg =   "";
								}
								zptga =   "*";
								
								for (int k = 0; k < cam.GetComponent<normal>().GroupsG[j].Count; k++)
								{
										if (cam.GetComponent<normal>().GroupsG[j][k] != null){
										if (k == cam.GetComponent<normal>().GroupsG[j].Count - 1){
												zptga =   "";
										}
										
										
										Vector2 k2 = (Vector2) (cam.GetComponent<normal>().GroupsG[j][k].GetComponent<LineRenderer>().GetPosition(cam.GetComponent<normal>().GroupsG[j][k].GetComponent<LineRenderer>().positionCount - 1)); 
										
										Vector2 k1 = (Vector2) (cam.GetComponent<normal>().GroupsG[j][k].GetComponent<LineRenderer>().GetPosition(cam.GetComponent<normal>().GroupsG[j][k].GetComponent<LineRenderer>().positionCount - 2)); 
										
										
										
										
										
										// Each member is written as "(" plus the last point, "*",
										// the second-to-last point and ")", using Vector2's own
										// text, and members are joined by '*'.
										grp = grp  + "("+k2+"*"+k1+")" + zptga;
										}
								}
								grp += zptg;
						}
				}
		}
		
		
		
		
		zpt =   "+";
		
		zptg =   "+";
		zptga =   "*";
		
		// Unlike stage 6, every shape is written without checking its fill object, and the last
		// point of a shape has no trailing '*'.
		if (cam.GetComponent<normal>().Zal.Count > 0){
				for (int j = 0; j < cam.GetComponent<normal>().Zal.Count; j++)
				{
						
						
						if (j == cam.GetComponent<normal>().Zal.Count - 1){
								zptg =   "";
						}
						zptga =   "*";
						
						for (int k = 0; k < cam.GetComponent<normal>().Zal[j].Count; k++)
						{
								
								
								if (k == cam.GetComponent<normal>().Zal[j].Count - 1){
										zptga =   "";
								}
								
								Vector2 k1 = cam.GetComponent<normal>().Zal[j][k]; 
								
								
								zal = zal + "("+k1.x.ToString()+"," + k1.y.ToString() + ")" + zptga;
						}
						
						zal += zptg;
				}}
		
		zpt =   "+";
		
		
		for (int l = 0; l < respawns.Length; l++)
		{
				// There is no wall adjustment here, so the separator is dropped only at the last
				// index, and a single line gets no suffix.
				if (l == respawns.Length - 1){
						zpt =   "";
				}
				

				if (respawns[l].GetComponent<LineRenderer>() != null){
				if (respawns[l].gameObject.GetComponent<LineRenderer>().enabled == true) {	
				
				
				gad += "(" + respawns[l].GetComponent<LineRenderer>().GetPosition(respawns[l].GetComponent<LineRenderer>().positionCount - 2).x.ToString() + "," + respawns[l].GetComponent<LineRenderer>().GetPosition(respawns[l].GetComponent<LineRenderer>().positionCount - 2).y.ToString() + ",0.0)" + zpt;
				
				zad += "(" + respawns[l].GetComponent<LineRenderer>().GetPosition(respawns[l].GetComponent<LineRenderer>().positionCount - 1).x.ToString() + "," + respawns[l].GetComponent<LineRenderer>().GetPosition(respawns[l].GetComponent<LineRenderer>().positionCount - 1).y.ToString() + ",0.0)" + zpt;
				
				
				
				csad += respawns[l].GetComponent<LineRenderer>().startColor + zpt;
				cead += respawns[l].GetComponent<LineRenderer>().endColor + zpt;
				
				ugol = ugol + respawns[l].GetComponent<LineRenderer>().numCapVertices + zpt;
				tolst = tolst + respawns[l].GetComponent<LineRenderer>().startWidth + zpt;
				tolsti = tolsti + respawns[l].GetComponent<LineRenderer>().endWidth + zpt;
				objt = objt + respawns[l].GetComponent<LineRenderer>().positionCount + zpt;
				bu = respawns[l].GetComponent<LineRenderer>().endColor.ToString();
				}}
				}
		
		
		// Parses the last stroke's end colour; bu holds the colour from the last enabled line, if any.
		if (bu != ""){
		StringToColor (bu);
		}

		// These use the same file names as stage 10 for these properties, so a quick save replaces
		// them for this frame.
		File.WriteAllText (Application.persistentDataPath + "/" + wn +"-"+ dobava + "gad-"+ keyNum, gad);
		File.WriteAllText (Application.persistentDataPath + "/" + wn +"-"+ dobava +  "zad-"+ keyNum, zad);
		File.WriteAllText (Application.persistentDataPath + "/" + wn +"-"+ dobava +  "gad-"+ keyNum, gad);
		File.WriteAllText (Application.persistentDataPath + "/" + wn +"-"+ dobava +  "csad-"+ keyNum,  csad);
		File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"cead-"+ keyNum, cead);
		File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"ugol-"+ keyNum, ugol);
		File.WriteAllText (Application.persistentDataPath + "/" + wn +"-"+ dobava + "tolst-"+ keyNum, tolst);
		File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"tolsti-"+ keyNum, tolsti);
		File.WriteAllText (Application.persistentDataPath + "/" + wn +  "-"+ dobava +"obj-"+ keyNum, objt);
		File.WriteAllText (Application.persistentDataPath + "/" + wn + "-"+ dobava +"grp-"+ keyNum, grp);
		File.WriteAllText (Application.persistentDataPath + "/" + wn  +"-"+ dobava +"zal-"+ keyNum, zal);
		
		// normal is flagged as at the end of stage 10, but no high-resolution shot is taken.
		cam.GetComponent<normal>().NextFramePrint = 1;
		cam.GetComponent<normal>().NFopType = 2;
		
	}


}
