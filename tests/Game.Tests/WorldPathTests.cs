/*
 * Checks the block map, the entity path finder, the box pool and the grid A* finders. The
 * constructor lays a 32 by 32 grass floor at height 63, so walking happens at y 64. Fill sets a
 * box of blocks with both ends inclusive. Find runs the path finder from a fixed start with no
 * entity. A path result is the point reached, and its parent links lead back to the start.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class WorldPathTests : SceneTest
{
    Map map;

    public WorldPathTests()
    {
        map = NewWorld().map;
        for (int x = 0; x < 32; x++)
            for (int z = 0; z < 32; z++)
                map.SetBlockType(x, 63, z, BlockType.GrassLand);
    }

    void Fill(int x0, int x1, int y0, int y1, int z0, int z1, BlockType type)
    {
        for (int x = x0; x <= x1; x++)
            for (int y = y0; y <= y1; y++)
                for (int z = z0; z <= z1; z++)
                    map.SetBlockType(x, y, z, type);
    }

    /// <summary>
    /// With a null entity, the search starts from testStartPoint.
    /// </summary>
    static PathPoint Find(int x, int y, int z, int toX, int toY, int toZ, float maxDistance = 32f)
    {
        PathFinder finder = new PathFinder();
        finder.testStartPoint = new Vector3i(x, y, z);
        return finder.CreateEntityPathTo(null, toX, toY, toZ, maxDistance);
    }

    [Fact]
    public void MapKeepsBlocksInChunksAndMarksThemDirty()
    {
        // x 40 and z -5 land in chunk (2,-1) at local (8,11), which fits chunks 16 wide with floor
        // division: 40 = 2*16+8 and -5 = -16+11.
        map.SetBlockType(40, 70, -5, BlockType.Stone);
        Assert.Equal(BlockType.Stone, map.GetBlockType(40, 70, -5));
        Assert.Equal(BlockType.Air, map.GetBlockType(40, 71, -5));
        Chunk chunk = map.GetChunk(2, -1);
        Assert.True(chunk.isBlockDirty);
        Assert.Equal(BlockType.Stone, chunk.GetBlockType(8, 70, 11));
        Assert.True(Block.IsObstacle(BlockType.Stone));
        // Water, a plant and portal space are all expected to be passable.
        Assert.False(Block.IsObstacle(BlockType.WaterStill) || Block.IsObstacle(BlockType.Rose) || Block.IsObstacle(BlockType.PortalSpace));
    }

    [Fact]
    public void PathFromAnEntitysBoxWalksRoundAWall()
    {
        // A two-high stone wall at x 8, spanning z 0 to 9, lies between the start (x 12.6) and the
        // target at x 4, so the path must go round its z 9 end.
        Fill(8, 8, 64, 65, 0, 9, BlockType.Stone);
        EntityLiving entity = Make<EntityLiving>();
        entity.transform.position = new Vector3(12.6f, 64, 4.5f);
        // One frame lets the entity set itself up before its position is read as the start block
        // (12,64,4).
        Frames(1);

        PathPoint reached = new PathFinder().CreateEntityPathTo(entity, 4, 64, 4, 32f);

        // The point reached need only lie within one block of the target.
        Assert.True(reached.DistanceTo(new PathPoint(4, 64, 4)) <= 1f);
        List<PathPoint> chain = new List<PathPoint>();
        for (PathPoint p = reached; p != null; p = p.parent) chain.Add(p);
        Assert.Equal(new PathPoint(12, 64, 4), chain[chain.Count - 1]);
        Assert.Contains(chain, p => p.zCoord >= 10);
        Assert.DoesNotContain(chain, p => p.xCoord == 8 && p.zCoord < 10);
    }

    [Fact]
    public void PathStepsUpOneBlockOnlyWithHeadroom()
    {
        // Stone at y 64 from x 6 onward makes a one-block step, and the target stands on it at y
        // 65.
        Fill(6, 31, 64, 64, 0, 31, BlockType.Stone);
        Assert.Equal(65, Find(2, 64, 4, 9, 65, 4).yCoord);

        // A ceiling at y 66 over x 0 to 5 leaves no headroom to climb, so the search stops at x 5,
        // the last floor block before the step.
        Fill(0, 5, 66, 66, 0, 31, BlockType.Stone);
        PathPoint blocked = Find(2, 64, 4, 9, 65, 4);
        Assert.Equal(new PathPoint(5, 64, 4), blocked);
    }

    [Fact]
    public void PathDropsTwoBlocksButNotThree()
    {
        // Under a low ceiling the drop is counted from the current level, not from one above it.
        Fill(0, 5, 66, 66, 0, 31, BlockType.Stone);
        // This clears a pit from x 6 with its floor at 61, giving a standing level of 62, two
        // below the walking level of 64.
        Fill(6, 31, 61, 63, 0, 31, BlockType.Air);
        Fill(6, 31, 61, 61, 0, 31, BlockType.Stone);
        Assert.Equal(62, Find(2, 64, 4, 9, 62, 4).yCoord);

        // Lowering the pit floor to 60 makes a three-block drop, so the search stops at x 5.
        Fill(6, 31, 61, 61, 0, 31, BlockType.Air);
        Fill(6, 31, 60, 60, 0, 31, BlockType.Stone);
        Assert.Equal(new PathPoint(5, 64, 4), Find(2, 64, 4, 9, 61, 4));
    }

    [Fact]
    public void PathGivesTheNearestPointWhenTheTargetIsWalledOff()
    {
        // A 3 by 3 by 3 stone box with an air centre. The nearest reachable point lies 2 from the
        // centre.
        Fill(15, 17, 64, 66, 15, 17, BlockType.Stone);
        Fill(16, 16, 64, 66, 16, 16, BlockType.Air);
        Assert.Equal(2f, Find(4, 64, 4, 16, 64, 16).DistanceTo(new PathPoint(16, 64, 16)));
    }

    [Fact]
    public void PathStopsAtItsCapOfAThousand()
    {
        PathPoint reached = null;
        // The target at (200,64,200) is far away and the distance limit is 1000. The search is
        // expected to hit its cap, log it, and still return a point that has moved away from the
        // origin.
        string log = Output(() => reached = Find(0, 64, 0, 200, 64, 200, 1000f));
        Assert.Contains("too many count", log);
        Assert.True(reached.xCoord + reached.zCoord > 20);
    }

    [Fact]
    public void AabbPoolHandsOutBoxesInARing()
    {
        // With capacity 2, the third request hands back the first box reset to new bounds. (2,3,4)
        // is the midpoint of (1,1,1) and (3,5,7). Capacity 0 returns the same box every time.
        AABBPool pool = new AABBPool(2);
        AABB a = pool.GetAABB(0, 0, 0, 1, 1, 1);
        AABB b = pool.GetAABB(0, 0, 0, 2, 2, 2);
        AABB c = pool.GetAABB(1, 1, 1, 3, 5, 7);
        Assert.NotSame(a, b);
        Assert.Same(a, c);
        Assert.Equal(new Vector3(2, 3, 4), a.center);
        AABBPool single = new AABBPool(0);
        Assert.Same(single.GetAABB(0, 0, 0, 1, 1, 1), single.GetAABB(0, 0, 0, 1, 1, 1));
    }

    [Fact]
    public void AStarScenesLogTheirPathsOnStart()
    {
        Make<TestAStar2D>();
        Make<TestAStar3D>();
        // One frame runs both scenes' start-up. \r is stripped so that line ends match on any
        // platform.
        string log = Output(() => Frames(1));
        Assert.Contains("AStar2D path: (0,0) ", log);
        Assert.Contains(" (4,3)\n", log.Replace("\r", ""));
        Assert.Contains("AStar3D path: (0,0,0) ", log);
        Assert.Contains(" (4,4,4)\n", log.Replace("\r", ""));
    }

    [Fact]
    public void AStarGoesRoundObstaclesAndGivesNullWhenWalledOff()
    {
        AStar2D.AStarFinder finder = new AStar2D.AStarFinder(5, 5);
        // A wall at x 2 over y 0 to 3 leaves a gap at y 4. A four-way path from (0,0) to (4,0)
        // goes 6 moves to (2,4) and 6 back down, which is 12 moves and 13 nodes.
        for (int y = 0; y < 4; y++) finder.grid[2, y].visitFlag = 0;
        List<AStar2D.Node2D> path = finder.findPath(0, 0, 4, 0);
        Assert.Equal(13, path.Count);
        Assert.DoesNotContain(path, n => n.x == 2 && n.y < 4);
        // Closing the gap walls off the target, so no path exists.
        finder.grid[2, 4].visitFlag = 0;
        Assert.Null(finder.findPath(0, 0, 4, 0));

        AStar3D.AStarFinder finder3 = new AStar3D.AStarFinder(3, 3, 3);
        // A wall at x 1 blocks z 0 to 1 at every y and leaves only z 2 open. The path goes 2 moves
        // along z, 2 along x and 2 back, giving 7 nodes, and index 3 is (1,0,2).
        for (int y = 0; y < 3; y++)
            for (int z = 0; z < 2; z++) finder3.grid[1, y, z].visitFlag = 0;
        List<AStar3D.Node3D> path3 = finder3.findPath(0, 0, 0, 2, 0, 0);
        Assert.Equal(7, path3.Count);
        Assert.Equal(2, path3[3].z);
        // A visitFlag of 0, as set above, is what isObstacle reports as blocked.
        Assert.True(finder3.grid[1, 0, 0].isObstacle());
        Assert.False(path3[0].isObstacle());
    }
}
