/*
 * Alternates scV's visibility on each SasakaHujaka call; Start sets numero2 to 1, so the first
 * call shows scV whatever its initial state, and the second hides it.
 */
using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.UI;
using TMPro; 
using UnityEngine.Video;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.EventSystems;


public class hideshowlinessett : MonoBehaviour
{
    public int numero2;
    public GameObject scV;
    // Start is called before the first frame update
    void Start()
    {
        numero2 = 1;
    }

    public void SasakaHujaka()
    {
        numero2 += 1;

        if (numero2 == 2)
        {
            numero2 = 0;
            scV.SetActive(true);
        }
        if (numero2 == 1)
        {
            scV.SetActive(false);
        }
    }


}
