/*
 * On mouse release over this object, removes the entry equal to gnida from the "cartoons2" list,
 * clears the key gnida+"-idd" and reloads the "load" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Data;
using UnityEngine.UI;
public class delsegm : MonoBehaviour
{
  public String gnida;
   void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnMouseUp()
      {
        
        String saves = PlayerPrefs.GetString("cartoons2","");
      // An empty list leaves both PlayerPrefs keys unchanged, and no scene is loaded.
      if(saves.Length >0){
        String[] entries=saves.Split(',');
    String word="";
    String separator = ",";
    for (int i = 0; i < entries.Length; i++) {
        if(i== entries.Length){separator="";}
        // Entries of one character or fewer are dropped as well. Each kept entry gets a comma, so
        // removing "dog" from "cat,dog,fox" stores "cat,fox,".
        if(entries[i] != gnida && entries[i].Length>1){
            word += entries[i]+separator;
        }
    }
    PlayerPrefs.SetString("cartoons2",word);
    PlayerPrefs.SetString(gnida+"-idd","");
    SceneManager.LoadScene("load");
      }
      
      }
}
