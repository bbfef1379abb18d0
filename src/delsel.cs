using UnityEngine;

public class delsel : MonoBehaviour
{
   public GameObject cam;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Gavnoza(){
        cam.GetComponent<normal>().delSel();
    }
}
