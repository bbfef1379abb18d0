/*
 * Stores in intersect the most recent colliding object that has a LineRenderer; each such hit
 * overwrites it and nothing here clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class zalcheck : MonoBehaviour
{
    public GameObject intersect;

    // Use this for initialization
    void Start ()
	{
		
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.GetComponent<LineRenderer>() != null)
        {
            intersect = col.gameObject;
            
        }
    }   
}
