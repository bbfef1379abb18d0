using UnityEngine;
using UnityEngine.UI;
public class dermoll : MonoBehaviour
{
   public int num;
   public GameObject cam;
   public GameObject rootB;
    // Start is called before the first frame update
    void Start()
    {
       // Frame number read once from Tthumb at start.
       num = rootB.GetComponent<Tthumb>().num;
    }

    public void act(){
        cam.GetComponent<normal>().dfrn = num;
       cam.GetComponent<normal>().DelFrame();
    }
}
