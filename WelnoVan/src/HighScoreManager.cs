using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The best scores, best first and at most MAX_SCORES, kept in PlayerPrefs so they last from one
/// run to the next.
/// </summary>
public class HighScoreManager {

	private const int MAX_SCORES = 20;

	private static HighScoreManager instance;

	public static HighScoreManager _instance {
		get {
			if (instance == null) {
				instance = new HighScoreManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// A score equal to a kept one goes after it; a score below all of a full list is dropped.
	/// </summary>
	public void SaveHighScore(string name, int score) {
		List<ScoreTop> scores = GetHighScore();
		ScoreTop entry = new ScoreTop();
		entry.name = name;
		entry.score = score;

		int place = scores.FindIndex(s => s.score < score);
		scores.Insert(place < 0 ? scores.Count : place, entry);

		for (int i = 0; i < scores.Count && i < MAX_SCORES; i++) {
			PlayerPrefs.SetString("HighScore" + i + "name", scores[i].name);
			PlayerPrefs.SetInt("HighScore" + i + "score", scores[i].score);
			PlayerPrefs.SetString("HighScore" + i + "date", scores[i].date);
		}
		PlayerPrefs.Save();
	}

	public List<ScoreTop> GetHighScore() {
		List<ScoreTop> scores = new List<ScoreTop>();
		for (int i = 0; i < MAX_SCORES && PlayerPrefs.HasKey("HighScore" + i + "score"); i++) {
			ScoreTop entry = new ScoreTop();
			entry.name = PlayerPrefs.GetString("HighScore" + i + "name");
			entry.score = PlayerPrefs.GetInt("HighScore" + i + "score");
			entry.date = PlayerPrefs.GetString("HighScore" + i + "date");
			scores.Add(entry);
		}
		return scores;
	}
}
