/*
 * Runs the turn order and frame progress of a bowling game for several players and keeps one score
 * card per player. addPlayer creates a BowlingPlayer and a card from the UIScore prefab at the
 * same index, so players and UIScoreMangagers must stay in step, because HighLightPlayer and
 * displayScore walk both lists by index. After a throw is recorded in the current frame,
 * nextFrameAndThrow moves that player's frame and throw forward, sets MustChangePlayer when the
 * turn ends and updates GameIsOver; NextPlayer then passes the turn on. A throw holds -1 until it
 * is made, and frame index 9 is the tenth frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelScore001Total;
    public UILabel LabelScore00101;
    public UILabel LabelScore00102;
    public UILabel LabelScore002Total;
    public UILabel LabelScore00201;
    public UILabel LabelScore00202;
    public UILabel LabelScore003Total;
    public UILabel LabelScore00301; 
    public UILabel LabelScore00302;
    public UILabel LabelScore004Total;
    public UILabel LabelScore00401;
    public UILabel LabelScore00402; 
    public UILabel LabelScore005Total;
    public UILabel LabelScore00501; 
    public UILabel LabelScore00502;
    public UILabel LabelScore006Total;
    public UILabel LabelScore00601;
    public UILabel LabelScore00602;
    public UILabel LabelScore007Total;
    public UILabel LabelScore00701;
    public UILabel LabelScore00702;
    public UILabel LabelScore008Total;
    public UILabel LabelScore00801;
    public UILabel LabelScore00802;
    public UILabel LabelScore009Total;
    public UILabel LabelScore00901;
    public UILabel LabelScore00902;
    public UILabel LabelScore010Total;
    public UILabel LabelScore01001;
    public UILabel LabelScore01002;
    public UILabel LabelScore01003;
    public UILabel LabelScoreTotalTotal;

	public GameObject ScoreContainer;
	private List<GameObject> UIScoreMangagers = new List<GameObject>();
	public GameObject UIScore;

	#region singleton
	public static ScoreManager instance;

	void Start ()
	{
		// A second ScoreManager destroys its whole GameObject, not just the component.
		if (instance != null && instance != this) {
			Destroy (this);
			Destroy (gameObject);
			return;
		}
        // Both lists are replaced with empty ones here, so any player added before Start is
        // dropped.
        players = new List<BowlingPlayer>();
        UIScoreMangagers = new List<GameObject>();
        gameIsOver = false;
        instance = this;
        currentPlayerIndex = 0;
        
	}

	void Update () {
	}
	#endregion

    public List<BowlingPlayer> players;
    public int currentPlayerIndex;
    /// <summary>
    /// nextFrameAndThrow sets this when the current player's turn ends; only NextPlayer clears it.
    /// </summary>
    public bool MustChangePlayer;

    private bool gameIsOver;

    /// <summary>
    /// Clears the player list and destroys their score cards, so players added again get their own
    /// cards at the same indexes; the turn goes back to the first player.
    /// </summary>
    public void clearPlayers()
    {
        players.Clear();
        foreach (GameObject card in UIScoreMangagers)
            Destroy(card);
        UIScoreMangagers.Clear();
        currentPlayerIndex = 0;
    }

    public void addPlayer(string name)
    {
        BowlingPlayer bp = new BowlingPlayer();
        bp.PlayerName = name; 
        players.Add(bp);

		// The card is parented under ScoreContainer at the origin with unit scale, then moved up
		// one card height for each card already present.
		GameObject go = Instantiate (UIScore) as GameObject;
		go.transform.parent = ScoreContainer.transform;
		go.GetComponent<UIScoreManager>().ScorePanel = go.GetComponent<UIPanel>();
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;

		if(UIScoreMangagers.Count > 0){
			// Card height is the background's y scale times the panel's y scale; with a height of
			// 40 and a panel scale of 1, the third card (two already present) goes 80 above the
			// origin.
			float deltaY = go.GetComponent<UIScoreManager>().ScoreBackground.transform.localScale.y;
			deltaY *= go.GetComponent<UIScoreManager>().ScorePanel.transform.localScale.y;
			go.GetComponent<UIScoreManager>().setScorePanelPosition(deltaY * UIScoreMangagers.Count);
		}

		go.GetComponent<UIScoreManager>().setPlayer(bp);
		UIScoreMangagers.Add(go);
    }

    public void setScorePosition(){

		// Needs at least one card; the first card's current y is the base for every card.
		float ty = UIScoreMangagers[0].GetComponent<UIScoreManager>().ScorePanel.transform.localPosition.y;
	
		for(int s=0; s<UIScoreMangagers.Count;s++){
			float deltaY = UIScoreMangagers[s].GetComponent<UIScoreManager>().ScoreBackground.transform.localScale.y;
			deltaY *= UIScoreMangagers[s].GetComponent<UIScoreManager>().ScorePanel.transform.localScale.y;
			// Card s goes to the base plus height times (Count - s). With three cards the first
			// sits three heights up and the last one height up, the reverse of the order addPlayer
			// gives.
			UIScoreMangagers[s].GetComponent<UIScoreManager>().setScorePanelPosition(deltaY * (UIScoreMangagers.Count +1 - (s+1)), ty);
		}
    }

    public int PlayersCount()
    {
        return players.Count;
    }

    public void NextPlayer()
    {
        // The turn wraps from the last player back to index 0.
        if (currentPlayerIndex == players.Count - 1)
        {
            currentPlayerIndex = 0;
        }
        else
        {
            currentPlayerIndex++;
        }

        MustChangePlayer = false;
    }

    public void setCurrentPlayer(int index)
    {
        // Any value is stored as given; currentPlayer indexes players with it, so it must be below
        // PlayersCount.
        currentPlayerIndex = index;
    }


    public int getCurrentPlayerIndex()
    {
        return currentPlayerIndex;
    }


    public BowlingPlayer currentPlayer()
    {
		if(players.Count == 0)
			throw new UnityException("NO PLAYER SET !");
        return players[currentPlayerIndex];
    }

    public void nextFrameAndThrow()
    {
        BowlingPlayer currentPlayer = this.currentPlayer();
        Frame f = currentPlayer.Score.framesArray[currentPlayer.CurrentFrame];

        // Once a third throw is recorded, the player's game ends and the turn passes on.
        if (f.ThirdThrow > -1)
        {
            MustChangePlayer = true;
            currentPlayer.GameIsOver = true;
        }
        else if (f.FirstThrow > -1 && f.SecondThrow > -1)
        {
            // In the tenth frame a third throw is granted after two strikes, after a strike and
            // then a non-strike, or after a spare. For example 7 then 3 on throw 2 moves to throw
            // 3, while 7 then 2 ends the game.
            if (currentPlayer.CurrentFrame == 9 && f.FirstThrow == 10 && f.SecondThrow == 10)
            {
                currentPlayer.CurrentThrow = 3;
            }
            else if (currentPlayer.CurrentFrame == 9 && f.FirstThrow == 10 && f.SecondThrow > -1 && f.SecondThrow < 10 && currentPlayer.CurrentThrow == 2)
            {
                currentPlayer.CurrentThrow = 3;
            }
            else if (currentPlayer.CurrentFrame == 9 && (f.FirstThrow + f.SecondThrow) == 10 && currentPlayer.CurrentThrow == 2)
            {
                currentPlayer.CurrentThrow = 3;
            }
            else if (currentPlayer.CurrentFrame == 9 && f.FirstThrow > -1 && f.SecondThrow > -1)
            {
                MustChangePlayer = true;
                currentPlayer.GameIsOver = true;
            }
            else
            {
                // In frames 0 to 8, once both throws are made, play moves to the next frame's
                // first throw and the turn ends.
                currentPlayer.CurrentFrame++;
                currentPlayer.CurrentThrow = 1;
                MustChangePlayer = true;
            }
        }
        else if (currentPlayer.CurrentFrame == 9 && currentPlayer.CurrentThrow == 1 && f.FirstThrow == 10 || 
			currentPlayer.CurrentFrame == 9 && currentPlayer.CurrentThrow == 2 && f.SecondThrow == 10)
        {
            currentPlayer.CurrentThrow += 1;
        }
        else if (f.FirstThrow == 10)
        {
            currentPlayer.CurrentFrame += 1;
            currentPlayer.CurrentThrow = 1;
            MustChangePlayer = true;
        }
        else if (currentPlayer.CurrentThrow == 1)
        {
            currentPlayer.CurrentThrow = 2;
        }

        int playersEnded = 0;
        for(int i=0; i<players.Count; i++){
            if(players[i].GameIsOver)
                playersEnded++;
        }

        // The game is over only when every player has finished.
        gameIsOver = playersEnded == players.Count;
    }

    public void HighLightPlayer()
    {
        for (int i = 0; i < PlayersCount(); i++)
        {
            UIScoreManager sv = UIScoreMangagers[i].GetComponent<UIScoreManager>();

            // The current player's name is red on a fully opaque background; every other player's
            // name is black on a background with alpha 32/255.
            if (i == currentPlayerIndex)
            {
                sv.LabelName.color = Color.red;
                sv.ScoreBackground.color = new Color(1, 1, 1, 1);
            }
            else
            {
                sv.LabelName.color = Color.black;
                sv.ScoreBackground.color = new Color(1, 1, 1, 32f / 255f);
            }
        }
    }

    public void displayScore()
    {
        for (int i = 0; i < PlayersCount(); i++)
        {
            UIScoreManager sv = UIScoreMangagers[i].GetComponent<UIScoreManager>();
            sv.displayScore();
        }
    }

    public bool GameIsOver
    {
        get { return gameIsOver; }
        set { gameIsOver = value; }
    }

    /// <summary>
    /// A value of -1 marks a throw not yet made. A strike shows "X" and blanks the second box, a
    /// second throw that makes ten shows "/", a second 10 in the tenth frame shows "X", and any
    /// other count shows as a number; for example 7 then 3 shows "7" and "/".
    /// </summary>
    public void setTableScore(Frame frame, UILabel total, UILabel throw1, UILabel throw2)
    {
        if (frame.FirstThrow > -1)
        {
            if (frame.FirstThrow > -1)
            {
                if (frame.FirstThrow == 10)
                {
                   throw1.text = "X";
                    throw2.text = string.Empty;
                }
                else
                {
                    throw1.text = frame.FirstThrow.ToString();
                }
            }
            else
            {
                throw1.text = "-";
            }

            if (frame.SecondThrow > -1)
            {

                if (frame.FirstThrow != 10 && (frame.FirstThrow + frame.SecondThrow) == 10)
                {
                    throw2.text = "/";
                }
                else if (frame.SecondThrow == 10 && frame.FrameNumberIndex == 9)
                {
                    throw2.text = "X";
                }
                else
                {
                    throw2.text = frame.SecondThrow.ToString();
                }
            }
            else
            {
                  if (frame.FirstThrow != 10) 
                    throw2.text = string.Empty;
            }

            // If CanDisplayScore is true but CumulatedScore is -1, the total label keeps its old
            // text.
            if (frame.CanDisplayScore)
            {
                if (frame.CumulatedScore > -1)
                {
                    total.text = frame.CumulatedScore.ToString();
                }
            }
            else
            {
                total.text = "-";
            }
        }
        else
        {
            total.text = "-";
            throw1.text = "-";
            throw2.text = "-";
        }
    }
	
	public void hideScoresNow(){
		// Started by name; after 0.1 s every card is deactivated along with its children, and
		// displayScoresNow reverses this in the same way.
		StartCoroutine("hideScoresThread");
	}
	
	IEnumerator hideScoresThread(){
		
		yield return new WaitForSeconds(.1f);
		
		for(int i=0; i<UIScoreMangagers.Count; i++){
	        UIScoreMangagers[i].SetActiveRecursively(false);
		}
	}
	
	public void displayScoresNow(){
		StartCoroutine("displayScoresThread");
	}
	
	IEnumerator displayScoresThread(){
		yield return new WaitForSeconds(.1f);
		
		for(int i=0; i<UIScoreMangagers.Count; i++){
	        UIScoreMangagers[i].SetActiveRecursively(true);
		}
	}
}
