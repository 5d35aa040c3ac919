/// <summary>
/// The two currencies an achievement bonus can pay; any value but Coin adds to gems.
/// </summary>
public enum ResourceType
{
    Coin,
    Gem
}
