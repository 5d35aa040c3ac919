/*
 * A component that only stores texture arrays, atlases and a material count.
 */
using UnityEngine;

public class BlockTexturePacker : MonoBehaviour
{
    public Texture2DArray[] textureArrayList;
    public AtlasTexture[] atlasList;
    public int materialCount;
}
