using UnityEngine;

public class zina : MonoBehaviour
{
	/// <summary>
	/// Starts at 1 unless it is changed in the inspector.
	/// </summary>
	public int xyq=1;
    // Use this for initialization
    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {

    }
}
