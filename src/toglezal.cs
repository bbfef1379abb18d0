/*
 * Each zlpa call sets normal's mode to 510 and counts a up, wrapping it to 0 on every second
 * press.
 */
using UnityEngine;
using UnityEngine.UI;


public class toglezal : MonoBehaviour
{
  public GameObject pan;
  public GameObject eraser;
  public GameObject trigg;
	public GameObject cam;
  public Sprite spritePix;
  public Sprite spriteVect;
  public int a;

	void Start ()
	{
		a = 0;
	}

	void Update ()
	{
	}
	public void zlpa ()
	{
        cam.GetComponent<normal>().mode = 510;
        a++;
    if (a >= 2)
    {
      a = 0;

      cam.GetComponent<normal>().mode = 510;
    }
    }
	}
