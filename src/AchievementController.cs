/*
 * Wraps Unity's Social API, with Google Play Games activated as the active platform, to sign the
 * local user in, report achievement progress and leaderboard scores, and open the platform's
 * achievement and leaderboard views. Start runs on the component's object, keeps it alive across
 * scene loads and activates Play Games, so it must run before any static method reaches Social.
 * The unlock and score methods check Social.localUser.authenticated first and do nothing
 * otherwise, so a sign-in must already have succeeded. The four threshold methods turn a counter
 * into a set of achievement IDs and unlock each with a full 100 percent progress report. Results
 * arrive asynchronously and are only logged.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class AchievementController : MonoBehaviour {
	
	/// <summary>
	/// One board ID serves both posting a score and opening the leaderboard view, so both refer to
	/// the same board.
	/// </summary>
	private const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";
	
	
	/// <summary>
	/// Score achievements, unlocked in groups by UnlockAchievementsForScoreUpdate.
	/// </summary>
	public const string A_THIRTY_SCORE = "ACHIEVEMENT_THIRTY_SCORE_PLACEHOLDER";
	public const string A_FIFTY_SCORE = "ACHIEVEMENT_FIFTY_SCORE_PLACEHOLDER";
	public const string A_SEVENTY_FIVE_SCORE = "ACHIEVEMENT_SEVENTY_FIVE_SCORE_PLACEHOLDER";
	public const string A_HUNDRED_SCORE = "ACHIEVEMENT_HUNDRED_SCORE_PLACEHOLDER";
	public const string A_TWOHUNDRED_SCORE = "ACHIEVEMENT_TWOHUNDRED_SCORE_PLACEHOLDER";
	public const string A_FIVEHUNDRED_SCORE = "ACHIEVEMENT_FIVEHUNDRED_SCORE_PLACEHOLDER";
	
	/// <summary>
	/// Unlocked by UnlockAchievementsForLevelFail.
	/// </summary>
	public const string A_TEN_PLAYER_DESTROY = "ACHIEVEMENT_TEN_PLAYER_DESTROY_PLACEHOLDER";
	public const string A_FIFTY_PLAYER_DESTROY = "ACHIEVEMENT_FIFTY_PLAYER_DESTROY_PLACEHOLDER";
	public const string A_HUNDRED_PLAYER_DESTROY = "ACHIEVEMENT_HUNDRED_PLAYER_DESTROY_PLACEHOLDER";
	public const string A_FIVE_HUNDRED_PLAYER_DESTROY = "ACHIEVEMENT_FIVE_HUNDRED_PLAYER_DESTROY_PLACEHOLDER";
	
	/// <summary>
	/// Unlocked by UnlockAchievementsTimeStay against thresholds 60, 120 and 300.
	/// </summary>
	public const string A_ONE_MINT_PLAY_TIME = "ACHIEVEMENT_ONE_MINUTE_PLAY_TIME_PLACEHOLDER";
	public const string A_TWO_MINT_PLAY_TIME = "ACHIEVEMENT_TWO_MINUTE_PLAY_TIME_PLACEHOLDER";
	public const string A_FIVE_MINT_PLAY_TIME = "ACHIEVEMENT_FIVE_MINUTE_PLAY_TIME_PLACEHOLDER";
	
	/// <summary>
	/// Unlocked by UnlockAchievementsForSession against thresholds 5, 10, 25 and 50.
	/// </summary>
	public const string A_FIVE_TIME_SESSION = "ACHIEVEMENT_FIVE_TIME_SESSION_PLACEHOLDER";
	public const string A_TEN_TIME_SESSION = "ACHIEVEMENT_TEN_TIME_SESSION_PLACEHOLDER";
	public const string A_TWENTY_FIFE_TIME_SESSION = "ACHIEVEMENT_TWENTY_FIVE_TIME_SESSION_PLACEHOLDER";
	public const string A_FIFTY_TIME_SESSION = "ACHIEVEMENT_FIFTY_TIME_SESSION_PLACEHOLDER";

	
	/// <summary>
	/// Kept in memory only: GameState.Start resets it to 0 and PlayerParent.GameOverScreen adds one
	/// per game over.
	/// </summary>
	public static int A_NO_OF_TIME_SESSION_VALUE = 0;
	private static AchievementController instance;
	// Use this for initialization
	void Start () {
		instance = this;
		DontDestroyOnLoad (gameObject);
		// Makes Play Games the Social.Active platform; DisplayLeaderboard casts Social.Active to
		// PlayGamesPlatform and depends on this having run.
		PlayGamesPlatform.Activate();
	}
	
	/// <summary>
	/// Starts asynchronous authentication. The callback does not read the success flag; it requests
	/// the user's achievements only to log how many were returned.
	/// </summary>
	public static void SignIn() {
		try
		{
			Debug.Log("SignIn");
			Social.localUser.Authenticate((bool success) => {
				
				Debug.Log("Authenticated");
				Social.LoadAchievements(achievements => {
					if (achievements.Length > 0)
					{
						Debug.Log("Got " + achievements.Length + " achievement instances");
						string myAchievements = "My achievements:\n";
						
						Debug.Log(myAchievements);
					}
					else
						Debug.Log("No achievements returned");
					
					
				});
			});
		}
		catch(UnityException)
		{
			Debug.Log("achievements unlock error");
		}
	}
	
	static System.Action<bool> unlockCallback = null;
	static System.Action<bool> incrementalCallback = null;
	static System.Action<bool> leaderboardCallback = null;
	static System.Action<bool> signInCallback = null;
	
	/// <summary>
	/// A 100 percent progress report unlocks the achievement. If the user is not authenticated,
	/// nothing is sent or logged, so calls made before sign-in have no effect.
	/// </summary>
	public static void UnlockAchievement(string id) {
		try
		{
			if (Social.localUser.authenticated)
			{
				
				Social.ReportProgress(id, 100.0f, success => {
					if (success)
					{
						Debug.Log("UnlockAchievement");
						
					}
					else
					{
						Debug.Log("UnlockAchievementfailed");
					}
				});
			}
		}
		catch(UnityException)
		{
			Debug.Log("achievements unlock error");
		}
		
	}
	
	static System.Action<IAchievement[]> signInAchievementsCallback = null;
	static System.Action<IAchievement[]> loggedInAchievementsCallback = null;
	/// <summary>
	/// Sends the same full 100 percent progress report as UnlockAchievement, behind the same
	/// authentication check.
	/// </summary>
	public static void UnlockIncrementalAchievementConsective(string id) {
		try
		{
			if (Social.localUser.authenticated)
			{
				Social.ReportProgress(id, 100.0f, success => {
					if (success)
					{
						Debug.Log("UnlockAchievement");
					}
					else
					{
						Debug.Log("UnlockAchievementfailed");
					}
				});

			}
		}
		catch(UnityException)
		{
			Debug.Log("achievements unlock error");
		}
		
	}
	
	/// <summary>
	/// Posts the score to the board in LEADERBOARD_ID when signed in; the outcome is only logged.
	/// </summary>
	public static void saveLeaderboard(int score) {
		
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(score, LEADERBOARD_ID, success => {
				if (success)
				{
					Debug.Log("SaveLeaderboard");
				}
				else
				{
					Debug.Log("SaveLeaderboardfailed");
				}
			});
		}
	}
	
	/// <summary>
	/// The explicit cast throws InvalidCastException unless Start has made PlayGamesPlatform the
	/// active platform.
	/// </summary>
	public static void DisplayLeaderboard() {
		Debug.Log ("DisplayLeaderboard");
		((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);
	}
	
	public static void DisplayAchievement() {
		Social.ShowAchievementsUI();
	}
	
	/// <summary>
	/// Returns the authentication flag as it stands now. When signed in, it also starts an
	/// achievement load whose result is only logged, and the return does not wait for that load.
	/// </summary>
	public static bool IsLoggedIn() {
		if (Social.localUser.authenticated)
		{
			Social.LoadAchievements(achievements => {
				if (achievements.Length > 0)
				{
					Debug.Log("Got " + achievements.Length + " achievement instances");
					string myAchievements = "My achievements:\n";
					
					Debug.Log(myAchievements);
				}
				else
					Debug.Log("No achievements returned");
				
				
			});

		}
		
		return Social.localUser.authenticated;
	}
	
	
	
	/// <summary>
	/// The highest band the score meets unlocks every score ID at or below it. For example, 120
	/// takes the 100 branch and unlocks the seventy-five, hundred, fifty and thirty IDs. Below 30,
	/// nothing is sent. Every call reports again, even for IDs already earned.
	/// </summary>
	public static void UnlockAchievementsForScoreUpdate(int score) {
		if (score >= 500) {
			UnlockAchievement (A_FIVEHUNDRED_SCORE);
			UnlockAchievement (A_TWOHUNDRED_SCORE);
			UnlockAchievement (A_SEVENTY_FIVE_SCORE);
			UnlockAchievement (A_HUNDRED_SCORE);
			UnlockAchievement (A_FIFTY_SCORE);
			UnlockAchievement (A_THIRTY_SCORE);
		} else if (score >= 200) {
			UnlockAchievement (A_TWOHUNDRED_SCORE);
			UnlockAchievement (A_SEVENTY_FIVE_SCORE);
			UnlockAchievement (A_HUNDRED_SCORE);
			UnlockAchievement (A_FIFTY_SCORE);
			UnlockAchievement (A_THIRTY_SCORE);
		} else if (score >= 100) {
			UnlockAchievement (A_SEVENTY_FIVE_SCORE);
			UnlockAchievement (A_HUNDRED_SCORE);
			UnlockAchievement (A_FIFTY_SCORE);
			UnlockAchievement (A_THIRTY_SCORE);
		} else if (score >= 75) {
			UnlockAchievement (A_SEVENTY_FIVE_SCORE);
			UnlockAchievement (A_FIFTY_SCORE);
			UnlockAchievement (A_THIRTY_SCORE);
		} else if (score >= 50) {
			UnlockAchievement (A_FIFTY_SCORE);
			UnlockAchievement (A_THIRTY_SCORE);
		} else if (score >= 30) {
			UnlockAchievement (A_THIRTY_SCORE);
		}
	}

	/// <summary>
	/// The same cascade over 10, 50, 100 and 500. For example, 60 meets the 50 branch and unlocks
	/// the fifty and ten IDs. Values below 10, including zero and negatives, unlock nothing.
	/// </summary>
	public static void UnlockAchievementsForLevelFail(int value ) {
		if (value >= 500) {
			UnlockAchievement (A_FIVE_HUNDRED_PLAYER_DESTROY);
			UnlockAchievement (A_HUNDRED_PLAYER_DESTROY);
			UnlockAchievement (A_FIFTY_PLAYER_DESTROY);
			UnlockAchievement (A_TEN_PLAYER_DESTROY);
			
		} else if (value >= 100) {
			UnlockAchievement (A_HUNDRED_PLAYER_DESTROY);
			UnlockAchievement (A_FIFTY_PLAYER_DESTROY);
			UnlockAchievement (A_TEN_PLAYER_DESTROY);
			
		} else if (value >= 50) {
			UnlockAchievement (A_FIFTY_PLAYER_DESTROY);
			UnlockAchievement (A_TEN_PLAYER_DESTROY);
			
		} else if (value >= 10) {
			UnlockAchievement (A_TEN_PLAYER_DESTROY);
			
		} 
	}

	/// <summary>
	/// For example, exactly 25 unlocks the twenty-five, ten and five session IDs.
	/// </summary>
	public static void UnlockAchievementsForSession(int value )
	{
		if (value >= 50) {
			UnlockAchievement (A_FIFTY_TIME_SESSION);
			UnlockAchievement (A_TWENTY_FIFE_TIME_SESSION);
			UnlockAchievement (A_TEN_TIME_SESSION);
			UnlockAchievement (A_FIVE_TIME_SESSION);
			
		} else if (value >= 25) {
			UnlockAchievement (A_TWENTY_FIFE_TIME_SESSION);
			UnlockAchievement (A_TEN_TIME_SESSION);
			UnlockAchievement (A_FIVE_TIME_SESSION);
			
		} else if (value >= 10) {
			UnlockAchievement (A_TEN_TIME_SESSION);
			UnlockAchievement (A_FIVE_TIME_SESSION);
			
		} else if (value >= 5) {
			UnlockAchievement (A_FIVE_TIME_SESSION);
		} 
	}


	/// <summary>
	/// Takes a float, so 119.9 only meets the 60 branch and unlocks the one-minute ID alone.
	/// </summary>
	public static void UnlockAchievementsTimeStay(float value )
	{
		if (value >= 300) {
			UnlockAchievement (A_FIVE_MINT_PLAY_TIME);
			UnlockAchievement (A_TWO_MINT_PLAY_TIME);
			UnlockAchievement (A_ONE_MINT_PLAY_TIME);
			
		} else if (value >= 120) {
			UnlockAchievement (A_TWO_MINT_PLAY_TIME);
			UnlockAchievement (A_ONE_MINT_PLAY_TIME);
			
		} else if (value >= 60) {
			UnlockAchievement (A_ONE_MINT_PLAY_TIME);
		} 
	}
	
}
