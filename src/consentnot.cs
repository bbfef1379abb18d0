/*
 * At start, shows privacypol when "consentagree" is empty or unset; otherwise it loads SampleScene
 * straight away without showing the prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class consentnot : MonoBehaviour
{
    public string consento;
    public GameObject privacypol;
    // Start is called before the first frame update
    void Start()
    {
       
        consento = PlayerPrefs.GetString("consentagree");
        if(consento.Length ==0){
            privacypol.SetActive(true);
        }else{
            SceneManager.LoadScene("SampleScene");
        }
    }

    void Update()
    {
        
    }
}
