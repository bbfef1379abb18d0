/*
 * pupuh shows the zoom-in and zoom-out buttons only when SystemInfo.operatingSystem names iPhone,
 * iPad or Android; elsewhere it leaves them as they are, and it never hides them.
 */
using UnityEngine;
using System;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class hideZoomPanel : MonoBehaviour
{
    public GameObject zoomIn;
    public GameObject zoomOut;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void pupuh()
    {
        string os = SystemInfo.operatingSystem;
        if ((os.Contains("iPhone")) || (os.Contains("iPad")) || (os.Contains("Android")))
        {
            zoomIn.SetActive(true);
            zoomOut.SetActive(true);
        }
    }
}
