/// <summary>
/// Shows the credits panel after passing an end-game request to Platform.FlurrySetting, then
/// replays its scale tween from the start.
/// </summary>
public class UICredit : NewUIBase {
    public TweenScale scaleTweener;

    public override void Show() {
        Platform.FlurrySetting(Api.ReqEndgameGameOverFinished);

        base.Show();

        scaleTweener.ResetToBeginning();
        scaleTweener.PlayForward();
    }
}
