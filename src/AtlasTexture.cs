/// <summary>
/// A texture atlas that the texture packers hold.
/// </summary>
[System.Serializable]
public class AtlasTexture
{
}
