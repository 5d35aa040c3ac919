/*
 * Shows an item name label that Update hides two seconds of TimeManager game time after SetName,
 * unless Hide hides it first.
 */
using UnityEngine;

public class UIItemName : MonoBehaviour {
    public UILabel itemName;

    private float timeFlag;

    private const float SHOW_TIME_DURATION = 2f;

    private void Update() {
        if (MonoInstance<TimeManager>.instance.time - timeFlag > SHOW_TIME_DURATION) {
            itemName.enabled = false;
        }
    }

    public void SetName(string name) {
        itemName.text = name;
        timeFlag      = MonoInstance<TimeManager>.instance.time;
        itemName.enabled = true;
    }

    public void Hide() {
        itemName.enabled = false;
    }
}
