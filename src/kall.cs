using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class kall : MonoBehaviour
{
    public string gnida;
	public GameObject loadd;
    // Start is called before the first frame update
    void Start()
    {
		loadd.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// gnida is stored under WorldName before SampleScene loads, so the key is already set when
    /// that scene starts.
    /// </summary>
    public void OnMouseUp()
    {
		loadd.SetActive(true);
        PlayerPrefs.SetString("WorldName", gnida);
        SceneManager.LoadScene("SampleScene");
    }
}
