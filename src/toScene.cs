/*
 * go loads the scene whose name is stored in bu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class toScene : MonoBehaviour
{
  public string bu;
	void Start ()
	{

	}
	public void go(){
    SceneManager.LoadScene(bu);
  }
}
