/*
 * Reports Google Play achievements on start from saved progress counters. Experience, stars and
 * wins unlock at or above a threshold, while completed levels and unlocked cars must match exact
 * values. Each report is followed by reloading the achievement list.
 */
using UnityEngine;

public class AchievementsUnlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
   
    
    // Thresholds are cumulative. With xP at 600, both the 50 and 500 achievements are reported on
    // every start, so already-earned achievements are reported again.
    if(PlayerPrefs.GetInt("xP")>=50){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_XP_50");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
	  if(PlayerPrefs.GetInt("xP")>=500){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_XP_500");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			// A missing key reads as 0, so a fresh save reports nothing.
			if(PlayerPrefs.GetInt("countStar")>=6){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_STARS_6");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			if(PlayerPrefs.GetInt("countStar")>=30){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_STARS_30");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			if(PlayerPrefs.GetInt("countStar")>=60){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_STARS_60");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			if(PlayerPrefs.GetInt("WinTotal")>=20){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_WINS_20");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			// These checks use equality. With LevelComp at 3, no level achievement is reported on
			// this start; only a start at exactly 1, 5 or 20 reports one.
			if(PlayerPrefs.GetInt("LevelComp")==1){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_LEVEL_1");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			if(PlayerPrefs.GetInt("LevelComp")==5){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_LEVEL_5");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			if(PlayerPrefs.GetInt("LevelComp")==20){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_LEVEL_20");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			// The same exact-match rule applies to unlocked cars: only a value of exactly 2 or 4
			// reports.
			if(PlayerPrefs.GetInt("CarUnlockAchiv")==2){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_CARS_2");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
			
			if(PlayerPrefs.GetInt("CarUnlockAchiv")==4){
			
			SA_Singleton<GooglePlayManager>.Instance.reportAchievementById ("YOUR_ACHIEVEMENT_ID_CARS_4");
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
			
			}
	
	
	}

	
}
