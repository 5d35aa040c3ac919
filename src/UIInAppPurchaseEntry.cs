/*
 * One shop offer: SetMoneyType shows either its coin sprites or its gem sprites, never both, and
 * OnPurchase hands this entry to the shop, which finds it by position.
 */
using UnityEngine;

public class UIInAppPurchaseEntry : MonoBehaviour {
    public UIInAppPurchase uiInAppPurchase;

    public UISprite imgCoin;
    public UISprite imgCoinMultipler;
    public UISprite imgCoinAmount;
    public UISprite imgGem;
    public UISprite imgGemMultipler;
    public UISprite imgGemAmount;

    /// <summary>
    /// All three sprites of a currency switch together.
    /// </summary>
    public void SetMoneyType(MoneyType moneyType) {
        if (moneyType == MoneyType.Coin) {
            imgCoinAmount.enabled = imgCoinMultipler.enabled = imgCoin.enabled = true;
            imgGemAmount.enabled = imgGemMultipler.enabled = imgGem.enabled = false;
        } else {
            imgCoinAmount.enabled = imgCoinMultipler.enabled = imgCoin.enabled = false;
            imgGemAmount.enabled = imgGemMultipler.enabled = imgGem.enabled = true;
        }
    }

    public void OnPurchase() {
        uiInAppPurchase.Purchase(this);
    }

}
