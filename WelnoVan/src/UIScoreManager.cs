/*
 * A single player's score card. ScoreManager creates it, places it with setScorePanelPosition,
 * binds a BowlingPlayer through setPlayer and later calls displayScore. displayScore fills in the
 * name, the two throw boxes and running total of each of the ten frames, the tenth frame's third
 * box and the overall total. All labels come from the player's framesArray, which must hold at
 * least ten frames.
 */
using UnityEngine;

public class UIScoreManager : MonoBehaviour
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

	public UIPanel ScorePanel;
	public UITexture ScoreBackground;

    public BowlingPlayer player;

    void Start()
    { 
        // Requires an object named CameraScore that has a Camera; its aspect is fixed at 0.6 every
        // time a card starts.
        GameObject.Find("CameraScore").GetComponent<Camera>().aspect = 0.6f;

        if (Screen.height > 480)
        {
            float screenApsectTarget = 0.6f;
            float screenAspect = (float)Screen.width / (float)Screen.height;
            float aspect = screenApsectTarget / screenAspect;
            aspect =  ((float) Screen.height) / 800;
        }
    }

    void Update()
    {

    }

	public void setScorePanelPosition(float delta){
		// Moves the panel by delta from its current y and resets x and z to 0.
		ScorePanel.transform.localPosition = new Vector3(0, ScorePanel.transform.localPosition.y + delta, 0);
	}

	public void setScorePanelPosition(float delta, float posY){
		// Places the panel at posY plus delta, ignoring its current y, so repeated calls give the
		// same position.
		ScorePanel.transform.localPosition = new Vector3(0, posY + delta, 0);
	}

    public void setPlayer(BowlingPlayer p)
    {
        player = p;
    }

    public void displayScore()
    {
        // setPlayer must have run first, since a null player throws here.
        LabelName.text = player.PlayerName;

        // Frame index i fills the labels numbered i+1, so index 9 goes to the 010 labels.
        setTableScore(player.Score.framesArray[0], LabelScore001Total, LabelScore00101, LabelScore00102);
        setTableScore(player.Score.framesArray[1], LabelScore002Total, LabelScore00201, LabelScore00202);
        setTableScore(player.Score.framesArray[2], LabelScore003Total, LabelScore00301, LabelScore00302);
        setTableScore(player.Score.framesArray[3], LabelScore004Total, LabelScore00401, LabelScore00402);
        setTableScore(player.Score.framesArray[4], LabelScore005Total, LabelScore00501, LabelScore00502);
        setTableScore(player.Score.framesArray[5], LabelScore006Total, LabelScore00601, LabelScore00602);
        setTableScore(player.Score.framesArray[6], LabelScore007Total, LabelScore00701, LabelScore00702);
        setTableScore(player.Score.framesArray[7], LabelScore008Total, LabelScore00801, LabelScore00802);
        setTableScore(player.Score.framesArray[8], LabelScore009Total, LabelScore00901, LabelScore00902);
        setTableScore(player.Score.framesArray[9], LabelScore010Total, LabelScore01001, LabelScore01002);

        // Third tenth-frame throw: "X" for 10, "/" when, after a strike, it clears the pins that
        // the second throw left standing, and "-" until it is thrown. For example, 10, 7, 3 shows X, 7, /.
        if (player.Score.framesArray[9].ThirdThrow > -1)
        {
            if (player.Score.framesArray[9].ThirdThrow == 10)
            {
                LabelScore01003.text = "X";
            }
            else if (player.Score.framesArray[9].FirstThrow == 10 && player.Score.framesArray[9].SecondThrow != 10 && (player.Score.framesArray[9].SecondThrow + player.Score.framesArray[9].ThirdThrow) == 10)
            {
                LabelScore01003.text = "/";
            }
            else
            {
                LabelScore01003.text = player.Score.framesArray[9].ThirdThrow.ToString();
            }
        }
        else
        {
            LabelScore01003.text = "-";
        }

        LabelScoreTotalTotal.text = player.Score.ScoreTotal.ToString();

        // The overall total turns red once this player's game is over.
        if (player.GameIsOver)
        {
            LabelScoreTotalTotal.color = Color.red;
        }
    }

    /// <summary>
    /// Uses the same rules as ScoreManager.setTableScore. A 10 shows "X" with an empty second box,
    /// 4 then 6 shows "4" and "/", 3 then 5 shows "3" and "5", and a frame with no throw shows "-"
    /// in all three labels.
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

				// After a strike the second box is left as set above, so it stays empty.
				if (frame.FirstThrow != 10) 
					throw2.text = string.Empty;
			}
			
			// The total shows "-" while CanDisplayScore is false; when it is true, the total is
			// written only if CumulatedScore is not -1.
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
}
