/*
 * Defines the world's shared enums: block ids, damage kinds, directions, particles, portals,
 * items, materials, tools, animals, skills, buffs, faces and conversion kinds. Several enums end
 * with a NULL_START/NULL_END pair or a Count member that brackets the real values, so new members
 * belong inside those bounds.
 */
using UnityEngine;

/// <summary>
/// The enum is byte-backed, so every id must lie in 0–255, and AirWall already takes 255. Ids are
/// not contiguous: 44–48, 58–99 and other ranges are unassigned.
/// </summary>
public enum BlockType: byte
{
    Air = 0,
	Dirt = 1,
    Water = 2,
    Leaves = 3,
    Stone = 4,
    Wood = 5,
    Sand = 6,
    Snow = 7,
    Cactus = 8,
	Fence = 9,
	Torch = 10,
	Ladder = 11,
	Wheat = 12,
	Fire = 13,
	WaterFlow = 14,
	WaterStill = 15,
	Glass = 16,
	LavaFlow = 17,
	LavaStill = 18,
	BedRock = 19,
	SandStone = 20,
	Ice = 21,
	GrassLand = 22,
	Flower = 23,
	Mushroom = 24,
	WaterLily = 25,
	WaterLilyPad = 26,
	Vine = 27,
	FarmLand = 28,
	MagicCrystal = 29,
	DarkIron = 30,
	Gold = 31,
	Amethyst = 32,
	WoodPlank = 33,
	Sapling = 34,
	SolidSnow = 35,
	RedBrick = 36,
	Sugarbeet = 37,
	Sunflower = 38,
	Rose = 39,
	Clove = 40,
	Carnation = 41,
	Reed = 42,
	LightFlower = 43,
	
	BerryTree = 49,
	WhiteWood = 50,
	YellowWood = 51,
	RedWood = 52,
	GreenWood = 53,
	BlueWood = 54,
	PurpleWood =55,
	BlackWood = 56,
	OrangeWood = 57,
	
	CorrodedDirt = 100,
	CorrodedDirtLight = 101,
	CorrodedLeaves = 102,
	CorrodedDirtSurface = 103,
	

	HintPortalBase = 198,
	HintPortal = 199,
	HintStone = 200,
	
	
	GreyBrick = 237,
	IronDoorTop = 238,
	IronDoor = 239,
	
	PortalBoss = 240,
	Oven = 241,
	Chest = 242,
	BedHead = 243,
	BedFeet = 244,
	FenceGate = 245,
	WoodDoorTop = 246,
	WoodDoor = 247,	
	PortalBase = 248,
	PortalSpace = 249,
	Portal = 250,
	Shop = 251,
	CraftingTable = 252,
	Furnance = 253,
	Grass = 254,
	AirWall = 255
}

/// <summary>
/// Each value is a distinct power of two, so values combined with bitwise OR stay distinguishable.
/// For example, Fall | Drown = 2 + 8 = 10.
/// </summary>
public enum DamageType{
	Entity = 1,
	Fall = 2,
	Hunger = 4,
	Drown = 8,
	Cactus = 16,
	Burning = 32,
	Frozen = 64
}

/// <summary>
/// Six directions numbered 0–5 in the order Up, Down, Left, Forward, Right, Back.
/// </summary>
public enum BlockFromDirection: int
{
    Up = 0,
    Down = 1,
    Left = 2,
    Forward = 3,
    Right = 4,
    Back = 5,
}

/// <summary>
/// NULL_END gets the implicit value 2, one past the last real entry. Real values are those above
/// NULL_START and below NULL_END.
/// </summary>
public enum ParticleType : int {
	NULL_START = -1,
	TorchFire = 0,
	PortalLight = 1,
	NULL_END
}

public enum PortalType:int{
	Main = 0,
	Dungeon = 1,
}

public enum EnchantType{
	None = 0,
	//Special ;
	Fire = 1,
	Ice = 2,
	Arcana = 3
}

public enum GainType{
	None = 0,
	Heal = 1, // Max Health ;
	Defence = 2,
	Hypnosis = 3 // Good luck ;
}

/// <summary>
/// Real values are 0–4, bracketed by NULL_START (-1) and NULL_END (5).
/// </summary>
public enum ItemType{
	NULL_START = -1,
	ToolWeapons = 0,
	Blocks = 1,
	Food = 2,
	Armor = 3,
	Mis = 4,
	NULL_END = 5
}

public enum ItemMaterial{
	None,
	Wood,
	Stone,
	DarkIron,
	Golden,
	Amethyst,
	Leather_Armor,
	DarkIron_Armor,
	Golden_Armor,
	Amethyst_Armor,
}

public enum FlyType:int {
	Fly,
	Glide
}

/// <summary>
/// Count equals 9, the number of real entries 0–8. None (-1) lies outside that range.
/// </summary>
public enum ProjectileType : int {

	None = -1, 
	Arrow = 0,
	Fireball = 1,
	IceLance = 2,
	Arcana = 3,
	Poison = 4,
	Vampire = 5,
	DragonFireBall = 6,
	HagMagic = 7,
	WandMagic = 8,
	Count = 9
}

/// <summary>
/// As in ProjectileType, Count (9) matches entries 0–8, and None is -1.
/// </summary>
public enum SimpleEffectType:int {

	None = -1,
	Love = 0,
	Annoying = 1,
	Fire = 2,
	FireExploration = 3,
	IceExploration = 4,
	ArcanaExploration = 5,
	Smoke = 6,
	Medium_Fire = 7, //  fire 时候的大小 Zero 放大了2倍；所有的值也改成原来的 2 倍;
	Big_Fire = 8,
	Count = 9

}

public enum MoneyType:int{
	Coin,
	Gem,
}

public enum ToolType{
	Saw,
	Pickaxe,
	Reversed,
	Hoe,
	Sword,
	Bow,
	Helmet,
	Chestplate,
	Leggings,
	Gauntlets,
	Ring,
	Shears,
	Hammer,
	Wand,
}

#region AnimalType
/// <summary>
/// NULL_END (19) is one past unicorn, the last real entry.
/// </summary>
public enum AnimalType{
	
	NULL_START = -1,
	alpaca = 0,
	tiger = 1,
	hag = 2,
	mummy = 3,
	duck = 4,
	wolf = 5,
	horse = 6,
	snowman = 7,
	cow = 8,
	pig = 9,
	spider = 10,
	vampire = 11,
	werewolf = 12,
	dragon = 13,
	cock = 14,
	hen = 15,
	skeleton = 16,
	pumpkin = 17,
	unicorn = 18,
	NULL_END = 19
	
}
#endregion

#region Meta Data Helper

public enum SkillType{
	Combat,
	Passive
}

/// <summary>
/// The enum is byte-backed. Wood, Stone and Dirt take the implicit values 0–2, then the values jump
/// to Leaves = 11 and None = 12.
/// </summary>
public enum DiggingType : byte {
	Wood,
	Stone,
	Dirt,
	
	Leaves = 11,
	None = 12,
}

public enum BuffType{
	None,
	Burning,
	Frozen,
	Sleep
}

public enum EntityLivingType{
	Animal,
	Monster
}

public enum PlayerAction{
	Move,
	Swing,
	Jump,
	Dig,
	Attack,
	MagicAttack,
	Hurt,
	Recovery
}

public enum BlockFace : byte {
    Top,
    Side,
    Bottom,
	Front, // Player's Front
	Back, // Player's Back
	Extra
}

public enum EntityAttackType{
	None,
	Normal,
	Projectile,
	Rage
}

/// <summary>
/// Real values are 0–2, between the sentinels -1 and 3.
/// </summary>
public enum ConvertType{
	
	NULL_START = -1,
	Base = 0,
	CraftingTable = 1,
	Furnance = 2,
	NULL_END = 3
}

public enum DiggingConvertType{
	None,
	Air,
	WaterStill,
	LavaStill
}

#endregion
