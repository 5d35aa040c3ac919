/// <summary>
/// Shows one achievement as a list row and passes clicks on it back to the owning UIAchievement.
/// SetAchievement fills in the name, description, stars and button sprite, then shows either the
/// progress and reward or a finished mark. Start hooks the click handler, which gives this entry to
/// uiAchievement.Achieve.
/// </summary>
public class UIAchievementEntry : UnityEngine.MonoBehaviour {
    public UIAchievement uiAchievement;

    public string grayStarSpriteName;
    public string normalStarSpriteName;
    public string coinSpriteName;
    public string gemSpriteName;
    public string completedBtSpriteName;
    public string normalBtSpriteName;

    public UISprite imgBt;
    public UISprite[] imgStarArray;
    public UILabel txtName;
    public UILabel description;
    public UISlider progressSlider;
    public UILabel txtProgress;
    public UISprite imgMoneyType;
    public UILabel moneyAmount;
    public UISprite imgFinished;

    public void SetAchievement(Achievement achievement) {
        txtName.text = achievement.name;
        description.text = achievement.GetDescription();

        for (int i = 0; i < Achievement.MAX_LEVEL; i++) {
            // Stars below Level are lit, and the star at Level is lit once CheckComplete is true;
            // for example, Level 1 with a completed goal lights stars 0 and 1.
            if (i < achievement.Level || (i == achievement.Level && achievement.CheckComplete())) {
                imgStarArray[i].spriteName = normalStarSpriteName;
            } else {
                imgStarArray[i].spriteName = grayStarSpriteName;
            }
        }

        imgBt.spriteName = achievement.CheckComplete() ? completedBtSpriteName : normalBtSpriteName;

        // Below MAX_LEVEL, progress and reward are shown; otherwise the slider, reward icon and
        // amount are hidden and the finished mark is shown.
        if (achievement.Level < Achievement.MAX_LEVEL) {
            progressSlider.value = achievement.GetProgress();
            txtProgress.text = achievement.GetProgressStr();

            imgMoneyType.spriteName =
                achievement.GetBonusType() == ResourceType.Coin ? coinSpriteName : gemSpriteName;
            moneyAmount.text = achievement.GetBonusAmount().ToString();
            imgFinished.enabled = false;
        } else {
            NGUITools.SetActive(progressSlider.gameObject, false);

            imgMoneyType.enabled = false;
            moneyAmount.enabled = false;
            imgFinished.enabled = true;
        }
    }

    private void Start() {
        GetComponent<UIEventListener>().onClick = ButtonClick;
    }

    private void ButtonClick(UnityEngine.GameObject go) {
        uiAchievement.Achieve(this);
    }
}
