/*
 * Zooms an orthographic camera in or out depending on who: 1 shrinks orthographicSize and 0 grows
 * it. gagaga takes a one-unit step clamped to 0.1 through 179.9, while Update adds 0.05 steps
 * during a counted hold, with no upper limit.
 */
using UnityEngine;
using UnityEngine.Events;

public class zommidze : MonoBehaviour
{
    public int who;
    public GameObject camerun;
    public int zazhim;
    // Use this for initialization
    void Start()
    {
        zazhim = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Release resets the counter, however short the press was.
        if (Input.GetMouseButtonUp(0) && zazhim > 0)
        {
            zazhim = 0;
        }

        // Update only counts while zazhim is above zero, and this class never raises it from zero,
        // so a hold starts only when it is set from outside.
        if (zazhim > 0)
        {
            zazhim = zazhim + 1;
            // Continuous zoom starts after 20 counted frames, at 0.05 per frame. Zooming in stops
            // at gagaga's lower limit of 0.1.
            if (zazhim > 20)
            {

                if (who == 1)
                {
                    camerun.GetComponent<Camera>().orthographicSize = camerun.GetComponent<Camera>().orthographicSize - 0.05f;
                }

                if (who == 0)
                {
                    camerun.GetComponent<Camera>().orthographicSize = camerun.GetComponent<Camera>().orthographicSize + 0.05f;
                }
                if (camerun.GetComponent<Camera>().orthographicSize < 0.1f)
                {
                    camerun.GetComponent<Camera>().orthographicSize = 0.1f;
                }
            }
        }
    }
    public void gagaga()
    {

        // Any who other than 0 or 1 only applies the clamps. Example: size 0.6 with who 1 becomes
        // -0.4 and is clamped to 0.1.
        if (who == 1)
        {
            camerun.GetComponent<Camera>().orthographicSize = camerun.GetComponent<Camera>().orthographicSize - 1f;
        }

        if (who == 0)
        {
            camerun.GetComponent<Camera>().orthographicSize = camerun.GetComponent<Camera>().orthographicSize + 1f;
        }
        if (camerun.GetComponent<Camera>().orthographicSize > 179.9f)
        {
            camerun.GetComponent<Camera>().orthographicSize = 179.9f;
        }
        if (camerun.GetComponent<Camera>().orthographicSize < 0.1f)
        {
            camerun.GetComponent<Camera>().orthographicSize = 0.1f;
        }
    }
}
