/*
 * Each SasakaHujaka call flips scV: from num 0 the first call hides it, and the second wraps num
 * back to 0 and shows it again.
 */
using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.UI;
using TMPro; 
using UnityEngine.Video;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.EventSystems;

public class hideShowL : MonoBehaviour
{
    public int num;
    public GameObject scV;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SasakaHujaka()
    {
        num += 1;

        if (num >= 2)
        {
            num = 0;
            scV.SetActive(true);
        }
        if (num == 1)
        {
            scV.SetActive(false);
        }
    }


}
