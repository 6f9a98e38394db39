/*
 * Shrinks this object once, at start, according to the current TextManager language. Each listed
 * language code has an Inspector-set percentage, and when that value is below 100 the local X and
 * Y scale are multiplied by it divided by 100. Z is left alone. Values of 100 or more do nothing,
 * and a language matching no branch keeps the original scale.
 */
using UnityEngine;

public class ResizeFontTranslation : MonoBehaviour {

    // Public variables to set
    public float JapaneseResize = 100f;
    /// <summary>
    /// Like JapaneseResize, each of these is a percentage of the existing scale; only values below
    /// 100 take effect, so the defaults of 100 leave the object as placed.
    /// </summary>
    public float KoreanResize = 100f;
    public float ChineseResize = 100f;
    public float LithuanianResize = 100f;
    public float PortugueseResize = 100f;
    public float ItalianResize = 100f;
    public float CzechResize = 100f;
    public float GermanResize = 100f;
    public float PolishResize = 100f;
    public float RussianResize = 100f;
    public float SerboCroatianResize = 100f;
    public float FrenchResize = 100f;

	// Use this for initialization
	void Start () 
    {
        // GetLang is called again for each branch tested; the first matching code wins, and codes
        // are compared exactly, so any other spelling matches nothing.
        if (TextManager.GetLang() == "ja"){
            // A value of 100 or more is ignored, so this script can only shrink, never enlarge; 0
            // collapses width and height to zero.
            if (JapaneseResize < 100f){
                // Example: with JapaneseResize 80 and a local scale of (2, 1, 1), the result is
                // (1.6, 0.8, 1), applied once since it runs only in Start.
                transform.localScale = new Vector3(transform.localScale.x * (JapaneseResize / 100f),
                transform.localScale.y * (JapaneseResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "ko"){
            if (KoreanResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (KoreanResize / 100f),
                transform.localScale.y * (KoreanResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "zhcn"){
            // The Chinese branch is chosen by the code zhcn, not zh, and the Portuguese one below
            // by ptbr.
            if (ChineseResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (ChineseResize / 100f),
                transform.localScale.y * (ChineseResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "lt"){
            if (LithuanianResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (LithuanianResize / 100f),
                transform.localScale.y * (LithuanianResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "ptbr"){
            if (PortugueseResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (PortugueseResize / 100f),
                transform.localScale.y * (PortugueseResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "it"){
            if (ItalianResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (ItalianResize / 100f),
                transform.localScale.y * (ItalianResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "cs"){
            if (CzechResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (CzechResize / 100f),
                transform.localScale.y * (CzechResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "de"){
            if (GermanResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (GermanResize / 100f),
                transform.localScale.y * (GermanResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "pl"){
            if (PolishResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (PolishResize / 100f),
                transform.localScale.y * (PolishResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "ru"){
            if (RussianResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (RussianResize / 100f),
                transform.localScale.y * (RussianResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "sr"){
            // SerboCroatianResize is tied to the code sr.
            if (SerboCroatianResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (SerboCroatianResize / 100f),
                transform.localScale.y * (SerboCroatianResize / 100f),
                transform.localScale.z);
            }
        }else if (TextManager.GetLang() == "fr"){
            // French is the last branch; any unlisted code, such as en, falls through with no
            // change.
            if (FrenchResize < 100f){
                transform.localScale = new Vector3(transform.localScale.x * (FrenchResize / 100f),
                transform.localScale.y * (FrenchResize / 100f),
                transform.localScale.z);
            }
        }
	}

	// Update is called once per frame
	void Update () 
    {
        
	}
}
