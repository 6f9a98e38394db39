/*
 * Picks one fixed string for the UILabel on the same GameObject by switching on
 * Application.systemLanguage, and writes it once when the component wakes.
 */
using UnityEngine;
using Nix.Text.Json;
using Nix.Text;

/// <summary>
/// Sets the label once in Awake from the device language. Languages not listed fall back to
/// English.
/// </summary>
public class MoreGamesFromLabel : MonoBehaviour {

    /// <summary>
    /// Awake runs before the first Start, so the label already holds its text when it first draws.
    /// A later change of device language is not picked up while the object exists. Each case calls
    /// GetComponent&lt;UILabel&gt;(), so a GameObject without a UILabel throws a null reference
    /// here.
    /// </summary>
    private void Awake() {
        switch (Application.systemLanguage)
        {
            // The English case and the default write the same text, so English is shown both when
            // it is selected and for any language not matched below.
            case SystemLanguage.English:
                GetComponent<UILabel>().text = "More Games from";
                break;
            case SystemLanguage.French:
                GetComponent<UILabel>().text = "Plus de jeux de";
                break;
            case SystemLanguage.Spanish:
                GetComponent<UILabel>().text = "Mas juegos de";
                break;
            case SystemLanguage.Japanese:
                GetComponent<UILabel>().text = "他のゲーム";
                break;
            case SystemLanguage.Chinese:
                GetComponent<UILabel>().text = "更多游戏";
                break;
            case SystemLanguage.Korean:
                GetComponent<UILabel>().text = "더 많은 게임";
                break;
            case SystemLanguage.Portuguese:
                GetComponent<UILabel>().text = "Mais Jogos de";
                break;
            case SystemLanguage.Lithuanian:
                GetComponent<UILabel>().text = "Daugiau žaidimų iš";
                break;
            case SystemLanguage.Italian:
                GetComponent<UILabel>().text = "Altri Giochi da";
                break;
            case SystemLanguage.Czech:
                GetComponent<UILabel>().text = "Další hry z";
                break;
            case SystemLanguage.German:
                GetComponent<UILabel>().text = "Mehr Spiele aus";
                break;
            case SystemLanguage.Polish:
                GetComponent<UILabel>().text = "Więcej gier z";
                break;
            case SystemLanguage.Norwegian:
                GetComponent<UILabel>().text = "Flere spill fra";
                break;
            case SystemLanguage.Russian:
                GetComponent<UILabel>().text = "Больше игр из";
                break;
            // SerboCroatian uses Cyrillic here, so the label font must contain those glyphs, as it
            // must for the other non-Latin cases.
            case SystemLanguage.SerboCroatian:
                GetComponent<UILabel>().text = "Више од игре";
                break;
            case SystemLanguage.Danish:
                GetComponent<UILabel>().text = "Flere spil fra";
                break;
            case SystemLanguage.Romanian:
                GetComponent<UILabel>().text = "Mai multe jocuri de la";
                break;
            case SystemLanguage.Swedish:
                GetComponent<UILabel>().text = "Fler spel från";
                break;
            case SystemLanguage.Turkish:
                GetComponent<UILabel>().text = "Den fazla oyun";
                break;
            case SystemLanguage.Finnish:
                GetComponent<UILabel>().text = "Lisää pelejä";
                break;
            case SystemLanguage.Indonesian:
                GetComponent<UILabel>().text = "Lebih dari games";
                break;
            case SystemLanguage.Greek:
                GetComponent<UILabel>().text = "Περισσότερα παιχνίδια από";
                break;
            case SystemLanguage.Thai:
                GetComponent<UILabel>().text = "เกมอื่น ๆ";
                break;
            // Languages with no case, including SystemLanguage.Unknown, end up here.
            default:
                GetComponent<UILabel>().text = "More Games from";
                break;
        }
    }
}
