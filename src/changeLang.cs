/*
 * Sets this object's Text once, at Start, to one of seven inspector strings. The saved language
 * setting is tried first and the device's system language second.
 */
using UnityEngine;
using UnityEngine.UI;
public class changeLang : MonoBehaviour
{
    public string entxt;
    public string rutxt;
    public string pttxt;
    public string detxt;
    public string frtxt;
    public string jptxt;
    public string sptxt;
public Text texto;
    // Start is called before the first frame update
    void Start()
    {
        texto = GetComponent<Text>();
        // English is the default, and any language without a matching branch keeps it.
        texto.text = entxt;
        
        // A saved "language" longer than one character is matched exactly against the names below.
        // An unset key reads as "" and falls through to the system-language branch.
        if(PlayerPrefs.GetString("language").Length>1){
if(PlayerPrefs.GetString("language") == "Русский"){texto.text = rutxt;}
if(PlayerPrefs.GetString("language") == "English"){texto.text = entxt;}
if(PlayerPrefs.GetString("language") == "Deutsche"){texto.text = detxt;}
if(PlayerPrefs.GetString("language") == "Español"){texto.text = sptxt;}
if(PlayerPrefs.GetString("language") == "Français"){texto.text = frtxt;}
if(PlayerPrefs.GetString("language") == "Português"){texto.text = pttxt;}
if(PlayerPrefs.GetString("language") == "日本"){texto.text = jptxt;} 
        }else{
if(Application.systemLanguage == SystemLanguage.Russian){texto.text = rutxt;}
// Apart from Russian, a system-language translation is used only when it is longer than two
// characters, so a German device with an empty detxt keeps entxt.
if(Application.systemLanguage == SystemLanguage.Portuguese && pttxt.Length > 2){texto.text = pttxt;}
if(Application.systemLanguage == SystemLanguage.German && detxt.Length > 2){texto.text = detxt;}
if(Application.systemLanguage == SystemLanguage.French && frtxt.Length > 2){texto.text = frtxt;}
if(Application.systemLanguage == SystemLanguage.Japanese && jptxt.Length > 2){texto.text = jptxt;}
if(Application.systemLanguage == SystemLanguage.Spanish && sptxt.Length > 2){texto.text = sptxt;}
}

    }
}
