/*
 * Sells virtual currency packs through Google Play billing and grants them through saved
 * preferences. Purchase buttons call Purchase with a SKU. The static purchase callback adds V$ and
 * feature flags to PlayerPrefs, consumes the item so it can be bought again, and raises the buy123
 * flag. The static handlers cannot reach the cashManager field, so Update polls that flag and
 * refreshes the cash display once per purchase.
 */
using UnityEngine;

public class GoogleBilling : MonoBehaviour {
	public CashManager cashManager;

	// Use this for initialization
	void Start () {
		
		// The products handler removes itself after its first call, while the purchase handler
		// stays subscribed for every later purchase.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished 	+= OnRetriveProductsFinised;
		AndroidInAppPurchaseManager.ActionProductPurchased 			+= OnProductPurchased;
		
		
	}
	
	private static void OnRetriveProductsFinised(BillingResult result) {		
		
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
				
	}

	private static void OnProductPurchased(BillingResult result) {
		
		// A failed purchase grants nothing and only shows a retry message.
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else {
			AndroidMessage.Create("Product Purchase Failed", "Try again");
		}	
		
				
	}

	void Update () {

		// Resetting the flag before VDUpdate keeps the refresh to one frame per purchase.
		if(PlayerPrefs.GetInt("buy123")==1){
			PlayerPrefs.SetInt("buy123",0);
			cashManager.VDUpdate();
		}
		
	}
	
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		// Each pack adds to the existing balance rather than replacing it. For example, 20,000 V$
		// plus a 3dollar pack becomes 95,000 and also sets noAds.
		switch(purchase.SKU)
		{
		case "2dollar" :
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+50000);
			AndroidMessage.Create("Congratulations!", "You Have now 50,000 V$ added, now you can use it to unlock things");
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(purchase.SKU);
			break;
		case "3dollar" :
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+75000);
			PlayerPrefs.SetInt("noAds",1);
			AndroidMessage.Create("Congratulations!", "You Have now 75,000 V$ added, now you can use it to unlock things + StuntPark");
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(purchase.SKU);
			break;
		case "4dollar" :
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+100000);
			PlayerPrefs.SetInt("noAds",1);
			PlayerPrefs.SetInt("UnRepair",1);
			AndroidMessage.Create("Congratulations!", "You Have now 100,000 V$ added, now you can use it to unlock things + NoAds");
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(purchase.SKU);
			break;
		case "5dollar" :
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+150000);
			PlayerPrefs.SetInt("noAds",1);
			PlayerPrefs.SetInt("UnFuel",1);
			AndroidMessage.Create("Congratulations!", "You Have now 150,000 V$ added, now you can use it to unlock things + Unlimited Fuel");
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(purchase.SKU);
			break;
		case "buyoffer" :
			PlayerPrefs.SetInt("EarnedVDollar",PlayerPrefs.GetInt("EarnedVDollar")+500000);
			PlayerPrefs.SetInt("noAds",1);
			PlayerPrefs.SetInt("UnFuel",1);
			PlayerPrefs.SetInt("UnRepair",1);
			AndroidMessage.Create("Congratulations!", "You Have now 500,000 V$ added, now you can use it to unlock things + StuntPark + Unlimited Fuel + NoAds");
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(purchase.SKU);
			break;
		}
		// This is set after the switch, so the flag is raised for any successful purchase,
		// including a SKU that no case handles.
		PlayerPrefs.SetInt("buy123",1);	

	}
	
	public void BuyOffer() {			
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("buyoffer");
	}
	
	public void Dollar_2() {			
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("2dollar");
    }

    public void Dollar_3()
    {
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("3dollar");
    }

	public void Dollar_4()
	{
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("4dollar");
	}
	
	public void Dollar_5() {			
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("5dollar");
	}


}
