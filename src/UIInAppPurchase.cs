/*
 * Runs the coin and gem shop panel. Show stores the tab and a callback, draws tabs and balances
 * and pauses TimeManager; Hide resumes it and calls the callback. A tapped offer is found by its
 * place in uiInAppPurchaseEntrys. On Android the purchase goes through Platform; elsewhere
 * OnPurchaseConfirm credits the matching coinCount or gemCount amount directly.
 */
using UnityEngine;

public class UIInAppPurchase : MonoBehaviour {
    public MoneyType       purchaseType;

    public UISprite[]      btTabs;
    public UISprite[]      btTitles;
    public GameObject      tabVideo;
    public UIInAppPurchaseEntry[] uiInAppPurchaseEntrys;

    public int[]           coinCount;
    public int[]           gemCount;

    public UILabel         txtCoin;
    public UILabel         txtGem;

    public string normalTabSpriteName;
    public string highLightTabSpriteName;

    public string normalCoinTitleSpriteName;
    public string highLightCoinTitleSpriteName;

    public string normalGemTitleSpriteName;
    public string highLightGemTitleSpriteName;

    /// <summary>
    /// Called on Hide and after every confirmed purchase; may be null.
    /// </summary>
    private PurchaseCallBack purchaseCallBack;

    public void Show(MoneyType purchaseType, PurchaseCallBack callBack) {
        this.purchaseType = purchaseType;
        purchaseCallBack  = callBack;
        RefreshTab();
        RefreshMoney();
        NGUITools.SetActive(gameObject, true);
        if (MonoInstance<TimeManager>.instance != null) {
            MonoInstance<TimeManager>.instance.Stop();
        }
    }

    public virtual void Hide() {
        NGUITools.SetActive(gameObject, false);
        if (purchaseCallBack != null) {
            purchaseCallBack();
        }
        if (MonoInstance<TimeManager>.instance != null) {
            MonoInstance<TimeManager>.instance.Resume();
        }
    }

    /// <summary>
    /// Index 0 of btTabs and btTitles is the coin tab and index 1 the gem tab. The active one gets
    /// its highlight sprites, and every offer switches to the same currency.
    /// </summary>
    private void RefreshTab() {
        if (purchaseType == MoneyType.Coin) {
            btTabs[0].spriteName = highLightTabSpriteName;
            btTabs[1].spriteName = normalTabSpriteName;
            btTitles[0].spriteName = highLightCoinTitleSpriteName;
            btTitles[1].spriteName = normalGemTitleSpriteName;
        } else {
            btTabs[0].spriteName = normalTabSpriteName;
            btTabs[1].spriteName = highLightTabSpriteName;
            btTitles[0].spriteName = normalCoinTitleSpriteName;
            btTitles[1].spriteName = highLightGemTitleSpriteName;
        }
        for (int i = 0; i < uiInAppPurchaseEntrys.Length; i++) {
            uiInAppPurchaseEntrys[i].SetMoneyType(purchaseType);
        }
    }

    public void SwitchTabCoin() {
        if (purchaseType == MoneyType.Coin) return;
        purchaseType = MoneyType.Coin;
        RefreshTab();
    }

    public void SwitchTabGem() {
        if (purchaseType == MoneyType.Gem) return;
        purchaseType = MoneyType.Gem;
        RefreshTab();
    }

    public void RefreshMoney() {
        txtCoin.text = GlobalData.coins.ToString();
        txtGem.text  = GlobalData.gems.ToString();
    }

    /// <summary>
    /// The index picks the amount and also the ad rule: any index above 0 sets isAdFree. The new
    /// totals are saved after the callback and the label refresh.
    /// </summary>
    public void OnPurchaseConfirm(int index, MoneyType moneyType) {
        if (moneyType == MoneyType.Coin) {
            GlobalData.coins += coinCount[index];
        } else {
            GlobalData.gems += gemCount[index];
        }

        if (purchaseCallBack != null) {
            purchaseCallBack();
        }

        RefreshMoney();

        if (index > 0) {
            GlobalData.isAdFree = true;
        }

        GlobalDataFile.SaveData();
    }

    public void Purchase(UIInAppPurchaseEntry purchaseEntry) {
        int index = -1;
        // The loop does not stop at a match, so the last matching slot wins; no match leaves index
        // at -1 and nothing happens.
        for (int i = 0; i < uiInAppPurchaseEntrys.Length; i++) {
            if (purchaseEntry == uiInAppPurchaseEntrys[i]) {
                index = i;
            }
        }

        if (index >= 0) {
            if (Application.platform == RuntimePlatform.Android) {
                // For gem offers the analytics call gets the tab-local index, while
                // Platform.Purchase gets that index plus 6.
                if (purchaseType == MoneyType.Gem) {
                    Platform.FlurryPurchaseGemEnter(index);
                    index += 6;
                } else {
                    Platform.FlurryPurchaseCoinEnter(index);
                }
                Platform.Purchase(index);
            } else {
                OnPurchaseConfirm(index, purchaseType);
            }
        }
    }

    /// <summary>
    /// Names this object and the GetVideoReward method to the platform's video ad call.
    /// </summary>
    public void ShowAd() {
        Platform.ShowVideoAd(gameObject.name, "GetVideoReward", gameObject);
    }

    public void GetVideoReward() {
        GlobalData.GetVideoReward();
    }
}

