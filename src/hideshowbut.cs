/*
 * Toggles scV with a counter, starting hidden: Start loads the slider speed through setspeed,
 * hides scV and sets numero to 1, so the first SasakaHujaka call shows it and the next hides it.
 */
using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.UI;
using TMPro; 
using UnityEngine.Video;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.EventSystems;


public class hideshowbut : MonoBehaviour
{
    public int numero;
    public GameObject scV;
    public GameObject slder;

    // Start is called before the first frame update
    void Start()
    {
        numero = 1;
        slder.GetComponent<setspeed>().LoadSpeed();
        scV.SetActive(false);
    }

    public void SasakaHujaka()
    {
        numero += 1;

        if (numero == 2)
        {
            numero = 0;
            scV.SetActive(true);
        }
        if (numero == 1)
        {
            scV.SetActive(false);
        }
    }

}
