/*
 * Deletes frame num through normal on cam at once, or, when normal.delAlert is not "0", opens a
 * confirmation panel and passes num to its delFromAlert.
 */
using UnityEngine;
using UnityEngine.UI;
public class delFrame : MonoBehaviour
{
   public int num;
   public GameObject cam;
   public GameObject rootB;
   public GameObject panel;
   public GameObject yb;
    // Start is called before the first frame update
    void Start()
    {
       num = rootB.GetComponent<thumb>().num;
        cam.GetComponent<normal>().DispLey();
    // Activating and then deactivating the panel runs its components' Awake and OnEnable while
    // leaving it hidden.
    panel.SetActive(true);
    panel.SetActive(false);
    }

    public void act(){
        if(cam.GetComponent<normal>().delAlert == "0"){
            cam.GetComponent<normal>().dfrn = num;
       cam.GetComponent<normal>().DelFrame();
        }else{
           panel.SetActive(true);
           yb.GetComponent<delFromAlert>().num = num;
        }
    }
}
