/*
 * Holds inspector references to a RawImage, a Color and a GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
public class ColorPicker : MonoBehaviour
{
    public RawImage tr;
    public Color tii;
    public GameObject Cube;

    public void trud(){
       
    }
}
