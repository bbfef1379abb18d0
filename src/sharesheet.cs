/*
 * go loads the scene named in bu through SceneManager.LoadScene.
 */
using UnityEngine;

public class sharesheet : MonoBehaviour
{
    public GameObject cam;
    public string bu;
    void Start()
    {
    }

    public void go()
    {
        for(int h=1;h<=cam.GetComponent<normal>().nfr;h++)
        {
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene(bu);
    }
}
