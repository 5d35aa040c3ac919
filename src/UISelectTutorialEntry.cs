using UnityEngine;

/// <summary>
/// An entry of the tutorial list; its click selects it in its UITutorialSelect.
/// </summary>
public class UISelectTutorialEntry : MonoBehaviour
{
    public UITutorialSelect uiTutorialSelect;

    void Start()
    {
        GetComponent<UIEventListener>().onClick = ButtonClick;
    }

    void ButtonClick(GameObject go)
    {
        uiTutorialSelect.SelectWorld(this);
    }
}
