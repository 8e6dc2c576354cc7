using BillingService;
using UnityEngine;

/// <summary>
/// Buys products through the app store and hands the result to GameManager.
/// </summary>
public class PayManager : MonoBehaviour
{
    public const string LevelUnlock = "unlock_level";

    /// <summary>
    /// The product of a level's tips.
    /// </summary>
    public static string GetProductName(int level)
    {
        return "tips_" + level;
    }

    public void Buyproduct(string productName)
    {
        AppStore.Purchase(productName, onResult);
    }

    void onResult(string productName, bool paid)
    {
        GameManager gm = GameManager.GetInstance();
        if (!paid)
        {
            gm.Failed();
        }
        else if (productName == "remove_ad")
        {
            gm.RestoreAds();
        }
        else if (productName == LevelUnlock)
        {
            gm.BuylevelUnlock();
        }
        else
        {
            if (productName == "all_tips2")
                PlayerPrefs.SetInt("allTip", 1);
            else
                PlayerPrefs.SetInt("allTips" + productName.Substring("tips_".Length), 1);
            gm.Buyhelp();
        }
    }
}
