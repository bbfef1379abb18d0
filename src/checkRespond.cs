/*
 * Runs a panel that offers a feature in exchange for watching a rewarded advertisement. Depending
 * on visiblenot, kaku either hides the panel's image and controls or shows a localized yes/no
 * prompt; Start runs kaku and then deactivates the panel. AdSuccess records the unlock in the
 * comma-separated PlayerPrefs key "rprefs1", follows up according to cubidze, and hides the panel.
 * AdError shows a localized error text with only the close button, and it undoes the audio pause
 * set by onStartRewardAds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class checkRespond : MonoBehaviour
{
    public Canvas adsCanvas;
    /// <summary>
    /// Index into the "rprefs1" list that AdSuccess sets to "1"; a negative value skips the
    /// recording.
    /// </summary>
    public int currentNumInPrefsList;
    public GameObject admobads;
    public Vector3 pposi;
    public GameObject sndk;
    public GameObject clvk;
    public GameObject scs;
    public GameObject lsig;
    /// <summary>
    /// Parsed with int.Parse when cubidze is 1, so it must hold an integer string or AdSuccess
    /// throws FormatException.
    /// </summary>
    public string inna;
    public int typeBox;
    public GameObject BB;
    /// <summary>
    /// When this is 0, kaku hides the panel's image and controls; any other value shows the prompt.
    /// </summary>
    public int visiblenot;
    public GameObject caption;
    public GameObject yesbutton;
    public GameObject nobutton;
    public GameObject closebutton;
    public GameObject AdsCuboid;
    public GameObject imagestic;
    public GameObject whattohide;
    public GameObject textik;
    public GameObject ThumbItem;
    public Sprite thSp;
    /// <summary>
    /// Chooses AdSuccess's follow-up: 1 calls scoto, 2 calls kabak while the whattohide button is
    /// interactable, and any other value only hides whattohide.
    /// </summary>
    public int cubidze;
    public GameObject chipa;
    public GameObject clonelo;
    // Start is called before the first frame update
    void Start()
    {
        kaku();
             gameObject.SetActive(false);
    }

    public void kaku(){
        if(visiblenot == 0){
              GetComponent<Image>().enabled = false;
               closebutton.SetActive(false);
              caption.SetActive(false);
              textik.SetActive(false);
              yesbutton.SetActive(false);
              nobutton.SetActive(false);
        }else{
             // Reactivates the panel itself, because Start leaves it inactive.
             gameObject.SetActive(true);
              GetComponent<Image>().enabled = true;
              // The close button stays hidden while the prompt is shown; in this class only
              // AdError turns it on.
              closebutton.SetActive(false);
              // English is set first so that a language with no matching branch below keeps it.
              textik.GetComponent<Text>().text = "You will get access to this function after watching a short advertisement. Continue?";
             
              // A saved "language" value longer than one character is matched exactly; otherwise,
              // including when the key is unset and reads as "", the device's system language
              // decides.
              if(PlayerPrefs.GetString("language").Length>1){
if(PlayerPrefs.GetString("language") == "Русский"){
 textik.GetComponent<Text>().text = "Вы получите доступ к этой функции после просмотра короткой рекламы. Продолжить?";
}
if(PlayerPrefs.GetString("language") == "English"){
 textik.GetComponent<Text>().text = "You will get access to this function after watching a short advertisement. Continue? ";
}
if(PlayerPrefs.GetString("language") == "Deutsche"){
 textik.GetComponent<Text>().text = "Sie erhalten Zugriff auf diese Funktion, nachdem Sie sich eine kurze Anzeige angesehen haben. Weitermachen?";
}
if(PlayerPrefs.GetString("language") == "Español"){
 textik.GetComponent<Text>().text = "Obtendrá acceso a esta función después de ver un breve anuncio. ¿Continuar?";
}
if(PlayerPrefs.GetString("language") == "Français"){
 textik.GetComponent<Text>().text = "Vous aurez accès à cette fonction après avoir regardé une courte publicité. Continuer?";
}
if(PlayerPrefs.GetString("language") == "Português"){
 textik.GetComponent<Text>().text = "Você terá acesso a esta função após assistir a um pequeno anúncio. Continuar?";
}
if(PlayerPrefs.GetString("language") == "日本"){
 textik.GetComponent<Text>().text = "短い広告を見た後、この機能にアクセスできます。 続く？";
} 
        }else{
if(Application.systemLanguage == SystemLanguage.Russian){ 
 textik.GetComponent<Text>().text = "Вы получите доступ к этой функции после просмотра короткой рекламы. Продолжить?";}
if(Application.systemLanguage == SystemLanguage.Portuguese){ 
 textik.GetComponent<Text>().text = "Você terá acesso a esta função após assistir a um pequeno anúncio. Continuar?";}
if(Application.systemLanguage == SystemLanguage.German){ 
 textik.GetComponent<Text>().text = "Sie erhalten Zugriff auf diese Funktion, nachdem Sie sich eine kurze Anzeige angesehen haben. Weitermachen?";}
if(Application.systemLanguage == SystemLanguage.French){ 
 textik.GetComponent<Text>().text = "Vous aurez accès à cette fonction après avoir regardé une courte publicité. Continuer?";}
if(Application.systemLanguage == SystemLanguage.Japanese){ 
 textik.GetComponent<Text>().text = "短い広告を見た後、この機能にアクセスできます。 続く？";}
if(Application.systemLanguage == SystemLanguage.Spanish){ 
 textik.GetComponent<Text>().text = "Obtendrá acceso a esta función después de ver un breve anuncio. ¿Continuar?";}
}
              
              textik.SetActive(true);
              caption.SetActive(true);
              yesbutton.SetActive(true);
              nobutton.SetActive(true);
        }
    }


        public void onStartRewardAds()
    {
       // Pauses every AudioListener; AdError sets the pause back to false.
       AudioListener.pause = true;
    }

     public void AdSuccess()
     {
        // Rebuilds "rprefs1" with the chosen entry set to "1": with "0,0,0,0,0,0" and index 2 the
        // stored text becomes "0,0,1,0,0,0". An index at or past the entry count throws
        // IndexOutOfRangeException.
        if(currentNumInPrefsList >= 0){
         String[] saves = PlayerPrefs.GetString("rprefs1").Split(',');
         saves[currentNumInPrefsList] = "1";
         String word = "";
         String a = ",";
                for (int i = 0; i < saves.Length; i++) {
                   // The last entry gets no trailing comma, so the number of entries stays the
                   // same after each rewrite.
                   if(i == saves.Length-1){ a=""; }
                    word += saves[i] + a; 
                }
        PlayerPrefs.SetString("rprefs1", word);
        }
        print("Ad Finished!  Respawning player!");
     
        if(cubidze == 1){
        // scoto re-runs kaku and deactivates the panel, the same sequence as Start.
        scoto(int.Parse(inna));
        }
          if(cubidze == 2){
              // An already non-interactable button makes AdSuccess return here, which leaves this
              // panel active.
              if(!whattohide.GetComponent<Button>().interactable){return;}
              kabak(new Vector3(chipa.transform.position.x, chipa.transform.position.y, chipa.transform.position.z));
               // Turning the button off makes any later AdSuccess with cubidze 2 stop at the check
               // above, so kabak runs once until something re-enables the button.
               whattohide.GetComponent<Button>().interactable = false;
          }
        // For cubidze 2, whattohide stays visible but non-interactable; for every other value it
        // is hidden.
        if(cubidze != 2){  whattohide.SetActive(false);}
        gameObject.SetActive(false);
        
     }

     public void AdError()
     {
        print("Ad has not been displayed");
        AudioListener.pause = false;
          // Turns the background image back on, because kaku turns it off when visiblenot is 0.
          GetComponent<Image>().enabled = true;
          textik.GetComponent<Text>().text = "Sorry! An error occurred while processing a request. You can close this panel and try again later.";
             
              if(PlayerPrefs.GetString("language").Length>1){
if(PlayerPrefs.GetString("language") == "Русский"){
 textik.GetComponent<Text>().text = "При обработке запроса произошла ошибка. Вы можете закрыть эту панель и повторить попытку позже.";
}
if(PlayerPrefs.GetString("language") == "English"){
 textik.GetComponent<Text>().text = "An error occurred while processing a request. You can close this panel and try again later.";
}
if(PlayerPrefs.GetString("language") == "Deutsche"){
 textik.GetComponent<Text>().text = "Beim Verarbeiten einer Anfrage ist ein Fehler aufgetreten. Sie können dieses Fenster schließen und es später erneut versuchen.";
}
if(PlayerPrefs.GetString("language") == "Español"){
 textik.GetComponent<Text>().text = "Ocurrió un error al procesar una solicitud. Puede cerrar este panel y volver a intentarlo más tarde.";
}
if(PlayerPrefs.GetString("language") == "Français"){
 textik.GetComponent<Text>().text = "Une erreur s'est produite lors du traitement d'une demande. Vous pouvez fermer ce panneau et réessayer plus tard.";
}
if(PlayerPrefs.GetString("language") == "Português"){
 textik.GetComponent<Text>().text = "Ocorreu um erro ao processar uma solicitação. Você pode fechar este painel e tentar novamente mais tarde.";
}
if(PlayerPrefs.GetString("language") == "日本"){
 textik.GetComponent<Text>().text = "リクエストの処理中にエラーが発生しました。 このパネルを閉じて、後で再試行できます。";
} 
        }else{
if(Application.systemLanguage == SystemLanguage.Russian){ 
 textik.GetComponent<Text>().text = "При обработке запроса произошла ошибка. Вы можете закрыть эту панель и повторить попытку позже.";}
if(Application.systemLanguage == SystemLanguage.Portuguese){ 
 textik.GetComponent<Text>().text = "Ocorreu um erro ao processar uma solicitação. Você pode fechar este painel e tentar novamente mais tarde.";}
if(Application.systemLanguage == SystemLanguage.German){ 
 textik.GetComponent<Text>().text = "Beim Verarbeiten einer Anfrage ist ein Fehler aufgetreten. Sie können dieses Fenster schließen und es später erneut versuchen.";}
if(Application.systemLanguage == SystemLanguage.French){ 
 textik.GetComponent<Text>().text = "Une erreur s'est produite lors du traitement d'une demande. Vous pouvez fermer ce panneau et réessayer plus tard.";}
if(Application.systemLanguage == SystemLanguage.Japanese){ 
 textik.GetComponent<Text>().text = "リクエストの処理中にエラーが発生しました。 このパネルを閉じて、後で再試行できます。";}
if(Application.systemLanguage == SystemLanguage.Spanish){ 
 textik.GetComponent<Text>().text = "Ocurrió un error al procesar una solicitud. Puede cerrar este panel y volver a intentarlo más tarde.";}
}
             // Yes and no are replaced by the close button, so the only choice left is to dismiss
             // the panel.
             yesbutton.SetActive(false);
              nobutton.SetActive(false);
              closebutton.SetActive(true);
    }

        public void kabak(Vector3 alle){
        
    } 

    /// <summary>
    /// innah is accepted but the panel is simply reset through kaku and then deactivated.
    /// </summary>
    public void scoto(int innah){
kaku();
        gameObject.SetActive(false);
    }
}
