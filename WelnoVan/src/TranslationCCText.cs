using UnityEngine;

// permet de traduire des text dans la scene en fonction de la langue de l'iphone
public class TranslationCCText : MonoBehaviour {

    public UIFont FontJap;
    public UIFont FontChinese;
    public UIFont FontKorean;
    public UIFont FontRussian;

    // j'enleve cette ligne pour ne pas traduire les noms des joueurs, etc.
    public bool translateMe = true;

	// Use this for initialization
	void Start () 
    {
        string langue = TextManager.GetLang();

        // The label's text in the scene serves as the lookup key and is replaced by its
        // translation; turning off translateMe keeps text such as player names as entered.
        if (GetComponent<UILabel>() != null && translateMe)
        {
            string key = GetComponent<UILabel>().text;
            GetComponent<UILabel>().text = TextManager.GetText(key);
        }
	}

	// Update is called once per frame
	void Update () 
    {
        
	}
}
