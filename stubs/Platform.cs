// Stand-in for the game's platform services: analytics, billing, video ads and feature views,
// which cannot be had here. Analytics calls log their event; billing answers unpaid and grants
// nothing; a video ad plays at once and sends its reward message to the object.
using UnityEngine;

/// <summary>The analytics events the game reports.</summary>
public enum Api
{
    ReqEndgameGameOverFinished
}

public static class Platform
{
    public enum Feature
    {
        Play
    }

    public static void FlurryCombatLevelUp(string skillName, int level) { Debug.Log("Analytics: combat level up " + skillName + " " + level); }
    public static void FlurryPurchaseCoinEnter(int index) { Debug.Log("Analytics: purchase coin enter " + index); }
    public static void FlurryPurchaseGemEnter(int index) { Debug.Log("Analytics: purchase gem enter " + index); }
    public static void FlurrySetting(Api api) { Debug.Log("Analytics: " + api); }

    public static void ShowFeatureView(Feature feature) { Debug.Log("Feature view shown: " + feature); }
    public static void CloseFeatureView() { Debug.Log("Feature view closed"); }

    /// <summary>Billing is not to be had here: the purchase stays unpaid and no callback comes.</summary>
    public static void Purchase(int index) { Debug.Log("Billing: purchase " + index + " unpaid"); }

    public static void ShowVideoAd(string objectName, string method, GameObject receiver)
    {
        Debug.Log("Video ad played for " + objectName);
        receiver.SendMessage(method);
    }
}
