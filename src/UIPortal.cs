using UnityEngine;

/// <summary>
/// The portal list: one selected entry among its portal entries.
/// </summary>
public class UIPortal : MonoBehaviour
{
    public UIPortalEntry[] portalEntrys;
    public int currentSelect = -1;

    /// <summary>
    /// An active entry becomes the selected one and every shown entry is drawn again; a hidden one
    /// stays hidden, and an inactive one changes nothing.
    /// </summary>
    public void SetSelect(UIPortalEntry entry)
    {
        if (!entry.isActived)
        {
            return;
        }
        currentSelect = entry.index;
        for (int i = 0; i < portalEntrys.Length; i++)
        {
            UIPortalEntry e = portalEntrys[i];
            if (e.gameObject.active)
            {
                e.ResetPortal(e.index, e.portalName.text, e.isActived, e == entry);
            }
        }
    }
}
