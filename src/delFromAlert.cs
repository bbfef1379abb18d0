using UnityEngine;

public class delFromAlert : MonoBehaviour
{
   public int num;
   public GameObject cam;
   public GameObject panel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Deletes the frame passed in by delFrame, then closes the confirmation panel.
    /// </summary>
    public void nahnah(){
            cam.GetComponent<normal>().dfrn = num;
       cam.GetComponent<normal>().DelFrame();
        panel.SetActive(false);
    }
}
