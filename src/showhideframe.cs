/*
 * hideFramePanel toggles switcher between 1 and 0 and caches meButton's RectTransform in myButt.
 */
using UnityEngine;
using UnityEngine.UI;
public class showhideframe : MonoBehaviour
{
    public Sprite UpSpr;
    public Sprite DownSpr;
    public int switcher;
    public GameObject meButton;
    public RectTransform myButt;
    public RectTransform myPanel;
    public RectTransform myFrames;
    public float myFramesX;
    public float myFramesY;
    void Start()
    {
        switcher = 1;
        
    }
    /// <summary>
    /// Starting from 1, the first call gives 2, which wraps to 0. The next call gives 1 again.
    /// </summary>
    public void hideFramePanel()
    {
        switcher++;
        
        myButt = meButton.GetComponent<RectTransform>();
        if (switcher >= 2)
        {
            switcher = 0;
        }
        
    }
}
