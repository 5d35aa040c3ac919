/*
 * Builds a 1024-slot table from item id to sprite name; ids without an entry stay null, and later
 * duplicate ids overwrite earlier ones.
 */
using UnityEngine;

public class UIItemIconFactory : MonoInstance<UIItemIconFactory> {
    public TextureIDEntry[] textureIDEntrys;

    public string[]         spriteNames;

    private void Awake() {
        base.Awake();
        spriteNames = new string[1024];
        for (int i = 0; i < textureIDEntrys.Length; i++) {
            spriteNames[textureIDEntrys[i].id] = textureIDEntrys[i].spriteName;
        }
    }
}
