/*
 * Stores "1" under "consentagree" and loads SampleScene; consentnot treats any non-empty value
 * there as agreement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class consent : MonoBehaviour
{
   public GameObject privacypol;
   
   void Start()
   {
      
   }

   public void gege(){
      
       PlayerPrefs.SetString("consentagree","1");
       SceneManager.LoadScene("SampleScene");
   }
}
