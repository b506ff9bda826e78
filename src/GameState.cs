using UnityEngine;

public class GameState : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Survives scene loads; the per-session fail counter and session count are reset once when
		// this object starts.
		DontDestroyOnLoad (gameObject);
		AdManager.InitializeAdsAnalytics ();
		
		PreferencesManager.setAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY,0);

		AchievementController.A_NO_OF_TIME_SESSION_VALUE = 0;

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void onBackPressed ()
	{
	}
}
