/*
 * Groups the game's shared declarations: jump targets, two parameterless callback delegates, and
 * contracts for terrain generation and population, meshing, batch processing, UI animation,
 * tutorials and mission or shop preconditions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region Enums

public enum JumpType{
	Coin,
	Gem,
	Furnance,
	ShopSales,
	ShopRefresh,
	SaveSlot,
	Inventory,
	Mount,
	Revive,
	Drawing,
	SkillReset
}

#endregion

#region Delegates

public delegate void MonoUpdaterEvent();
public delegate void PurchaseCallBack();

#endregion

#region Interfaces

public interface ITerrainGenerationMethod {

	void GenerateTerrain(Map worldData, Chunk chunk, int noiseBlockOffset);
	void Populate(Map worldData, Chunk chunk);

}

/// <summary>
/// Each step has a list form and a single-chunk form. GenerateChunkTerrain pairs with
/// GenChunkTerrain, and the two Populate overloads pair the same way.
/// </summary>
public interface ITerrainGenerator {

	void GenerateChunkTerrain(List<Chunk> chunks);
	void GenChunkTerrain(Chunk chunk);
	
	void Populate(List<Chunk> chunks);	
	void Populate(Chunk chunk);
}

public interface ITreeGenerator {
	bool Generate(int x, int y, int z);
}

public interface IBaseCampGenerator{
	Chunk GenerateBuilding(int blockX, int blockY, int blockZ, int metaData);
}

public interface IUIAnimation {
	bool Update();
}

public interface ITutorialInitializor{
	void Initialize();
	void OnQuit();
}

/// <summary>
/// The second overload adds an explicit thread count. Both overloads take the items, the per-item
/// action and a wait flag.
/// </summary>
public interface IBatchProcessor<T> {
	void Process(List<T> itemsToProcess, Action<T> action, bool waitUntilAllThreadsFinishh);
	void Process(int numberOfThreads, List<T> itemsToProcess, Action<T> action, bool waitUntilAllThreadsFinish);
}

public interface IMeshGenerator {
	void GenerateMeshes(List<Chunk> chunks);
	void GenMesh (Chunk chunk);
}

public interface IMissionPrecondition{
	bool CheckPrecondition();
}

public interface IShopPrecondition{
	bool CheckPrecondition();
}

#endregion
