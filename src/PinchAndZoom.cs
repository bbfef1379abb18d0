/*
 * Zooms a camera by changing its orthographic size, driven by a two-finger pinch, the A and Q keys
 * and the mouse scroll wheel. Update reads the input and passes the pinch and scroll amounts to
 * Zoom. Zoom clamps the size, copies it to the slider, then holds it inside the slider's own
 * range. Update then rescales two objects held by the camera's normal component, plus gryszha, in
 * proportion to the size.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PinchAndZoom : MonoBehaviour
{
    public Camera cam;
    public Slider zoom;
    public Camera cam1;
    public GameObject gryszha;
    void Start()
    {


        // Replaces any camera set in the inspector with the one on this object; Update and Zoom
        // both use it from the first frame.
        cam = GetComponent<Camera>();

    }

    void Update()
    {
        if (Input.touchSupported && Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers move together, so the size grows and the view widens. For
            // example, fingers 300 px apart that are now 280 px apart give +20, and 20 × 0.05 adds
            // 1 to the size.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
            
            Zoom(deltaMagnitudeDiff, TouchZoomSpeed);

        }
        
        // The key steps bypass Zoom. The scroll call below still runs on every frame, even with a
        // zero axis, so the new size is clamped and copied to the slider in this same frame.
        if (Input.GetKeyDown(KeyCode.A))
        {
            cam.orthographicSize += 0.5f * MouseZoomSpeed;
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            cam.orthographicSize -= 0.5f * MouseZoomSpeed;
        }
       
        // A scroll of 0.1 changes the size by 0.1 at mouse speed 1.
        float scroll = Input.GetAxis("Mouse ScrollWheel");

        Zoom(scroll, MouseZoomSpeed);
        if (cam.fieldOfView < ZoomMinBound)
            cam.fieldOfView = ZoomMinBound;
        else if (cam.fieldOfView > ZoomMaxBound)
            cam.fieldOfView = ZoomMaxBound;
        // Scale follows the size: size 8 gives x and y scale 1, and size 16 gives 2. gryszha uses
        // 5 as its divisor instead of 8.
        cam.GetComponent<normal>().poki1.transform.localScale = new Vector3(cam.orthographicSize / 8f, cam.orthographicSize / 8f, 7);
        cam.GetComponent<normal>().poki2.transform.localScale = new Vector3(cam.orthographicSize / 8f, cam.orthographicSize / 8f, 7);
        gryszha.transform.localScale = new Vector3(cam.orthographicSize / 5f, cam.orthographicSize / 5f, 7);

    }

    private float MouseZoomSpeed = 1f;
    private float TouchZoomSpeed = 0.05f;
    private float ZoomMinBound = 0.1f;
    private float ZoomMaxBound = 179.9f;

    void Zoom(float deltaMagnitudeDiff, float speed)
    {


        cam.orthographicSize += deltaMagnitudeDiff * speed;

        cam.orthographicSize = Mathf.Clamp(cam.orthographicSize, ZoomMinBound, ZoomMaxBound);
        // The slider takes the value before the slider-range clamp below, but Slider.value keeps
        // itself within minValue and maxValue, so the two end up equal.
        zoom.value = cam.orthographicSize;

        if (cam.orthographicSize > zoom.maxValue)
        {
            cam.orthographicSize = zoom.maxValue;
        }
        if (cam.orthographicSize < zoom.minValue)
        {
            cam.orthographicSize = zoom.minValue;
        }
    }
}
