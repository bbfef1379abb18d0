/*
 * Fetches a card thumbnail: Start requests adress + idd + "/capt.txt", and a non-empty reply is
 * base64-decoded and loaded into Test; failures leave the image unchanged.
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

public class loadimg : MonoBehaviour
{
    public string adress;
    public string idd;
    public RawImage Test;
    void Start()
    {
        StartCoroutine(GetText());
    }
    public IEnumerator GetText()
    {
        UnityWebRequest www = UnityWebRequest.Get(adress + idd + "/capt.txt");
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
        }
        else
        {
            string texts = www.downloadHandler.text;
            if ((texts != "") && (!string.IsNullOrEmpty(texts)))
            {
                // FromBase64String throws FormatException on malformed text, which ends the
                // coroutine before LoadImage runs.
                byte[] bytes = System.Convert.FromBase64String(texts);
                Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
                // LoadImage resizes the 2x2 placeholder to the decoded PNG or JPG size; a false
                // result keeps Test's old texture.
                if (tex.LoadImage(bytes))
                {
                    Test.texture = tex;
                }
            }
        }
    }
}
