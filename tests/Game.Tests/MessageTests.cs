/*
 * Drives UIMessage's queued floating messages, hint dots, error boxes and tutorial boxes in a test
 * scene. The constructor builds the UI asleep under a GameSceneController and gives it two message
 * slots 40 units apart, a small and a big error entry, one hint dot, a hint destination and five
 * tutorial positions. It then activates the UI. Tests step time with Frames and check when entries
 * appear, move and switch off.
 */
using UnityEngine;
using Xunit;

public class MessageTests : SceneTest
{
    UIMessage ui;

    public MessageTests()
    {
        GameSceneController game = Make<GameSceneController>("game");
        // Created asleep so that every list and entry is assigned before SetActive(true) at the
        // end of the constructor.
        ui = MakeAsleep<UIMessage>("message");
        ui.transform.parent = game.transform;
        game.uiMessage = ui;
        Transform slots = new GameObject("slots").transform;
        slots.parent = ui.transform;
        ui.messageEntryList = new[] { MessageEntry(slots), MessageEntry(slots) };
        ui.entryOffset = 40f;
        ui.errorMessageEntry = ErrorEntry();
        ui.bigErrorMessageEntry = ErrorEntry();
        // Only one hint dot exists, and it starts inactive.
        ui.hintDotList = new[] { Make<UIHintDot>("dot", ui) };
        ui.hintDotList[0].gameObject.SetActive(false);
        // The destination sits at (10, 0) inside a corner at (300, 200), so a dot that reaches it
        // ends at (310, 200).
        ui.hintDestination = Make<UISprite>("destination", Make<UISprite>("corner", ui)).transform;
        ui.hintDestination.parent.localPosition = new Vector3(300, 200, 0);
        ui.hintDestination.localPosition = new Vector3(10, 0, 0);
        // The tutorial tests place Top at (0, 100), the second entry, and Left at (-100, 0), the
        // fourth.
        ui.messagePosition = new[] { Vector3.zero, new Vector3(0, 100, 0), new Vector3(100, 0, 0), new Vector3(-100, 0, 0), new Vector3(0, -100, 0) };
        // Three size-indexed tutorial entries; Medium picks the one at index 1.
        ui.tutorialMessageEntryList = new[] { TutorialEntry(), TutorialEntry(), TutorialEntry() };
        ui.tutorialMessageEntryWithPic = TutorialEntry();
        ui.tutorialMessageEntryWithPic.imgIcon = Make<UISprite>("icon", ui.tutorialMessageEntryWithPic);
        ui.gameObject.SetActive(true);
    }

    UIMessageEntry MessageEntry(Transform slots)
    {
        UIMessageEntry entry = Make<UIMessageEntry>("entry", slots);
        entry.description = Make<UILabel>("text", entry);
        entry.zoomAnimation = new UIAnimationZoom { target = entry.transform };
        entry.translateAnimation = new UIAnimationTranslate { target = entry.transform };
        return entry;
    }

    UIErrorMessage ErrorEntry()
    {
        UIErrorMessage entry = Make<UIErrorMessage>("error", ui);
        entry.description = Make<UILabel>("text", entry);
        entry.zoomAnimation = new UIAnimationZoom { target = entry.transform };
        entry.gameObject.SetActive(false);
        return entry;
    }

    UITutorialMessageEntry TutorialEntry()
    {
        UITutorialMessageEntry entry = Make<UITutorialMessageEntry>("tutorial", ui);
        entry.description = Make<UILabel>("text", entry);
        entry.zoomAnimation = new UIAnimationZoom { target = entry.transform };
        entry.gameObject.SetActive(false);
        return entry;
    }

    [Fact]
    public void QueuedMessagesShowOneSlotAtATimeRiseAndLeaveTwoSecondsAfterZoomingIn()
    {
        UIMessageEntry first = ui.messageEntryList[0], second = ui.messageEntryList[1];
        UIHintDot dot = ui.hintDotList[0];
        ui.ShowMessage("one");
        ui.ShowMessage("two", true);
        // Each frame here is 0.125 s, so 40 frames are 5 s: nothing shows after 39 frames, and
        // "one" appears on the 40th.
        const float step = 0.125f;
        Frames(39, step);
        Assert.False(first.gameObject.active || second.gameObject.active);
        Frames(1, step);
        Assert.True(first.gameObject.active);
        Assert.Equal("one", first.description.text);
        Assert.False(second.gameObject.active);
        // The zoom-in completes two frames (0.25 s) after the message appears, at frame 42.
        Frames(2, step);
        Assert.True(first.IsShowedUp());
        Assert.Equal(Vector3.one, first.transform.localScale);
        Frames(1, step);
        Assert.Equal("two", second.description.text);
        Frames(1, step);
        // When "two" takes the bottom slot, "one" is pushed up by entryOffset to y 40.
        Assert.Equal(new Vector3(0, 40, 0), first.transform.localPosition);
        Assert.Equal(Vector3.zero, second.transform.localPosition);

        // At frame 58, 2 s after the zoom-in completed, "one" is still shown; by frame 60 it has
        // gone.
        Frames(14, step);
        Assert.True(first.gameObject.active);
        Frames(2, step);
        Assert.False(first.gameObject.active);
        Assert.False(dot.IsEnabled);
        Frames(3, step);
        Assert.False(second.gameObject.active);
        // Only after "two", the message queued with true, leaves does the dot start; five frames
        // later it has stopped at (310, 200).
        Assert.True(dot.IsEnabled);
        Frames(5, step);
        Assert.False(dot.IsEnabled);
        Assert.Equal(new Vector3(310, 200, 0), dot.transform.localPosition);
    }

    [Fact]
    public void NoHintDotIsSentWhenEveryDotIsBusy()
    {
        UIHintDot dot = ui.hintDotList[0];
        ui.ShowMessageHint(new Vector3(5, 5, 0));
        // The only dot is already moving toward the first point, so the second request has no dot
        // to use and the dot keeps its first start point.
        ui.ShowMessageHint(new Vector3(-50, -50, 0));
        Assert.Equal(new Vector3(5, 5, 0), dot.transform.localPosition);
        Frames(3);
        // After three default frames the dot has risen past y 100 on its way to the destination at
        // y 200.
        Assert.True(dot.transform.localPosition.y > 100f);
    }

    [Fact]
    public void ErrorMessagesUseTheBigEntryForLongTexts()
    {
        // Each call shows one of the two error entries and switches the other off: the longer text
        // uses the big entry and the shorter one uses the small entry.
        ui.ShowErrorMessage("A message that is longer than the small box");
        Assert.True(ui.bigErrorMessageEntry.gameObject.active);
        Assert.False(ui.errorMessageEntry.gameObject.active);
        ui.ShowErrorMessage("Too short to wrap");
        Assert.True(ui.errorMessageEntry.gameObject.active);
        Assert.False(ui.bigErrorMessageEntry.gameObject.active);
        Assert.Equal("Too short to wrap", ui.errorMessageEntry.description.text);
        // The small error box is still up after 15 default frames (1.5 s) and gone by 19 (1.9 s).
        Frames(15);
        Assert.True(ui.errorMessageEntry.gameObject.active);
        Frames(4);
        Assert.False(ui.errorMessageEntry.gameObject.active);
    }

    [Fact]
    public void TutorialMessagesShowBySizeAndPositionAndCloseAfterShowOver()
    {
        UITutorialMessageEntry entry = ui.ShowMessage("Jump!", UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Top);
        Assert.Same(ui.tutorialMessageEntryList[1], entry);
        Assert.Equal(new Vector3(0, 100, 0), entry.transform.localPosition);
        Assert.Equal("Jump!", entry.description.text);
        UITutorialMessageEntry withPic = ui.ShowMessage("Dig", "pickaxe", UIMessage.MessagePosition.Left);
        Assert.Equal("pickaxe", withPic.imgIcon.spriteName);
        Assert.Equal(new Vector3(-100, 0, 0), withPic.transform.localPosition);

        // ShowOver closes only this entry, three to seven frames later; the picture entry stays
        // shown.
        entry.ShowOver();
        Frames(3);
        Assert.True(entry.gameObject.active);
        Frames(4);
        Assert.False(entry.gameObject.active);
        Assert.True(withPic.gameObject.active);
    }
}
