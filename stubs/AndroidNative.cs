// Stand-in for the Android Native plug-in: Google Play sign-in, achievements, leaderboards,
// in-app billing, cloud messages, native pop-ups and sharing. No Google service is reached: the
// calls are remembered, and what Google would send back comes from the caller or the host. Billing
// answers unpaid unless a test's own call makes the next purchase pay.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }

    public static T instance { get { return Instance; } }
}

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
    public GooglePlayConnectionResult(bool isSuccess) { IsSuccess = isSuccess; }

    public bool IsSuccess { get; private set; }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    static GooglePlayConnection()
    {
        Host.resetting += () =>
        {
            state = GPConnectionState.STATE_DISCONNECTED;
            ActionConnectionResultReceived = null;
        };
    }

    public void connect()
    {
        state = GPConnectionState.STATE_CONNECTED;
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult(true));
    }
}

public class GooglePlayResult
{
    public GooglePlayResult(bool isSuccess, string message)
    {
        this.isSuccess = isSuccess;
        this.message = message;
    }

    public bool isSuccess { get; private set; }

    public string message { get; private set; }
}

public class GPLeaderBoard
{
    public GPLeaderBoard(string id) { this.id = id; }

    public string id { get; private set; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    readonly Dictionary<string, GPLeaderBoard> leaderBoards = new Dictionary<string, GPLeaderBoard>();

    // What the game sent to Google Play.
    public readonly List<string> reportedAchievements = new List<string>();
    public readonly Dictionary<string, long> submittedScores = new Dictionary<string, long>();
    public bool achievementsUIShown;
    public string shownLeaderBoard;

    // The host's part: the error the next leaderboard load fails with (none: it succeeds).
    public string leaderBoardsError;

    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;

    static GooglePlayManager() { Host.resetting += () => ActionLeaderboardsLoaded = null; }

    // The host's part: a leaderboard that exists on Google Play.
    public void AddLeaderBoard(string id) { leaderBoards[id] = new GPLeaderBoard(id); }

    public void reportAchievementById(string id) { reportedAchievements.Add(id); }

    public void LoadAchievements() { }

    public void ShowAchievementsUI() { achievementsUIShown = true; }

    public void LoadLeaderBoards()
    {
        GooglePlayResult result = leaderBoardsError == null ? new GooglePlayResult(true, string.Empty) : new GooglePlayResult(false, leaderBoardsError);
        ActionLeaderboardsLoaded?.Invoke(result);
    }

    public GPLeaderBoard GetLeaderBoard(string id)
    {
        return leaderBoards.TryGetValue(id, out GPLeaderBoard board) ? board : null;
    }

    public void ShowLeaderBoardById(string id) { shownLeaderBoard = id; }

    public void SubmitScoreById(string id, long score) { submittedScores[id] = score; }
}

public class GooglePurchaseTemplate
{
    public GooglePurchaseTemplate(string sku) { SKU = sku; }

    public string SKU { get; private set; }
}

public class BillingResult
{
    public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase)
    {
        this.isSuccess = isSuccess;
        this.purchase = purchase;
    }

    public bool isSuccess { get; private set; }

    public GooglePurchaseTemplate purchase { get; private set; }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    static bool paysNextPurchase;

    public readonly List<string> consumed = new List<string>();

    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;
    public static event Action<BillingResult> ActionProductPurchased;

    static AndroidInAppPurchaseManager()
    {
        Host.resetting += () =>
        {
            paysNextPurchase = false;
            ActionBillingSetupFinished = null;
            ActionRetrieveProducsFinished = null;
            ActionProductPurchased = null;
        };
    }

    // Only for a test's own call: the next purchase is paid.
    public static void TestPaysNextPurchase() { paysNextPurchase = true; }

    public void loadStore()
    {
        ActionBillingSetupFinished?.Invoke(new BillingResult(true, null));
        ActionRetrieveProducsFinished?.Invoke(new BillingResult(true, null));
    }

    public void Purchase(string sku)
    {
        bool paid = paysNextPurchase;
        paysNextPurchase = false;
        ActionProductPurchased?.Invoke(new BillingResult(paid, new GooglePurchaseTemplate(sku)));
    }

    public void Consume(string sku) { consumed.Add(sku); }
}

public class GP_GCM_RegistrationResult
{
    public GP_GCM_RegistrationResult(bool isSuccess) { this.isSuccess = isSuccess; }

    public bool isSuccess { get; private set; }
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
    static string lastMessage;

    public static event Action<GP_GCM_RegistrationResult> ActionCMDRegistrationResult;
    public static event Action<string> ActionCouldMessageLoaded;

    static GoogleCloudMessageService()
    {
        Host.resetting += () =>
        {
            lastMessage = null;
            ActionCMDRegistrationResult = null;
            ActionCouldMessageLoaded = null;
        };
    }

    // The host's part: a message that arrived for this device.
    public static void DeliverMessage(string message) { lastMessage = message; }

    public void Init() { }

    public void RgisterDevice() { ActionCMDRegistrationResult?.Invoke(new GP_GCM_RegistrationResult(true)); }

    public void LoadLastMessage()
    {
        if (lastMessage != null) ActionCouldMessageLoaded?.Invoke(lastMessage);
    }
}

public enum AndroidDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED
}

// A native pop-up on screen: an object in the scene until the player answers.
public class AndroidPopUp : MonoBehaviour
{
    public string title;
    public string message;

    public event Action<AndroidDialogResult> ActionComplete;

    // The host's part: the player's answer.
    public void Answer(AndroidDialogResult result)
    {
        ActionComplete?.Invoke(result);
        Destroy(gameObject);
    }

    protected static T Show<T>(string title, string message) where T : AndroidPopUp
    {
        T popUp = new GameObject(typeof(T).Name).AddComponent<T>();
        popUp.title = title;
        popUp.message = message;
        return popUp;
    }
}

public class AndroidMessage : AndroidPopUp
{
    public static AndroidMessage Create(string title, string message) { return Show<AndroidMessage>(title, message); }
}

public class AndroidDialog : AndroidPopUp
{
    /// <summary>
    /// The yes and no labels are dropped and only the title and message are kept; the plug-in's
    /// native dialog shows these labels on its two buttons. AndroidRateUsPopUp.Create below
    /// likewise drops its three button labels.
    /// </summary>
    public static AndroidDialog Create(string title, string message, string yes, string no) { return Show<AndroidDialog>(title, message); }
}

public class AndroidRateUsPopUp : AndroidPopUp
{
    public string url;

    public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no)
    {
        AndroidRateUsPopUp popUp = Show<AndroidRateUsPopUp>(title, message);
        popUp.url = url;
        return popUp;
    }
}

public static class AndroidSocialGate
{
    // The last text handed to the share sheet.
    public static string sharedText;

    static AndroidSocialGate() { Host.resetting += () => sharedText = null; }

    /// <summary>
    /// Only the message is kept; caption and subject are ignored here, whereas the plug-in passes
    /// them to the share sheet.
    /// </summary>
    public static void StartShareIntent(string caption, string message, string subject) { sharedText = message; }
}
