using UnityEngine;

public class gonna : MonoBehaviour {
	
	public int myNumInPrefsList;//меняю в инспекторе
	
	public GameObject panel;//нажав получить награду откроется панель с пример таким текстом
	public string RewardObjectText; //напиши награду - 1000 очков подарок и получить
	public GameObject BB; 
	public string[] prefs;
	public int clicked;//чтобы запомнить, что награда получена 



	// Use this for initialization
	void Start () {
		// Hidden for good when RewardVisible is 0, and prefs are then never read.
		if(BB.GetComponent<rewardAds>().RewardVisible==0){
			gameObject.SetActive(false);
			return;
		}

		// rprefs1 is a comma list with one entry per reward. myNumInPrefsList must be inside it or
		// indexing throws. "1" marks the reward as claimed.
		prefs=PlayerPrefs.GetString("rprefs1").Split(',');

		if(prefs[myNumInPrefsList]=="1"){//1 - за каждую награду есть своя цифра в массиве
			clicked=1;
			gameObject.SetActive(false);
		}else {
			gameObject.SetActive(true);//этот объект появляется, если еще не получен
		}
	} 
	
	
	
	/// <summary>
	/// Opens the panel and tells checkRespond which object to hide and which entry to mark.
	/// </summary>
	public void rara(){
			panel.SetActive(true); //это объект с экрана просмтора рекламы
			panel.GetComponent<checkRespond>().whattohide=gameObject;//переменная в том объекте с ссылкой на этот в который встроено gonna
			panel.GetComponent<checkRespond>().currentNumInPrefsList=myNumInPrefsList; 
	
	}
}
