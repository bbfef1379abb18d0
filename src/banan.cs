using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the more-games promotion in a chain: count text, image link, image, then target link; the
/// button appears only after all of these succeed.
/// </summary>
public class banan : MonoBehaviour
{
    public string url = "https://www.promo-host.example/promo/1.txt";
    public int c;
    public string urli = "https://www.promo-host.example/promo/promo.jpg";
    public int cnt;
    public RawImage imageToDisplay;
    public string urlira = "https://www.promo-host.example/promo/2.txt";
    public GameObject knopa;
    public GameObject zhopa;
    public void Awake()
    {
        cnt++;

    }
    // Start is called before the first frame update
    void Start()
    {
        knopa.SetActive(false);
        zhopa.SetActive(false);
        // A failed step ends the chain silently and the button stays hidden.
        StartCoroutine(loadtext(url));
    }


    private IEnumerator LoadTargetLink(string URL)
    {
        WWW www = new WWW(URL);

        // Wait for download to complete
        while (!www.isDone)
        {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error))
        {
            knopa.GetComponent<moregames>().adress = www.text;
            knopa.SetActive(true);
            zhopa.SetActive(true);
        }
    }


    private IEnumerator loadSpriteImageFromUrl(string URL)
    {
        WWW www = new WWW(URL);

        // Wait for download to complete
        while (!www.isDone)
        {
            yield return null;
        }
        // assign texture
        if (string.IsNullOrEmpty(www.error))
        {
            // The 2x2 size is replaced by LoadImage with the downloaded image's size.
            Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            texture.LoadImage(www.bytes);
            texture.Apply();
            imageToDisplay.texture = texture;
            StartCoroutine(LoadTargetLink(urlira));
          
        }
    }



    private IEnumerator loadtext(string URL)
    {
        WWW www = new WWW(URL);

        // Wait for download to complete
        while (!www.isDone)
        {
            yield return null;
        }

        // A reply of "0" switches the promotion off; int.Parse throws on any other non-number,
        // before the next step is started.
        if (string.IsNullOrEmpty(www.error) && www.text != "0")
        {
            c = int.Parse(www.text);
            StartCoroutine(LoadImageLink(urli));

        }
    }
    private IEnumerator LoadImageLink(string URL)
    {
        WWW www = new WWW(URL);

        // Wait for download to complete
        while (!www.isDone)
        {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error))
        {
            // This reply holds the image address, not the image itself.
            StartCoroutine(loadSpriteImageFromUrl(www.text));
        }
    }

}
