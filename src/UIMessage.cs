/*
 * Routes on-screen text to several widgets: queued toast messages, error popups in two sizes,
 * tutorial boxes and hint dots. Update hands at most one queued message per frame to a free entry
 * from the pool and pushes the other entries up, so toasts stack above the newest.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMessage : MonoBehaviour {
    public enum MessageSize : int {
        Small = 0,
        Medium = 1,
        Large = 2,
    }

    public enum MessagePosition : int {
        Center = 0,
        Top = 1,
        Right = 2,
        Left = 3,
        Bottom = 4,
    }

    public Vector3[]                messagePosition;
    public UITutorialMessageEntry[] tutorialMessageEntryList;
    public UITutorialMessageEntry   tutorialMessageEntryWithPic;

    public UIMessageEntry[]         messageEntryList;
    public float entryOffset;

    public UIErrorMessage           errorMessageEntry;
    public UIErrorMessage           bigErrorMessageEntry;

    public UIHintDot[]              hintDotList;

    public Transform                hintDestination;

    /// <summary>
    /// Messages wait here until an entry is free; none are shown during the first TIME_LIMIT
    /// seconds of the scene.
    /// </summary>
    private Queue<MessageUnion>     messageQueue;

    /// <summary>
    /// Newest shown entry; the next message waits until it has finished zooming in or has gone.
    /// </summary>
    private UIMessageEntry          bottomEntry;

    private const int               TIME_LIMIT = 5;

    private void Awake() {
        for (int i = 0; i < messageEntryList.Length; i++) {
            messageEntryList[i].Hide();
        }
        messageQueue = new Queue<MessageUnion>();
        bottomEntry = messageEntryList[0];
    }

    private void Update() {
        if (MonoInstance<TimeManager>.instance.sceneTime < TIME_LIMIT) {
            return;
        }

        if (messageQueue.Count > 0) {
            if (bottomEntry.IsValid() || bottomEntry.IsShowedUp()) {
                UIMessageEntry entry = null;
                for (int i = 0; i < messageEntryList.Length; i++) {
                    if (messageEntryList[i].IsValid()) {
                        entry = messageEntryList[i];
                        break;
                    }
                }

                // If every entry is busy, the message stays queued for a later frame.
                if (entry != null) {
                    entry.Show(messageQueue.Dequeue());

                    for (int i = 0; i < messageEntryList.Length; i++) {
                        if (messageEntryList[i] != entry) {
                            messageEntryList[i].RiseUp(entryOffset);
                        }
                    }
                    bottomEntry = entry;
                }
            }
        }
    }

    public void ShowMessage(string message, bool showHint = false) {
        messageQueue.Enqueue(new MessageUnion(message, showHint));
    }

    public void ShowErrorMessage(string message) {
        UIErrorMessage targetEntry = errorMessageEntry;

        // Messages over 24 characters use the big popup; whichever popup is not used is hidden if
        // showing, so only one appears.
        if (message.Length > 24) {
            targetEntry = bigErrorMessageEntry;
            if (!errorMessageEntry.IsValid()) {
                errorMessageEntry.Hide();
            }
        } else {
            if (!bigErrorMessageEntry.IsValid()) {
                bigErrorMessageEntry.Hide();
            }
        }

        targetEntry.Show(message);
    }

    /// <summary>
    /// The enum values index the arrays directly, so tutorialMessageEntryList must follow Small,
    /// Medium, Large and messagePosition must follow Center, Top, Right, Left, Bottom.
    /// </summary>
    public UITutorialMessageEntry ShowMessage(string message, MessageSize size, MessagePosition position) {
        UITutorialMessageEntry entry = tutorialMessageEntryList[(int)size];
        entry.Show(message, messagePosition[(int)position]);
        return entry;
    }

    public UITutorialMessageEntry ShowMessage(string message, string spriteName, MessagePosition position) {
        UITutorialMessageEntry entry = tutorialMessageEntryWithPic;
        entry.imgIcon.spriteName = spriteName;
        entry.Show(message, messagePosition[(int)position]);
        return entry;
    }

    public void ShowMessageHint(Vector3 startPos) {
        UIHintDot dot = GetFreeHintDot();
        // If every hint dot is in flight, the hint is dropped.
        if (dot == null) {
            return;
        }
        Vector3 endPos = hintDestination.parent.localPosition + hintDestination.localPosition;
        dot.StartBezier(startPos, endPos);
    }

    private UIHintDot GetFreeHintDot() {
        for (int i = 0; i < hintDotList.Length; i++) {
            if (!hintDotList[i].IsEnabled) {
                return hintDotList[i];
            }
        }
        return null;
    }
}
