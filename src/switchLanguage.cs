/*
 * Saves the dropdown's selected option text as the "language" preference, then reloads
 * SampleScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class switchLanguage : MonoBehaviour
{
  public UnityEngine.UI.Dropdown lango;
	// Use this for initialization
	void Start ()
	{

	}
		
	public void kukaLa(){
    PlayerPrefs.SetString("language", lango.options[lango.value].text);  
    SceneManager.LoadScene("SampleScene");
  }
}
