/*
 * Shows the saved capture images of the world named in PlayerPrefs and steps through them. Start
 * counts frames by probing numbered files from 1. sterva, chosen by minplus as next or previous,
 * moves the index held on Test's numka component. ShowCapture then loads that capture into Test
 * and hands the texture to the post component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;


public class PrewSenda : MonoBehaviour
{
    public int nfr;
    public GameObject posti;
    public int minplus;
    public RawImage Test;
    public GameObject but;
    public int num;
    string wn;
    string capa;
    string capar;
    byte[] byter;
    // Start is called before the first frame update
    void Start()
    {
        wn = PlayerPrefs.GetString("WorldName", "");
        num = 1;
        nfr = 0;




        if (System.IO.File.Exists(Application.persistentDataPath + "/" + wn + "-gad-" + 1.ToString()))
        {

            int loop = 1;
            while (loop == 1)
            {
                nfr++;

                // Stops at the first missing number and steps back one, so nfr is the last frame
                // in an unbroken run: files 1 to 5 give 5.
                if (!System.IO.File.Exists(Application.persistentDataPath + "/" + wn + "-gad-" + nfr.ToString()))
                {
                    loop = 0;
                    nfr--;

                }



            }


        }

        // With minplus 1, Start also shows capture 1.
        if (minplus == 1)
        {


            capar = wn + "--capt-" + 1.ToString();
            ShowCapture();
        }
    }

    public void sterva()
    {
        num = Test.GetComponent<numka>().numa;
        // minplus 1 moves forward up to nfr, and 2 moves back down to 1. At either end num is
        // unchanged and nothing reloads.
        if (minplus == 1)
        {
            if (num + 1 <= nfr)
            {
                num++;

                capar = wn + "--capt-" + num.ToString();
                ShowCapture();

            }
        }
        if (minplus == 2)
        {
            if (num - 1 >= 1)
            {
                num--;

                capar = wn + "--capt-" + num.ToString();
                ShowCapture();
            }
        }
        // Writes the index back so the next call on either button starts from here.
        Test.GetComponent<numka>().numa = num;
    }

    public void ShowCapture()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + capar))
        {


            byter = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + capar);
            Texture2D capture = new Texture2D(1, 1);
            capture.LoadImage(byter);
            Test.texture = capture;
            // The old texture is destroyed before post's reference is replaced, so post keeps only
            // the latest capture.
            Destroy(posti.GetComponent<post>().Pbyter);
            posti.GetComponent<post>().Pbyter = capture;

        }
    }
}
