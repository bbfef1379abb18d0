/*
 * Creates a new named project from the text typed into namo. press checks the name and rejects one
 * already present in the comma-separated PlayerPrefs list "cartoons2". It then stores the name
 * under "WorldName", appends it to that list, writes nineteen empty files named after it in
 * Application.persistentDataPath and loads SampleScene. err shows the invalid-name message, err1
 * the duplicate-name message and loadd the loading indicator; Start hides all three.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Data;
using System.IO;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
public class createCartoon : MonoBehaviour
{
  public InputField namo;
   public String saves = "";
    public String[] ebaat;
    public GameObject err;
     public GameObject err1;
      public GameObject loadd;
    string WorldName;

    public void press(){
        // Names shorter than three characters, or with a character that a file name can't hold,
        // are rejected before anything is saved.
        if(namo.text.Length<3 || namo.text.IndexOfAny(Path.GetInvalidFileNameChars())>=0){
            err.SetActive(true);
            return;
        }
        err.SetActive(false);
        WorldName = namo.text;
        
        // A default of "" gives an empty string when the list has never been saved.
        saves = PlayerPrefs.GetString("cartoons2","");
        
        // A stored list of two or fewer characters skips the duplicate check, because it cannot
        // hold a name of three or more characters.
        if(saves.Length>2 && namo.text.Length>=3){
            err1.SetActive(false);
    ebaat=saves.Split(',');
    for (int i = 0; i < ebaat.Length; i++) {
        // The comparison is exact and case-sensitive, so "Cat" and "cat" count as different names.
        if(ebaat[i] == WorldName){
   err1.SetActive(true);
   return;
        }
    }
    }
        

       // The name is stored before the list update and the file writes below.
       PlayerPrefs.SetString("WorldName",WorldName);
        
        if(namo.text.Length>=3){
             loadd.SetActive(true);

     // Reads the list again and rebuilds it with the new name last: "cat,dog" plus "fox" gives
     // "cat,dog,fox". An empty or one-character list is replaced by the name alone.
     saves = PlayerPrefs.GetString("cartoons2","");
        
        if(saves.Length>1){
            err1.SetActive(false);
    ebaat=saves.Split(',');
    String word="";
    for (int i = 0; i < ebaat.Length; i++) {
        if(ebaat[i] == WorldName){
   err1.SetActive(true);
        }else{
            // Each kept entry is followed by a comma, and the name appended after the loop ends
            // the list without one.
            word += ebaat[i]+",";
        }
    }
    word += WorldName;
     PlayerPrefs.SetString("cartoons2",word);
    }else{
          PlayerPrefs.SetString("cartoons2",WorldName);
            }



        // b ends up as 1, so every file name ends in "-1", for example "fox-gad-1".
        int b = Random.Range(0,9900000);
          b = 1;
         // The name is part of the file path; press() took only names valid in file names. A file
         // that already exists is overwritten with empty text.
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-gad-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-zad-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"--capt-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-csad-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-cead-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-ugol-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-tolst-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-tolsti-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-obj-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-grp-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-zal-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-zalcol-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-zallev-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-zalname-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-zalpos-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-zalrot-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-zalblend-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-so-"+b, "");
         System.IO.File.WriteAllText(Application.persistentDataPath + "/"+WorldName+"-sc-"+b, "");
        // Reached only after all nineteen writes succeed. A failing write throws before this line
        // and the scene does not change, although the name is already in "cartoons2".
        SceneManager.LoadScene("SampleScene");
    
        }
        
    
}

    // Start is called before the first frame update
    void Start()
    {
        // Hides both error messages and the loading indicator, so they appear only when press
        // turns them on.
        err.SetActive(false);
         err1.SetActive(false);
          loadd.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
