using UnityEngine;

public class openthis : MonoBehaviour
{
    public GameObject pnl;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Only shows the panel; closing it has to happen somewhere else.
    /// </summary>
    public void bee()
    {
        pnl.SetActive(true);
    }
}
