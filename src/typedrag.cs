/*
 * A button that hides itself at start and whenever normal's mode is not 3. kaka swaps its sprite
 * between spriteOnce and spriteDflt, and a wraps to 0 on the second press.
 */
using UnityEngine;
using UnityEngine.UI;



  public class typedrag : MonoBehaviour
{
  public Sprite spriteDflt, spriteOnce;
  public int a;
  public GameObject cam;
  void Start ()
  {
    GetComponent<UnityEngine.UI.Image>().sprite = spriteDflt;
    gameObject.SetActive(false);
  }

  public void kaka()
  {
    a++;
    if (a >= 2)
    {
      a = 0;
      GetComponent<UnityEngine.UI.Image>().sprite = spriteDflt;
    }
    else
    {
      GetComponent<UnityEngine.UI.Image>().sprite = spriteOnce;
    }
  }

  void Update () {
    if (cam.GetComponent<normal>().mode != 3) {
      gameObject.SetActive(false);
    }
  }
}
