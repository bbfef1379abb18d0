using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives every selected stroke an enabled collider and a Rigidbody2D, runs the board's DropSelection, then
/// makes sure the colliders are on again.
/// </summary>
public class addrgbody : MonoBehaviour
{
    public GameObject cam;
    public GameObject zomb;
    public GameObject doska;
    public List<GameObject> WeAre;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void rigggg()
    {
        // WeAre is rebuilt on each call, so it only ever lists the strokes of the latest call.
        WeAre.Clear();
        for (int i = 0; i < zomb.GetComponent<addsel>().selectedUnits.Count; i++)
        {
            zomb.GetComponent<addsel>().selectedUnits[i].GetComponent<PolygonCollider2D>().enabled = true;
            // AddComponent runs on every call, so calling twice on the same stroke tries to add a
            // second Rigidbody2D.
            zomb.GetComponent<addsel>().selectedUnits[i].AddComponent<Rigidbody2D>();
            WeAre.Add(zomb.GetComponent<addsel>().selectedUnits[i]);
        }

        doska.GetComponent<doska>().DropSelection();
        // Colliders are enabled again after DropSelection, so they are on when this method returns whatever
        // DropSelection did to them.
        for (int i = 0; i < WeAre.Count; i++)
        {
           
            WeAre[i].GetComponent<PolygonCollider2D>().enabled = true;
        }    
    }

}
