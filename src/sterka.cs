/*
 * Eraser contact handler. While the left mouse button is held and it stays in contact with an
 * object tagged "line", it passes that object to normal.addobj on risa. It then turns off the
 * object's LineRenderer and PolygonCollider2D and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
public class sterka : MonoBehaviour
{
    public GameObject risa;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D col)
    {

    }
    void OnCollisionStay2D(Collision2D collision)
    {
        if (Input.GetMouseButton(0) && collision.gameObject.tag == "line")
        {
            // The object goes to addobj before it is deactivated. Disabling its collider ends
            // further stay callbacks for it, so each erased line is passed over once per contact.
            risa.GetComponent<normal>().addobj(collision.gameObject);
            collision.gameObject.GetComponent<LineRenderer>().enabled = false;
            collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            collision.gameObject.SetActive(false);
        }
    }
}
