using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Vectrosity;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class isolate : MonoBehaviour
{
    public GameObject cam;
    public GameObject zomb;
    public GameObject doska;
    public List<GameObject> WeAre; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void isolater()
    {
        // The selection is copied into WeAre before DropSelection runs, so the colliders disabled
        // afterwards belong to the objects selected at call time.
        WeAre.Clear();
        for (int a = 0; a < zomb.GetComponent<addsel>().selectedUnits.Count; a++)
        {
            WeAre.Add(zomb.GetComponent<addsel>().selectedUnits[a]);
        }
        doska.GetComponent<doska>().DropSelection();
        for (int b = 0; b < WeAre.Count; b++)
        {
            // Each copied object needs a PolygonCollider2D. One without it throws here and stops
            // the loop.
            WeAre[b].GetComponent<PolygonCollider2D>().enabled = false;
        }
    }
}
