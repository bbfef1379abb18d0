using UnityEngine;

/// <summary>
/// Switches the gallery link to the Russian site. A stored language choice takes priority over the
/// system language. A stored value of length 1 or less counts as unset.
/// </summary>
public class podmena : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetString("language").Length > 1)
        {
            if (PlayerPrefs.GetString("language") == "Русский")
            {
                GetComponent<moregames>().adress = "https://cartoon-gallery.example/ru/gallery/";
                
            }
            
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                GetComponent<moregames>().adress = "https://cartoon-gallery.example/ru/gallery/";
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
