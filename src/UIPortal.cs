using UnityEngine;

/// <summary>
/// The portal list: one selected entry among its portal entries.
/// </summary>
public class UIPortal : MonoBehaviour
{
    public UIPortalEntry[] portalEntrys;
    public int currentSelect = -1;

    /// <summary>
    /// An active entry becomes the selected one and every entry is shown again; an inactive one
    /// changes nothing.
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
            e.ResetPortal(e.index, e.portalName.text, e.isActived, e == entry);
        }
    }
}
