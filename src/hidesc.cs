using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.UI;
using System.Buffers.Text; 
using System.Runtime.Serialization.Formatters.Binary;

public class hidesc : MonoBehaviour
{
    public int a;
    public GameObject canv;
	public GameObject helpPanel;

    // Start is called before the first frame update
    void Start()
    {
        a = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Ignored while helpPanel is shown. With a starting at 1, the first click hides canv and
    /// stores 0, and the next click shows it again.
    /// </summary>
    public void OnMouseUp()
	{
		if (!helpPanel.activeInHierarchy)
		{
			a += 1;
			if (a >= 2)
			{
				 canv.SetActive(false);
				 a = 0;
			} else
			{
				canv.SetActive(true);
			}
		}
	}
}
