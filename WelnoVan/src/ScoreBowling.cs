/*
 * Records pin counts per throw for a ten-frame bowling game and turns them into per-frame and
 * running scores. Callers store each throw through submitScore, then call computeScore, which
 * rebuilds the scores from scratch and treats -1 as a throw not yet made. A frame's score joins
 * the running total only once its bonus throws are known, so the total can lag behind the throws.
 */
using UnityEngine;

/// <summary>
/// Holds one frame's throws and scores; -1 in a throw or in frameScore means the value is not known
/// yet.
/// </summary>
public class Frame{
	private int firstThrow;
	private int secondThrow;
	private int thirdThrow;
	
	private int frameScore;
	private int cumulatedScore;
	
	private bool canDisplayScore;
	private int frameNumberIndex;
	
	public Frame(int frameNumIndex){
		firstThrow = -1;
		secondThrow = -1;
		thirdThrow = -1;
		
		frameScore = -1;
		canDisplayScore = false;
		
		frameNumberIndex = frameNumIndex;
	}
	
	public int FirstThrow {
	
		get { return firstThrow; }
	  	set { firstThrow = value; }
	
	}
	
	public int SecondThrow {
	
		get { return secondThrow; }
		set { secondThrow = value; }
	
	}
	
	public int ThirdThrow {
	
		get { return thirdThrow; }
		set { thirdThrow = value; }
	
	}
	
	public int FrameScore {
	
		get { return frameScore; }
		set { frameScore = value; }
	
	}
	
	public int CumulatedScore {
	
		get { return cumulatedScore; }
		set { cumulatedScore = value; }
	
	}
	
	public bool CanDisplayScore {
	
		get { return canDisplayScore; }
		set { canDisplayScore = value; }
	
	}
	
	public int FrameNumberIndex {
	
		get { return frameNumberIndex; }
		set { frameNumberIndex = value; }
	
	}
	
}

public class ScoreBowling {

	public Frame[] framesArray;
	public int ScoreTotal;
	
	public ScoreBowling() {
		
		framesArray = new Frame[10];
		
		for (int i = 0; i < framesArray.Length; i++){
			framesArray[i] = new Frame(i);
		}
		
		ScoreTotal = 0;
		
	}
	
	/// <summary>
	/// Recomputes FrameScore and CanDisplayScore for each frame that has a first throw, then sums
	/// displayable frames in order into ScoreTotal and each CumulatedScore.
	/// </summary>
	public void computeScore() {
		
		ScoreTotal = 0;
		
		for (int i = 0; i < framesArray.Length; i++) {	
			if (framesArray[i].FirstThrow > -1){	
				// A strike before the last frame takes its bonus from the following frames, e.g.
				// strike, strike, then 7 and 2 gives 10 + 10 + 7 = 27.
				if (framesArray[i].FirstThrow == 10  &&  i < 9){
					framesArray[i].FrameScore = 10;
				
					int iter = 0;
				
					for(int j = i+1; j < framesArray.Length; j ++) {
					
						if (framesArray[j].FirstThrow == 10) {
							iter++;
							framesArray[i].FrameScore += 10;
						
							// Three strikes in a row complete the frame at 30.
							if (iter == 2){
								framesArray[i].CanDisplayScore = true;
								break;
							}
						
							// A strike followed by a strike in the last frame takes its second
							// bonus from that frame's second throw.
							if (j == 9 && framesArray[j].SecondThrow > -1){
								if(framesArray[j].SecondThrow == 10){
									framesArray[i].FrameScore += 10;
									framesArray[i].CanDisplayScore = true;
								}
								else {
									framesArray[i].FrameScore += framesArray[j].SecondThrow; 
									framesArray[i].CanDisplayScore = true;
								}
							}
						}	
						else{
							iter ++;
							// Adds nothing until both throws of that frame are known; only the
							// frame right after the strike (iter 1) also adds its second throw,
							// e.g. strike then 3 and 4 gives 17.
							if (framesArray[j].FirstThrow > -1 && framesArray[j].SecondThrow > -1){ 
								framesArray[i].FrameScore += framesArray[j].FirstThrow; 
								
								if (iter < 2){
									framesArray[i].FrameScore += framesArray[j].SecondThrow; 
								}
								framesArray[i].CanDisplayScore = true;
								
							}
							break;
						}
					
					}
				}
			
				else if (framesArray[i].FirstThrow == 10 && i == 9) {
			
					// A strike in the last frame is scored from its own extra throws and becomes
					// displayable once the third throw is in.
					if (framesArray[i].SecondThrow > -1){
						framesArray[i].FrameScore = framesArray[i].FirstThrow + framesArray [i].SecondThrow;
						if (framesArray[i].ThirdThrow > -1) {
							 framesArray[i].FrameScore += framesArray[i].ThirdThrow;
							 framesArray[i].CanDisplayScore = true;
						}
						
						if (framesArray[i].SecondThrow > -1){
							if (framesArray[i].FirstThrow + framesArray[i].SecondThrow < 10){
								framesArray[i].CanDisplayScore = true;
							}
						}
					}
					
				}
			
				else{
					framesArray[i].FrameScore = framesArray[i].FirstThrow;
				
					if (framesArray[i].SecondThrow > -1){
						framesArray[i].FrameScore += framesArray[i].SecondThrow;
					}
				
					// On a spare before the last frame, the next frame's first throw is added,
					// e.g. 6 and 4 then 5 gives 15; in the last frame, the third throw is added.
					if (framesArray[i].FrameScore == 10){
						if (i ==9) {
							if (framesArray[i].ThirdThrow > -1){
								framesArray[i].FrameScore += framesArray[i].ThirdThrow;
								framesArray[i].CanDisplayScore = true;
							}
						}
						else {
							if (framesArray[i+1].FirstThrow > -1){
								framesArray[i].FrameScore += framesArray[i+1].FirstThrow;
								framesArray[i].CanDisplayScore = true;
							}
						}
					}
					else if(framesArray[i].SecondThrow > -1){
						framesArray[i].CanDisplayScore = true;
					}
				}
			}	
		}
		
		// Skips frames that are not yet displayable, so CumulatedScore is set only on frames that
		// can show it.
		for (int i = 0; i < framesArray.Length; i++){
			if (framesArray[i].CanDisplayScore){
				ScoreTotal += framesArray[i].FrameScore;
				framesArray[i].CumulatedScore = ScoreTotal;
			}
		}
	}
	
	/// <summary>
	/// throwNum 1 to 3 picks the slot and any other value changes nothing; frameIdx must be 0 to 9.
	/// </summary>
	public void submitScore (int frameIdx, int throwNum, int score) {
		switch(throwNum){
		
			case 1:
				framesArray[frameIdx].FirstThrow = score;
				break;
			
			case 2:
				framesArray[frameIdx].SecondThrow = score;
				break;
			
			case 3:
				framesArray[frameIdx].ThirdThrow = score;
				break;
			
		}
		
	}

}
