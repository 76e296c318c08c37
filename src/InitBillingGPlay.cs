/*
 * Runs once at startup: starts a fade-out, connects to Google Play services and loads the billing
 * store. Both result handlers unsubscribe themselves on their first call and take no other action
 * on the result.
 */
using UnityEngine;

public class InitBillingGPlay : MonoBehaviour {

	public FadeOut fadeOut;
	void Start () {
		fadeOut.fadeOutMethod ();

		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		SA_Singleton<GooglePlayConnection>.Instance.connect ();
		
		
		
		
		AndroidInAppPurchaseManager.ActionBillingSetupFinished  += ActionBillingSetupFinished;
		
        SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();	
		
		
	}
	
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		if(result.IsSuccess) {
		} else {
		}
	}
	
	private void ActionBillingSetupFinished(BillingResult res) {
		
		AndroidInAppPurchaseManager.ActionBillingSetupFinished  -= ActionBillingSetupFinished;	
		
	}
}
