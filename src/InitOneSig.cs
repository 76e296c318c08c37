/*
 * Grants a once-per-day random V$ bonus when a cloud message with a fixed text arrives. Awake
 * subscribes to the messaging service, registers the device and asks for the last message;
 * OnDestroy removes the subscriptions. The message handler and HandleNotification share the same
 * day stamp in PlayerPrefs, so between them they pay the bonus at most once per calendar day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InitOneSig : MonoBehaviour {

	public GameObject dailyBonus;
	public CashManager cashManager;
	private int dailyReward;
	public Text DailyBonusAmount;

	void Awake(){
		
		GoogleCloudMessageService.ActionCMDRegistrationResult += HandleActionCMDRegistrationResult;
		GoogleCloudMessageService.ActionCouldMessageLoaded += OnMessageLoaded;
		
		SA_Singleton<GoogleCloudMessageService>.Instance.Init ();
        SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();
		SA_Singleton<GoogleCloudMessageService>.instance.LoadLastMessage();
		

	}
	
	void OnDestroy(){
		GoogleCloudMessageService.ActionCMDRegistrationResult -= HandleActionCMDRegistrationResult;
		GoogleCloudMessageService.ActionCouldMessageLoaded -= OnMessageLoaded;
	}
	
	void LoadLastMessage(){
		SA_Singleton<GoogleCloudMessageService>.instance.LoadLastMessage();
	}

	void HandleActionCMDRegistrationResult (GP_GCM_RegistrationResult res){
		
		if(res.isSuccess) {
		} else {
		}
	
	}
	void OnNotificationIdLoaded (int notificationid) {
	}
	
	void OnMessageLoaded(string msg) {
		// The saved yyyyMMdd stamp is compared with today's date, so the same message arriving
		// again that day grants nothing.
		if(msg=="Your todays reward is ready" && PlayerPrefs.GetString("DailyRewardDay")!=System.DateTime.Today.ToString("yyyyMMdd")){
			PlayerPrefs.SetString("DailyRewardDay",System.DateTime.Today.ToString("yyyyMMdd"));
			PlayerPrefs.SetInt("OppoMsg",1);
			dailyBonus.SetActive(true);
			// Range gives a float from 500 to 1500. The cast truncates and the next line rounds
			// down to a hundred, so 1234.7 becomes 1234 and then 1200.
			dailyReward = (int)UnityEngine.Random.Range(500f,1500f);
			dailyReward -= dailyReward % 100;

 			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+dailyReward);
			DailyBonusAmount.text = dailyReward.ToString();
			cashManager.VDUpdate();

		}

		
	}
	
	void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {	
		
		if(message=="Your todays reward is ready" && PlayerPrefs.GetString("DailyRewardDay")!=System.DateTime.Today.ToString("yyyyMMdd")){
			PlayerPrefs.SetString("DailyRewardDay",System.DateTime.Today.ToString("yyyyMMdd"));
			PlayerPrefs.SetInt("OppoMsg",1);
			dailyBonus.SetActive(true);
			dailyReward = (int)UnityEngine.Random.Range(500f,1500f);
			dailyReward -= dailyReward % 100;
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+dailyReward);
			DailyBonusAmount.text = dailyReward.ToString();
			cashManager.VDUpdate();
		}

		
		
	}
	
}
