/*
 * Holds one bowler's game state: a name, frame and throw counters, a ScoreBowling tally and a
 * game-over flag. Each is exposed through plain get/set properties with no checks on the values.
 */
using UnityEngine;

public class BowlingPlayer {
		private string playerName;
		private int currentFrame;
		private int currentThrow;
		private ScoreBowling score;
		private bool gameIsOver;
	
		/// <summary>
		/// A new player starts on frame 0 and throw 1, with an empty name and a fresh score, so
		/// frames count from zero and throws count from one.
		/// </summary>
		public BowlingPlayer() {
				PlayerName = string.Empty;
				score = new ScoreBowling();
				currentFrame = 0;
				currentThrow = 1;
				gameIsOver = false;
		}
	
		public string PlayerName {
				get {
						return playerName;
				}
				set {
						playerName = value;
				}
		}

		public int CurrentFrame {
				get {
						return currentFrame;
				}
				set {
						currentFrame = value;
				}
		}
	
		public int CurrentThrow {
				get {
						return currentThrow;
				}
				set {
						currentThrow = value;
				}
		}
	
		public ScoreBowling Score {
				get {
						return score;
				}
				set {
						score = value;
				}
		}
		public bool GameIsOver {
				get {
						return gameIsOver;
				}
				set {
						gameIsOver = value;
				}
		}
}
