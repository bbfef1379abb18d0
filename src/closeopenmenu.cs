/*
 * Toggles every listOfSheet object and this button's sprite between closed and open on each kkko
 * call, starting closed.
 */
using UnityEngine;
using UnityEngine.UI;
public class closeopenmenu : MonoBehaviour
{
    public GameObject[] listOfSheet;
    public Sprite closeImage;
    public Sprite openImage;
    public int a;
    // Start is called before the first frame update
    void Start()
    {
        // Setting a to 1 means the kkko call below reaches 2, resets a to 0 and closes the sheets.
        a = 1;
        kkko();
    }

    public void kkko(){
        a++;
        // a alternates between 0 and 1: from 0 it becomes 1 (open), from 1 it becomes 2 and resets
        // to 0 (closed).
        if(a>=2){
            a=0;
            GetComponent<Image>().sprite = closeImage;
            for(int i = 0; i<listOfSheet.Length; i++){
listOfSheet[i].SetActive(false);
            }
        }else{
           GetComponent<Image>().sprite = openImage;
            for(int i = 0; i<listOfSheet.Length; i++){
listOfSheet[i].SetActive(true);
            }
        }
    }
}
