/*
 * Stores the speed slider per world in PlayerPrefs under "<WorldName>-speed" as text. Start reads
 * the world name and loads the stored value into the slider.
 */
using UnityEngine;
using UnityEngine.UI;
public class setspeed : MonoBehaviour
{
    public Slider speed;
    public string wn;
    void Start()
    {
        wn = PlayerPrefs.GetString("WorldName");
        LoadSpeed();
        }
    /// <summary>
    /// For example, WorldName "Park" stores the value under "Park-speed".
    /// </summary>
    public void shkura(){
        PlayerPrefs.SetString(wn+"-speed", speed.value.ToString());
        
    }
    public void LoadSpeed(){
        speed.value=6;
        // Without a stored value the default 6 stays.
        if(PlayerPrefs.GetString(wn+"-speed").Length>0){
            // float.Parse throws if the stored text is not a number.
            speed.value=float.Parse(PlayerPrefs.GetString(wn+"-speed"));
        }
    }
}
