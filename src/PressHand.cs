/*
 * Raises the inspector-wired OnPress event as soon as a pointer goes down on this element, before
 * release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class PressHand : MonoBehaviour, IPointerDownHandler 
{
    public ButtonPressEvent OnPress = new ButtonPressEvent();
    public void OnPointerDown(PointerEventData eventData)
    {
        OnPress.Invoke();
    }

    [System.Serializable]
    public class ButtonPressEvent : UnityEvent { }
}
