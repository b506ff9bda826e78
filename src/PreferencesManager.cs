/*
 * Holds the current and best scores in plain properties, and stores achievement progress as
 * PlayerPrefs integers keyed by achievement name.
 */
using UnityEngine;

public class PreferencesManager {
	
	private int _score;
	private int  _bestScore;
	
	public int Score{
		get{return _score;}
		set{_score=value;}
	}
	public int BestScore{
		get{return _bestScore;}
		set{_bestScore=value;}
	}

    public static string key_score = "KeyScore";
	
	
	int getBestScore()
	{
		int prevscore =PlayerPrefs.GetInt(Constant.ScoreKey,0);
		if(prevscore>Score)
		{
			PlayerPrefs.SetInt(Constant.ScoreKey,Score);
		}
		return 0;
	}

    /// <summary>
    /// Returns 0 for an achievement that has never been saved.
    /// </summary>
    public static int getAchievementProgress(string achievementString) {
        return PlayerPrefs.GetInt(achievementString, 0);
  
  }
    
    
    public static void setAchievementProgress(string achievementString, int count) {
        PlayerPrefs.SetInt(achievementString, count);

    }
   
	
}
