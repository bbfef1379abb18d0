/*
 * Toggles a panel between two places by copying the local position of startPosPanel or panelPlace
 * into hideScroll. It also swaps this button's sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;
public class showhidepanel : MonoBehaviour
{
    public int switcher;
    public RectTransform hideScroll;
    public RectTransform panelPlace;
    public Sprite UpSpr;
    public Sprite DownSpr;
    public Vector3 startPos;
    public RectTransform startPosPanel;
    void Start()
    {
        switcher = 1;
        startPos = hideScroll.localPosition;
    }
    /// <summary>
    /// Switcher starts at 1. The first press wraps it to 0, moves the panel to panelPlace and shows
    /// UpSpr. The next press gives 1, returns the panel to startPosPanel and shows DownSpr.
    /// </summary>
    public void HidePanel()
    {
        switcher++;
        if (switcher >= 2)
        {
            switcher = 0;
            GetComponent<Image>().sprite = UpSpr;
            hideScroll.localPosition = panelPlace.localPosition;
        }
        else
        {
            GetComponent<Image>().sprite = DownSpr;
            hideScroll.localPosition = startPosPanel.localPosition;
        }
    }
}
