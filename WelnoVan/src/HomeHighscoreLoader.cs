/*
 * Builds a high-score list in an NGUI grid. loadHighScores first destroys rows left from an
 * earlier call. It then instantiates one prefab row per saved score from HighScoreManager and pads
 * with placeholder rows so at least 20 appear. Finally it asks the UIGrid to lay the rows out. The
 * items list is the only state kept between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeHighscoreLoader : MonoBehaviour {

    public UIGrid grid;
    public GameObject itemGridPrefab;

    List<GameObject> items;

	// Use this for initialization
	void Start () {
	    items = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void loadHighScores() {

        //destroy previously created items
        if(items != null) {
            if(items.Count > 0) {
                for(int i=0; i<items.Count; i++) {
                    Destroy(items[i]);
                }

                items.Clear();
            }
        }else{
            // Covers a call made before Start has created the list.
            items = new List<GameObject>();
        }

        //check existing highscores and save them in new highscores
        List<ScoreTop> highscore = HighScoreManager._instance.GetHighScore();

        for (int i = 0; i < highscore.Count; i++)
        {
            GameObject itemHS = (GameObject)Instantiate(itemGridPrefab);
            ItemHighScore itemScript = itemHS.GetComponent<ItemHighScore>();

            // A null entry still gets a row, but its labels keep the prefab's own text.
            if(highscore[i] != null){
                itemScript.setHighscoreItem((i+1), highscore[i].name, highscore[i].score, highscore[i].date);
            }

            itemScript.transform.parent = grid.transform;
            itemScript.transform.localScale = new Vector3(1f, 1f, 1f);
            itemScript.name = "itmHighScore" + Common.int2String0000(i);

            items.Add(itemHS);
        }

        //not enough items, fill up to 20 with "no name yet" entries
        if(highscore.Count < 20) {
            // Numbering continues after the saved scores: with 3 scores, placeholders get ranks 4
            // through 20, and the -1 score makes ItemHighScore show dashes.
            for(int i=(highscore.Count+1); i<21; i++) {
                GameObject itemHS = (GameObject)Instantiate(itemGridPrefab);
                ItemHighScore itemScript = itemHS.GetComponent<ItemHighScore>();

                itemScript.setHighscoreItem(i, "---", -1, string.Empty);

                itemScript.transform.parent = grid.transform;
                itemScript.transform.localScale = new Vector3(1f, 1f, 1f);
                itemScript.name = "itmHighScore" + Common.int2String0000(i);

                items.Add(itemHS);
            }
        }

        // Requests a layout pass so the grid positions the newly parented rows.
        grid.repositionNow = true;
    }
}
