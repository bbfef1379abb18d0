/*
 * Paints onto a Texture2D shown on vcam's renderer. Mouse or touch raycast hits on the pdl
 * collider become pixel coordinates according to where the hit falls inside the collider bounds.
 * Each frame, Update reads UI state from the sibling normal component, picks the brush colour into
 * bzr, then runs colour picking, rectangle selection or drawing depending on trigg's vectPixel
 * value and normal.mode. While drawing, held-button hits alternate between (xp, yp) and (xz, yz);
 * StampBrush marks the first point, DrawLine stamps the gap between them, and a release
 * flood-fills or snapshots the texture onto normal's undo lists. Frames are stored as PNG files
 * named WorldName--screen-keyNum under persistentDataPath, and AddNextFrame starts the next one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Paint : MonoBehaviour
{
	/// <summary>
	/// Target of all drawing; several methods reassign it from vcam's material before reading it.
	/// </summary>
	public Texture2D tex;
	public Texture2D texs;
	public Texture2D ptt;
	public int brushNum;
	/// <summary>
	/// Reused as StampBrush's loop counters, so after a stamp that ran they hold tzhopa rather than
	/// a position.
	/// </summary>
	public int x;
	public int y;
	public Vector2 uv;
	public int treset;
	public int ttw;
	public Ray ray;
	public GameObject collector;
	public RaycastHit hit;
	public Vector2 uvsa;
	public Vector2 uvs;
	public float zad;
	public float zada;
	public float zadb;
	/// <summary>
	/// First stroke point in pixels; 8000 means unset and blocks DrawLine in Update.
	/// </summary>
	public int xp;
	public int yp;
	/// <summary>
	/// Turns the thickness slider into a brush size in pixels: zub 0.1 gives (int)(0.1*1000) = 100.
	/// </summary>
	public int tval=1000; 
	public int xz;
	public int yz;
	public int cntr;
	public float zaba;
	public float zabar;
	/// <summary>
	/// Direction of brush 1's pulsing size: 1 grows tzhopa, 0 shrinks it.
	/// </summary>
	public int zhir=1;
	/// <summary>
	/// Half-width of the square StampBrush fills; brush 1 keeps it between calls so the size can
	/// pulse.
	/// </summary>
	public int tzhopa=1;
	/// <summary>
	/// Band width for brushes 3 and 9, stepped once per row and kept between stamps; compass is its
	/// direction flag, as zhir is for tzhopa.
	/// </summary>
	public int nabor=1;
	public int compass=1;
	/// <summary>
	/// Angle in degrees for curve brushes 4 to 7; it keeps decreasing across stamps, so each stamp
	/// continues the curve where the last one stopped.
	/// </summary>
	public int pibo;
	public float zub;
	/// <summary>
	/// Brush colour, reloaded in Update according to normal.randColor and overwritten by PickColor.
	/// </summary>
	public Color bzr;
	public int ftx;
	public int fty;
	/// <summary>
	/// Pixels copied by the latest EndPixelSelection.
	/// </summary>
	public Texture2D zxc;
	/// <summary>
	/// Selection start pixel; 8000 means the press missed pdl.
	/// </summary>
	public int stx;
	public int sty;
	public int etx;
	public int ety;
	/// <summary>
	/// Marker scale saved at release so the selection sequence can restore it.
	/// </summary>
	public Vector3 zr;
	/// <summary>
	/// Nonzero after a selection release until Update's two-frame sequence ends; abuza counts those
	/// frames.
	/// </summary>
	public int abu;
	public int abuza;
	/// <summary>
	/// Screen position of the selection press.
	/// </summary>
	public int mpx;
	public int mpy;
	public GameObject zmb;
	public GameObject fillb;
    public GameObject vaza;
    public GameObject relict;
    public int alu;
    public GameObject trigg;
    public GameObject vcam;
    public GameObject pdl;

    /// <summary>
    /// Loads the current frame's screen file through BGADD, or a white background when the file is
    /// absent, then binds tex to vcam's material.
    /// </summary>
    public void LoadPixelLayer()
    {
        if(File.Exists(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + GetComponent<normal>().keyNum.ToString()))
        {
            vaza.GetComponent<BGADD>().LoadBackground(PlayerPrefs.GetString("WorldName") + "--screen-" + GetComponent<normal>().keyNum.ToString());
        }
        else
        {
            vaza.GetComponent<BGADD>().WriteWhiteBackground();
        }

        if(tex==null)
        {
            vaza.GetComponent<BGADD>().LoadBackground(PlayerPrefs.GetString("WorldName") + "--screen-" + GetComponent<normal>().keyNum.ToString());
        }

        // Point filtering shows each texel as a hard square without blending its neighbours, and
        // Clamp keeps edge pixels from wrapping to the opposite side.
        if(vcam.GetComponent<Renderer>().material.mainTexture!=tex)
        {
            vcam.GetComponent<Renderer>().material.mainTexture = tex;
            if(GetComponent<normal>().correct.isOn==true)
            {
				tex.filterMode = FilterMode.Point;
            }
			tex.filterMode = FilterMode.Point;
			tex.wrapMode = TextureWrapMode.Clamp;
        }
    }

    void Start () 
    {
        treset = 0;
        alu = 0;
                
        // When a saved frame exists, tex is first taken from the texture vcam already shows.
        if(File.Exists(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + GetComponent<normal>().keyNum.ToString()))
        {
            tex = vcam.GetComponent<Renderer>().material.mainTexture as Texture2D;
        }
		
		// Stroke points start unset, so the first frame draws no line.
		xp=8000;
		yp=8000;
		xz=8000;
		yz=8000;

		 LoadPixelLayer();
    }
		
    /// <summary>
    /// Unity calls this when the mouse is released after a press on this object's collider; zero,
    /// unlike 8000, does not count as an unset point.
    /// </summary>
    public void OnMouseUp()
    {

		
		xp=0;
		yp=0;
		xz=0;
		yz=0;
		
    }
	
	/// <summary>
	/// Fills the pixels whose squared distance from (x, y) is below radius squared, so the rim at
	/// exactly radius stays clear. Radius 2 colours 9 pixels: the centre, four neighbours at
	/// distance 1 and four diagonals at squared distance 2; (x+2, y), at 4, is skipped.
	/// </summary>
	public void DrawCircle(Texture2D tex, Color color, int x, int y, int radius)
    {
        float rSquared = radius * radius;

        for (int u = x - radius; u < x + radius + 1; u++)
            for (int v = y - radius; v < y + radius + 1; v++)
                if ((x - u) * (x - u) + (y - v) * (y - v) < rSquared)
                    tex.SetPixel(u, v, color);
    }

	/// <summary>
	/// Colours the pixels where |dx| equals |dy|, which are the two diagonals through (x, y),
	/// giving 4*radius+1 pixels; radius 2 colours the centre and eight diagonal pixels.
	/// </summary>
	public void DrawCross(Texture2D tex, Color color, int x, int y, int radius)
    {
        for (int u = x - radius; u < x + radius + 1; u++)
            for (int v = y - radius; v < y + radius + 1; v++)
                if ((x - u) * (x - u) == (y - v) * (y - v))
                    tex.SetPixel(u, v, color);
    }
	
	
	/// <summary>
	/// Lays one dab at (xq, yq) in bzr. Brushes 8 and 10 hand off to DrawCircle or DrawCross. Every
	/// other brush fills a square 2*tzhopa pixels wide, from xq-tzhopa+1 to xq+tzhopa, and some add
	/// their own pattern on top of it.
	/// </summary>
	void StampBrush(int xq, int yq,int sideLength) {
				
		
		if(brushNum==8)
		{
		DrawCircle(tex,bzr,xq,yq,sideLength);
		return;
		}
		if(brushNum==10)
		{
		DrawCross(tex,bzr,xq,yq,sideLength);
		return;
		}
		
		if(brushNum!=1)
		{
			tzhopa=sideLength;
		}
		
		// Brush 1 steps tzhopa by one per stamp between 0 and 2*sideLength. Both blocks run in the
		// same call, so on reaching the top it flips and drops back at once: with sideLength 100
		// the largest size kept is 199.
		if(brushNum==1)
		{
			if(zhir==1)
			{
				tzhopa=tzhopa+1;
				
				if(tzhopa>=sideLength*2)
				{
						zhir=0;
				}
			}
			if(zhir==0)
			{
				tzhopa=tzhopa-1;
				
				if(tzhopa<=0)
				{
						zhir=1;
				}
			}
			
		}
		
		
		// Brushes 4 and 5 use a 4-pixel square and brushes 6 and 7 a 2-pixel one, because their
		// shape comes from moving the centre along a curve.
		if(brushNum==4)
		{
			tzhopa=2;
		}
		if(brushNum==5)
		{	
			tzhopa=1;
		}
		if(brushNum==6)
		{
			tzhopa=1;
		}
		if(brushNum==7)
		{	
			tzhopa=1;
		}
        // Rows and columns run from -tzhopa to tzhopa-1; tzhopa 2 gives a 4x4 block from xq-1 to
        // xq+2.
        for (y = 0- tzhopa;y < tzhopa;y++)
		{
			// Per row, nabor rises by one until it reaches tzhopa and then falls to 0, so the band
			// drawn below widens and narrows down the stamp.
			if(brushNum==9)
			{
				if(compass==1)
				{
						nabor=nabor+1;
						if(nabor>=tzhopa)
						{
							compass=0;
						}
				
				}
				if(compass==0)
				{
					nabor=nabor-1;
					if(nabor<=0)
					{
						compass=1;
					}	
				
				}
				
				
			}
			if(brushNum==3)
			{
				if(compass==1)
				{
						nabor=nabor+1;
						if(nabor>=tzhopa)
						{
							compass=0;
						}
				
				}
				if(compass==0)
				{
					nabor=nabor-1;
					if(nabor<=0)
					{
						compass=1;
					}	
				
				}
				
				
			}
			// Every other brush resets the band state, so switching to brush 3 or 9 starts from
			// zero.
			if(brushNum!=3 && brushNum!=9)
			{
				nabor=0;
				compass=1;
			}
			
				for (x = 0- tzhopa; x < tzhopa; x++)
				{
				
					// Applies to every brush except 3 and 9, so brushes 2 and 4 to 7 also lay down
					// the plain bzr square under their own marks.
					if(brushNum!=3 && brushNum!=9)
					{
					tex.SetPixel(xq-x,yq-y,bzr);
					}
					
					if(brushNum==3)
					{
					// Sets only the pixels within nabor of the diagonal x == y.
					if(Mathf.Abs(x-y)<nabor)
						tex.SetPixel(xq-x,yq-y,bzr);
					}
					
					// Each pixel step moves the centre by zaba*zub*3*(zaba*cos θ - cos(zaba*θ)) in
					// x, and the sine form in y, with θ = pibo degrees falling by 20 per step. The
					// moved centre is truncated to int and carries over only within this stamp,
					// since xq and yq are parameters.
					if(brushNum==4 || brushNum==5)
					{
						zaba=1.214f;
						pibo=pibo-20;
						xq=(int)(xq+(zaba*zub*3)*(zaba*Mathf.Cos(pibo*Mathf.PI/180)-Mathf.Cos(zaba*((pibo)*Mathf.PI/180))));
						yq=(int)(yq+(zaba*zub*3)*(zaba*Mathf.Sin(pibo*Mathf.PI/180)-Mathf.Sin(zaba*((pibo)*Mathf.PI/180))));
						tex.SetPixel(xq-x,yq-y,bzr);
					}
					
					// Same as brush 4, but the ratio comes from the distP slider, with a factor of
					// 10 and a 110-degree step.
					if(brushNum==6)
					{
						zaba=GetComponent<normal>().distP.value;
						pibo=pibo-110;
						xq=(int)(xq+(zaba*zub*10)*(zaba*Mathf.Cos(pibo*Mathf.PI/180)-Mathf.Cos(zaba*((pibo)*Mathf.PI/180))));
						yq=(int)(yq+(zaba*zub*10)*(zaba*Mathf.Sin(pibo*Mathf.PI/180)-Mathf.Sin(zaba*((pibo)*Mathf.PI/180))));
						tex.SetPixel(xq-x,yq-y,bzr);
					}
					
					// Like brush 6 with a 20-degree step, except that x adds the inner cosine term
					// instead of subtracting it.
					if(brushNum==7)
					{
						zaba=GetComponent<normal>().distP.value;
						pibo=pibo-20;
						xq=(int)(xq+(zaba*zub*10)*(zaba*Mathf.Cos(pibo*Mathf.PI/180)+Mathf.Cos(zaba*((pibo)*Mathf.PI/180))));
						yq=(int)(yq+(zaba*zub*10)*(zaba*Mathf.Sin(pibo*Mathf.PI/180)-Mathf.Sin(zaba*((pibo)*Mathf.PI/180))));
						tex.SetPixel(xq-x,yq-y,bzr);
					}
					
					// Mirror of brush 3: the band follows the diagonal x == -y.
					if(brushNum==9)
					{
						if(Mathf.Abs(x+y)<nabor)
							tex.SetPixel(xq-x,yq-y,bzr);
					}
					
					// Random.Range on ints excludes 100, so only values 81 to 99 pass; about 19%
					// of the square gets a random opaque colour over the bzr already set.
					if(brushNum==2)
					{
						if(Random.Range(0,100)>80)
						{
							Color randomColor=new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f));
							tex.SetPixel(xq-x, yq-y, randomColor);
						}
					}
				}
		}
    }

    /// <summary>
    /// Writes the current frame as PNG to
    /// persistentDataPath/&lt;WorldName&gt;--screen-&lt;keyNum&gt;, the same path LoadPixelLayer and Start
    /// read. With no texture nothing is written.
    /// </summary>
    public void SavePixelLayer()
    {
        if (tex!=null)
        {
            File.WriteAllBytes(Application.persistentDataPath + "/" + PlayerPrefs.GetString("WorldName") + "--screen-" + GetComponent<normal>().keyNum.ToString(), tex.EncodeToPNG());
        }
    }

  

    /// <summary>
    /// Marks both stroke points unset, so Update draws no line until two new hits are sampled.
    /// </summary>
    public void ResetStrokePoints()
    {
		xp=8000;
		yp=8000;
		xz=8000;
		yz=8000;
    }

    /// <summary>
    /// Bresenham walk from (x0, y0) toward (x1, y1), with doubled deltas, stamping a brush of size
    /// zub*tval at each step. The start point is not stamped, and the walk stops one pixel short on
    /// the main axis: from x0 = 0 to x1 = 5 on a flat line it stamps x = 1, 2, 3, 4. Update passes
    /// (xz, yz) as the start.
    /// </summary>
    void DrawLine(int x1,int y1,int x0,int y0)
	{
       int dy = y1 - y0;
       int dx = x1 - x0;
       int stepx, stepy;
       if (dy < 0) { dy = -dy; stepy = -1; } else { stepy = 1; }
       if (dx < 0) { dx = -dx; stepx = -1; } else { stepx = 1; }
       dy <<= 1;
       dx <<= 1;
       float fraction = 0;
       // The axis with the larger change drives the loop; a zero-length line falls to the second
       // branch and draws nothing.
       if (dx > dy) {
           fraction = dy - (dx >> 1);
           while (Mathf.Abs(x0 - x1) > 1) {
               if (fraction >= 0) {
                   y0 += stepy;
                   fraction -= dx;
               }
               x0 += stepx;
               fraction += dy;
               StampBrush(x0,y0,(int)(zub *tval));
           }
           return;
       }
       fraction = dx - (dy >> 1);
       while (Mathf.Abs(y0 - y1) > 1) {
           if (fraction >= 0) {
               x0 += stepx;
               fraction -= dy;
           }
           y0 += stepy;
           fraction += dx;
           StampBrush(x0,y0,(int)(zub *tval));
       }
   }
	
	

	
	public void copypart()
	{
	}

	
	/// <summary>
	/// Pushes a 682x358 copy of the material texture onto normal's three parallel undo lists, with
	/// count 1 and type 10; unlike toundo, it makes no vectPixel check.
	/// </summary>
	public void expressundo()
	{
		tex = vcam.GetComponent<Renderer>().material.mainTexture as Texture2D;
		Texture2D snapshot=new Texture2D(682,358);
		snapshot.SetPixels(tex.GetPixels());
		snapshot.Apply();
		GetComponent<normal>().undotex.Add(snapshot);
		GetComponent<normal>().undcnt.Add(1);
		GetComponent<normal>().undtype.Add(10);
	}

	/// <summary>
	/// Snapshots tex at its own size onto the same lists, only while vectPixel a is 0. Update skips
	/// this call at a stroke start when the newest entry is already type 10, so the snapshot from
	/// the previous release is not doubled. UnloadUnusedAssets then frees assets nothing
	/// references.
	/// </summary>
	public void toundo()
	{   if(trigg.GetComponent<vectPixel>().a==0 )
	{
		Texture2D snapshot=new Texture2D(tex.width,tex.height);
		snapshot.SetPixels(tex.GetPixels());
		snapshot.Apply();
		GetComponent<normal>().undotex.Add(snapshot);
		GetComponent<normal>().undcnt.Add(1);
		GetComponent<normal>().undtype.Add(10);
	Resources.UnloadUnusedAssets();
	}
	}
	
	
	
	/// <summary>
	/// Records the selection start. The ends are set to 8000 first, so a press that misses pdl
	/// leaves stx at 8000, which EndPixelSelection treats as no selection.
	/// </summary>
	public void StartPixelSelection()
	{
		etx=8000;
		ety=8000;
		stx=8000;
		sty=8000;
		// The press position is kept so EndPixelSelection casts its ray from the same screen point.
		mpx=(int)Input.mousePosition.x;
		mpy=(int)Input.mousePosition.y;
		tex = vcam.GetComponent<Renderer>().material.mainTexture as Texture2D;
		ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hit,Mathf.Infinity))
		{
			if(hit.collider.gameObject==pdl)
			{

					Vector2 pixelUV;

						// The two minus signs cancel, so pixel x grows with world x: bounds min.x
						// -5, size 10, hit x 0 and width 682 give pixelUV.x -0.5 and stx 341.
						// EndPixelSelection, PickColor and Update use the same mapping.
						pixelUV.x =-(hit.point.x-hit.collider.bounds.min.x)/hit.collider.bounds.size.x;
						pixelUV.y =(hit.point.y-hit.collider.bounds.min.y)/hit.collider.bounds.size.y;
					stx=(int)(-pixelUV.x*tex.width);
					sty=(int)(pixelUV.y*tex.height);
			}
		}
	}
	
	/// <summary>
	/// Measures the selection end, copies the rectangle's pixels into zxc and publishes its corner
	/// and size to normal.
	/// </summary>
	public void EndPixelSelection()
	{
		ray = GetComponent<Camera>().ScreenPointToRay(new Vector3(mpx,mpy,0));
		if(Physics.Raycast(ray,out hit,Mathf.Infinity))
		{
			if(hit.collider.gameObject==pdl)
			{

					Vector2 pixelUV;

						pixelUV.x =-(hit.point.x-hit.collider.bounds.min.x)/hit.collider.bounds.size.x;
						pixelUV.y =(hit.point.y-hit.collider.bounds.min.y)/hit.collider.bounds.size.y;
					etx=(int)(-pixelUV.x*tex.width);
					ety=(int)(pixelUV.y*tex.height);
					
					
					// stx 8000 means the press missed pdl, so the marker is shrunk and parked off
					// screen instead.
					if(etx==8000 || stx==8000)
					{
						
						zmb.transform.localScale=new Vector3(0.1f,0.1f,0);
						zmb.transform.position=new Vector3(-500,-500,0);
						return;
						
					}
					
					// ftx and fty take the lower corner: stx 100, etx 40, sty 20, ety 60 give
					// corner (40, 20) and a 60x40 copy read from (39, 19).
					if(etx<stx)
						{ftx=etx;}
						else
						{ftx=stx;}
					if(ety<sty)
						{fty=ety;}
						else
						{fty=sty;}
						
						// Only the start point is compared with the texture size.
						if(stx>tex.width)
						{
							ftx=tex.width;
						}
						
						if(stx<0)
						{
							ftx=0;
						}
						
						if(sty>tex.height)
						{
							fty=tex.height;
						}
						
						if(sty<0)
						{
							fty=0;
						}
					
					Texture2D selected=new Texture2D(Mathf.Abs(etx-stx),Mathf.Abs(ety-sty));
					selected.SetPixels(tex.GetPixels(ftx-1,fty-1,Mathf.Abs(etx-stx),Mathf.Abs(ety-sty)));
					selected.Apply();
					zxc=selected;
					GetComponent<normal>().ftx=ftx;
					GetComponent<normal>().fty=fty;
					GetComponent<normal>().ftxA=Mathf.Abs(etx-stx);
					GetComponent<normal>().ftyA=Mathf.Abs(ety-sty);
			}
		}
	}
	


    /// <summary>
    /// Samples the pixel under the pointer into the swatch, relict's line colour and bzr; because
    /// randColor 0 reloads bzr from relict every frame, writing relict makes the pick last.
    /// </summary>
    public void PickColor() 
	   {
			tex=vcam.GetComponent<Renderer>().material.mainTexture as Texture2D;
			
			ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray,out hit, Mathf.Infinity))
			{
				if(hit.collider.gameObject == pdl)
				{

					Vector2 pixelUV;

						pixelUV.x =-(hit.point.x-hit.collider.bounds.min.x)/hit.collider.bounds.size.x;
						pixelUV.y =(hit.point.y-hit.collider.bounds.min.y)/hit.collider.bounds.size.y;
						
					GetComponent<normal>().colima.color=tex.GetPixel((int)(-pixelUV.x*tex.width),(int)(pixelUV.y*tex.height));
					relict.GetComponent<LineRenderer>().startColor=GetComponent<normal>().colima.color;
					bzr= relict.GetComponent<LineRenderer>().startColor;
					
				}
			}
	   }

    // Update is called once per frame
   void Update () 
   {
		// With tval 1000, the 0.1 floor keeps the brush size at 100 pixels or more.
		zub=GetComponent<normal>().tolsti.value;
		if(zub<=0.1f)
		{
			zub=0.1f;
		}
        // While normal.Tthumba is 1, no input is handled.
        if (GetComponent<normal>().Tthumba == 1)
        {
            return;
        }

        if (GetComponent<normal>().abucumba==0)
		{
			if(GetComponent<normal>().playM!=1 )
			{
				// Rebinds tex when something else has replaced the material texture, with the same
				// settings as LoadPixelLayer.
				if(vcam.GetComponent<Renderer>().material.mainTexture!=tex && GetComponent<normal>().Tthumba!=1)
				{
					vcam.GetComponent<Renderer>().material.mainTexture=tex;
					if(GetComponent<normal>().correct.isOn==true)
					{
						tex.filterMode = FilterMode.Point;
					}
					tex.filterMode = FilterMode.Point;
					tex.wrapMode = TextureWrapMode.Clamp;
				}
			}
		}
		else
		{
			if(vcam.GetComponent<Renderer>().material!=GetComponent<normal>().jj)
			{
			}
		}
		
		// While a UI element is selected, it takes the input and nothing below runs that frame.
		if(EventSystem.current.currentSelectedGameObject!=null)
		{
			return;
		}


       if (Input.touchCount > 0)
        {
            // Two or more touches are ignored entirely.
            if (Input.touchCount >= 2)
            {
                return;
            }

            // Lifting a touch outside flood-fill mode (onoffill a not 0) clears the points, so the
            // next touch starts a new segment.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (fillb.GetComponent<onoffill>().a != 0)
                {
                    xp = 8000;
                    yp = 8000;
                    xz = 8000;
                    yz = 8000;
                }
            }
        }

        // vectPixel a equal to 2 is the picking state; a press samples the canvas.
        if(EventSystem.current.currentSelectedGameObject==null && trigg.GetComponent<vectPixel>().a==2)
			{
				if(Input.touchCount == 1)
				{
						if(Input.GetTouch(0).phase == TouchPhase.Began)
						{
							PickColor();
						}
				}

                if (Input.GetMouseButtonDown(0))
                {
					PickColor();

                }
			} 
			
			// Ramps the colour one channel at a time by 0.005 per frame: red, then green, then
			// blue, each running past 1. When all three exceed 1, they reload from relict's
			// colour. Red starting at 0.5 passes 1 after about 101 frames.
			if(GetComponent<normal>().randColor==2 && GetComponent<normal>().eraser.GetComponent<sterkapix>().a==1)
			{
				if(zad>1)
				{
					if(zada>1)
					{
						if(zadb>1)
						{
							zad=relict.GetComponent<LineRenderer>().startColor.r;
							zada=relict.GetComponent<LineRenderer>().startColor.g;
							zadb=relict.GetComponent<LineRenderer>().startColor.b;
						}
						else
						{
							zadb=zadb+0.005f;
						}
					}
					else
					{
						zada=zada+0.005f;
					}
				}
				else
				{
						zad=zad+0.005f;
				}
		
				bzr=new Color(zad,zada,zadb);
			}
			
			
			// Grey in steps of 0.5: from 0 it runs 0.5, 1, 1.5, then back to 0, since 1 itself is
			// not above 1.
			if(GetComponent<normal>().randColor==3 && GetComponent<normal>().eraser.GetComponent<sterkapix>().a==1)
			{
				if(zad>1)
				{
					zad=0;
				}
				else
				{
						zad=zad+0.5f;
				}
		
				bzr=new Color(zad,zad,zad);
			}
			
			if(GetComponent<normal>().randColor==1)
			{
						// A new random opaque colour every frame.
						bzr=new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f),1);
			}
			if(GetComponent<normal>().randColor==0)
			{
						bzr=relict.GetComponent<LineRenderer>().startColor;
			}
			
			
			
			
			// Runs a two-frame sequence after a selection release. On the first frame the marker
			// is hidden and EndPixelSelection measures the selection. On the second the marker and colliders
			// come back, or the marker is parked off screen when there was no selection.
			if(abu!=0 )
			{
				if(trigg.GetComponent<vectPixel>().a==0 )
				{
				abuza++;
				if(abuza<2)
				{
						zmb.SetActive(false);
						EndPixelSelection();
				}
				if(abuza==2)
				{
						abu=0;
						abuza=0;
						zmb.SetActive(true);
						// zr was saved at release, so the marker returns to its size before the
						// selection.
						zmb.transform.localScale=zr;
						zmb.GetComponent<BoxCollider2D>().enabled = true;
						collector.GetComponent<BoxCollider>().enabled = true;
						if(etx==8000 || stx==8000)
						{
						zmb.transform.localScale=new Vector3(0.1f,0.1f,0);
						zmb.transform.position=new Vector3(-500,-500,0);
						}
				}
			}
			}

		// In normal.mode 4, a press records the selection start, and a release arms the two-frame
		// sequence above, hiding the marker and saving its scale.
		if(EventSystem.current.currentSelectedGameObject==null && GetComponent<normal>().mode==4 && trigg.GetComponent<vectPixel>().a==0 )
			{
                if (Input.touchCount == 1)
                {
                        if(Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            StartPixelSelection();
                        }
                }

                if (Input.GetMouseButtonDown(0) && trigg.GetComponent<vectPixel>().a==0)
                {
                    if(EventSystem.current.currentSelectedGameObject==null)
                    {
                        StartPixelSelection();
                    }
                }

            if (Input.touchCount == 1 && trigg.GetComponent<vectPixel>().a==0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                        abu=1;
                        zr=zmb.transform.localScale;
                        zmb.SetActive(false);
                }
            }


            if (Input.GetMouseButtonUp(0) && trigg.GetComponent<vectPixel>().a==0)
            {
                    abu=1;
                    zr=zmb.transform.localScale;
                    zmb.SetActive(false);


            }
			} 
	
        
        //--------------DRAW mode--
        if(EventSystem.current.currentSelectedGameObject==null && GetComponent<normal>().mode==1)
        {
            
            // Touch Screen 1
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // Each press seeds the randColor 2 ramp from relict's colour.
                    zad = relict.GetComponent<LineRenderer>().startColor.r;
                    zada = relict.GetComponent<LineRenderer>().startColor.g;
                    zadb = relict.GetComponent<LineRenderer>().startColor.b;
					// Snapshots before drawing unless the newest undo entry is type 10, as left by
					// toundo at the last release.
					if(GetComponent<normal>().undtype.Count>0)
					{
						if( GetComponent<normal>().undtype[GetComponent<normal>().undtype.Count-1]!=10)
						{
							toundo();
						}
						
						
					}
					else
					{
						toundo();
					}
                    tex = vcam.GetComponent<Renderer>().material.mainTexture as Texture2D;
                }
            }


            //..--------------------\/ MOUSE DOWN
            if (Input.GetMouseButtonDown(0) && trigg.GetComponent<vectPixel>().a == 0)
            {

                zad = relict.GetComponent<LineRenderer>().startColor.r;
                zada = relict.GetComponent<LineRenderer>().startColor.g;
                zadb = relict.GetComponent<LineRenderer>().startColor.b;
					
					if(GetComponent<normal>().undtype.Count>0)
					{
						if( GetComponent<normal>().undtype[GetComponent<normal>().undtype.Count-1]!=10)
						{
							toundo();
						}
						
						
					}
					else
					{
						toundo();
					}
            }
			
	
			if(tex!=null && trigg.GetComponent<vectPixel>().a==0)
			{

					
				if(Input.GetMouseButtonUp(0))
                {
						
						if(fillb.GetComponent<onoffill>().a==0 )
						{
                                    // In fill mode, the release fills from the last sampled point
                                    // (xp, yp) with bzr before the points are cleared.
                                    TextureExtension.FloodFillArea(tex, xp, yp, bzr, 1f);
									tex.Apply();
						}


                    xp = 8000;
                    yp = 8000;
                    xz = 8000;
                    yz = 8000;

					// The finished stroke is snapshotted, so it becomes the type-10 entry the next
					// press checks.
					toundo();

                    zad = relict.GetComponent<LineRenderer>().startColor.r;
                    zada = relict.GetComponent<LineRenderer>().startColor.g;
                    zadb = relict.GetComponent<LineRenderer>().startColor.b;

                }
				
				if(Input.touchCount==1 )
				{
						if(Input.GetTouch(0).phase == TouchPhase.Ended)
						{
                                if (fillb.GetComponent<onoffill>().a == 0)
                                {
                                    TextureExtension.FloodFillArea(tex, xp, yp, bzr, 1f);
                                    tex.Apply();
                                }

                            xp = 8000;
							yp = 8000;
							xz = 8000;
							yz = 8000;
							toundo();

								zad = relict.GetComponent<LineRenderer>().startColor.r;
								zada = relict.GetComponent<LineRenderer>().startColor.g;
								zadb = relict.GetComponent<LineRenderer>().startColor.b;

						}
				} 
        //--------------SCAN MOUSE

					 ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

                    if (Input.GetButton("Fire1") && Physics.Raycast(ray, out hit,  Mathf.Infinity ))
                    {

                        if (hit.collider.gameObject == pdl)
                        {
                            uv.x = -(hit.point.x - hit.collider.bounds.min.x) / hit.collider.bounds.size.x;
                            uv.y = (hit.point.y - hit.collider.bounds.min.y) / hit.collider.bounds.size.y;

                            // Held-button hits alternate: odd counts set (xp, yp), even counts set
                            // (xz, yz) and restart the count, so the two points are the last two
                            // sampled frames.
                            cntr = cntr + 1;
                            if (cntr == 1)
                            {
                                xp = (int)(-uv.x * tex.width);
                                yp = (int)(uv.y * tex.height);

                            }
                            if (cntr == 2)
                            {
                                xz = (int)(-uv.x * tex.width);
                                yz = (int)(uv.y * tex.height);
                                cntr = 0;
                            }
                            if (cntr == 3)
                            {
                                cntr = 0;
                            }

                            if (fillb.GetComponent<onoffill>().a == 1)
                            {
                                // The dab is placed only when the whole brush fits: with size 100
                                // and width 682, xp must lie in 100..582.
                                if (xp + zub * tval <= tex.width && xp >= zub * tval && yp + zub * tval <= tex.height && yp >= zub * tval)
                                {
                                    StampBrush(xp, yp, (int)(zub * tval));
                                }
                                // Brush 1 gets single dabs only, and a line needs both points set.
                                if (xp != 8000 && yp != 8000 && xz != 8000 && yz != 8000 && brushNum != 1)
                                {
                                    DrawLine(xp, yp, xz, yz);

                                }

                                // Apply uploads the SetPixel changes to the GPU once per frame
                                // rather than once per pixel.
                                tex.Apply();
                            }
					}
		    	}
				
				//AUTO AO
				if(GetComponent<normal>().automatico.isOn && !EventSystem.current.currentSelectedGameObject && Input.GetMouseButtonUp(0))
				{
					AddNextFrame();
				}
			}
        }
        //End of DRAW
    }//END OF UPDATE.

	/// <summary>
	/// Starts a new frame: advances nfr, makes it the current keyNum, saves the pixel layer under
	/// the new screen name through BGADD, writes 19 empty companion files, then takes a capture and
	/// a thumbnail for it.
	/// </summary>
	public void AddNextFrame()
	{	
					// An open preview is closed first.
					if(GetComponent<normal>().prewb.GetComponent<prewFrame>().trig==1)
					{
						GetComponent<normal>().prewb.GetComponent<prewFrame>().trig=0;
						GetComponent<normal>().prewb.GetComponent<prewFrame>().pf.SetActive(false);
					}
						int tt=GetComponent<normal>().nfr;
						tt=tt+1;
						GetComponent<normal>().nfr=tt;
						GetComponent<normal>().keyNum=tt;
						GetComponent<normal>().deb=68;	
						vaza.GetComponent<BGADD>().SavePixelLayer(PlayerPrefs.GetString("WorldName")+"--screen-"+GetComponent<normal>().nfr.ToString());
						// WriteAllText replaces any existing file, so a reused frame number starts
						// with empty data.
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-gad-"+ tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-zad-"+ tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"--capt-"+ tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-csad-"+ tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-cead-" + tt.ToString() ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-ugol-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-tolst-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-tolsti-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-obj-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-grp-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-zal-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-zalcol-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-zallev-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-zalname-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-zalpos-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-zalrot-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-zalblend-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-so-"+tt.ToString()  ,"" );
						File.WriteAllText(Application.persistentDataPath+"/"+PlayerPrefs.GetString("WorldName") +"-sc-"+tt.ToString()  ,"" );


					GetComponent<ScreenCapture>().TakeShot(GetComponent<normal>().nfr);
						
					
						treset=0;
						GetComponent<normal>().setPixthumb(tt);
						print(" **bn*** "+tt.ToString());
	}
}
