using UnityEngine;

public class ItemHighScore : MonoBehaviour {

    public UILabel LabelName;
    public UILabel LabelScore;
    public UILabel LabelDate;

    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start () {
	
	}
	
    /// <summary>
    /// Update this instance.
    /// </summary>
	void Update () {
	
	}

    /// <summary>
    /// Sets the highscore item.
    /// </summary>
    /// <param name="_place">Place.</param>
    /// <param name="_name">Name.</param>
    /// <param name="_score">Score.</param>
    public void setHighscoreItem(int _place, string _name, int _score, string _date) {
        // The place number stays plain; the name is wrapped in an NGUI colour tag that "[-]"
        // closes.
        LabelName.text = "#" + _place + " : " + "[00FF80]" + _name + "[-]";

        // -1 marks an empty filler place, so no score is shown for it.
        if(_score == -1) {
            LabelScore.text = "Score : " + "---";
        }else{
            LabelScore.text = "Score : " + "[FF0080]" + _score + "[-]";
        }

        LabelDate.text = "Date : " + _date;
    }
}
