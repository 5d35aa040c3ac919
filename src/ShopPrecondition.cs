/// <summary>
/// Two purchase checks: one always passes, and the other passes once the player's skill manager
/// level reaches a set minimum.
/// </summary>
public class ShopPrecondition : IShopPrecondition {
	public ShopPrecondition() {
		
	}
	
	public bool CheckPrecondition() { return true; }
}

public class ShopLevelPrecondition : IShopPrecondition {
	int level;
	
	public ShopLevelPrecondition(int level) {
		this.level = level;
	}
	
	public bool CheckPrecondition() {
		return MonoInstance<World>.instance.player.skillManager.Level >= level;
	}
}
