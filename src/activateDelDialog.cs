/*
 * Opens the hidden mypdl dialog after copying this object's gnida string to the delsegm component
 * on globalDel; Start hides the dialog.
 */
using UnityEngine;

public class activateDelDialog : MonoBehaviour
{

    public GameObject mypdl;
    public string gnida;
    public GameObject globalDel;
    public GameObject myBoss;
    
    // Start is called before the first frame update
    void Start()
    {
        mypdl.SetActive(false);
    }

    public void vkl()
    {
        globalDel.GetComponent<delsegm>().gnida = gnida;  
        mypdl.SetActive(true);
        globalDel.GetComponent<delsegm>().gnida = gnida;
        
    }

}
