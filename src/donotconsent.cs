/*
 * Start resets "rprefs1" to six zeros; doNotConsent quits the application.
 */
using UnityEngine;

public class donotconsent : MonoBehaviour
{
   
   void Start()
   {
       PlayerPrefs.SetString("rprefs1", "0,0,0,0,0,0");
   }
    public void doNotConsent(){
       Application.Quit();
   }
}
