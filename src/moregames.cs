/*
 * Opens the address in adress when the mouse is released after a click on this object, then hides
 * the object if close is 1.
 */
using UnityEngine;

public class moregames : MonoBehaviour
{
    public string adress;
    public int kavi, close;

    // Start is called before the first frame update    
    void Start()
    {
        close = 0;
    }

    public void OnMouseUp()
    {
        kavi = 0;
        if (kavi == 0)
        {
            Application.OpenURL(adress);
        }
        if (close == 1)
        {
            close = 0;
            gameObject.SetActive(false);
        }                 
    }

    public void OpenLinkJSPlugin()
    {
    }
}
