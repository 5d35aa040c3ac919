/*
 * Serializable entries pair item ids with textures, and a component holds them together with a
 * single atlas.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemTextureUnion
{
    public int id;
    public Texture2D texture;
}

public class ItemTexturePacker : MonoBehaviour
{
    public ItemTextureUnion[] textureArrayList;
    public AtlasTexture atlas;
}
