using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Best-first search over the block grid with four horizontal moves. It returns the point nearest
/// the target rather than a path.
/// </summary>
public class PathFinder
{
    public Vector3i testStartPoint;
    MyPath path = new MyPath();
    /// <summary>
    /// Reused on every expansion; FindPathOptions fills at most four slots.
    /// </summary>
    PathPoint[] pathOptions = new PathPoint[32];
    List<int> closeTable = new List<int>();

    BlockType GetBlockType(int x, int y, int z)
    {
        return MonoInstance<World>.instance.map.GetBlockType(x, y, z);
    }

    PathPoint OpenPoint(int x, int y, int z)
    {
        return new PathPoint(x, y, z);
    }

    /// <summary>
    /// Returns 1 if any block in the localBounds box with its low corner at (x, y, z) is an
    /// obstacle, otherwise 0.
    /// </summary>
    int GetCollideType(Entity entity, int x, int y, int z, PathPoint localBounds)//1 means collideFront。
    {
        for (int i = x; i < (x + localBounds.xCoord); i++)
        {
            for (int j = y; j < (y + localBounds.yCoord); j++)
            {
                for (int k = z; k < (z + localBounds.zCoord); k++)
                {
                    if (Block.IsObstacle(GetBlockType(i, j, k)))
                    {
                        return 1;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Visited points are kept by hash code only, so points with equal hashes count as the same
    /// point.
    /// </summary>
    private void AddToCloseTable(PathPoint point)
    {
        closeTable.Add(point.GetHashCode());
    }

    private bool IsInCloseTable(PathPoint point)
    {
        int hashCode = point.GetHashCode();
        for (int i = 0; i < closeTable.Count; i++)
        {
            if (closeTable[i] == hashCode)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 寻路某实体到目标点。
    /// </summary>
    /// <param name="entity"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <param name="maxDistance"></param>
    /// <returns>返回离目标点最近的可通行点</returns>
    public PathPoint CreateEntityPathTo(Entity entity, int x, int y, int z, float maxDistance)
    {
        // Squared once here so it can be compared against squared distances.
        maxDistance *= maxDistance;
        closeTable.Clear();
        path.ClearPath();
        PathPoint startPoint = null;
        // The start cell is the floor of the box's low corner. MinY gets 0.5 added first, so MinY
        // 63.6 starts at y 64.
        if (entity != null)
            startPoint = OpenPoint(Mathf.FloorToInt(entity.aabb.MinX), Mathf.FloorToInt(entity.aabb.MinY + 0.5f), Mathf.FloorToInt(entity.aabb.MinZ));
        else
            startPoint = OpenPoint(testStartPoint.x, testStartPoint.y, testStartPoint.z);
        PathPoint endPoint = OpenPoint(x, y, z);
        // Every entity is searched as a 1 x 2 x 1 box.
        PathPoint localBounds = OpenPoint(1, 2, 1);//先默认尺寸
        
        Debug.Log("start at:" + startPoint);
        
        Debug.Log("end at:" + endPoint);
        
        Debug.Log("ditance to end:" + startPoint.DistanceTo(endPoint));
        
        startPoint.g_totalPathDistance = 0f;
        // Both g and h use squared distance.
        startPoint.h_distanceToNext = startPoint.SqureDistanceTo(endPoint);
        startPoint.f_distanceToTarget = startPoint.h_distanceToNext;



        path.AddPoint(startPoint);
        PathPoint lastPoint = startPoint;
        int count = 0;

        while (!path.IsPathEmpty())
        {
            count++;
            PathPoint bestPoint = path.Dequeue(); //Bestpoint相当于parent
            
            if (bestPoint.Equals(endPoint))
            {
                Debug.LogWarning("find end point");
                Debug.LogWarning("docount:" + count + " cur path count:" + path.GetCount());
                break;
            }
            else if(bestPoint.SqureDistanceTo(endPoint)< lastPoint.SqureDistanceTo(endPoint))
            {
                // lastPoint is the dequeued point nearest the target. Every exit returns it,
                // including the exits taken when the end point is found.
                lastPoint = bestPoint;
            }
            bestPoint.isInCloseTable = true;
            AddToCloseTable(bestPoint);

            //四向找寻替代bestpoint
            int optionsCount = FindPathOptions(entity, bestPoint, localBounds, endPoint, maxDistance);
            for (int optionIndex = 0; optionIndex < optionsCount; optionIndex++)
            {
                PathPoint point = pathOptions[optionIndex];

                if (point.Equals(endPoint))
                {
                    Debug.LogWarning("find end point first");
                    Debug.LogWarning("docount:" + count + " cur path count:" + path.GetCount());
                    return lastPoint;
                }

                float nextDis = bestPoint.g_totalPathDistance + bestPoint.SqureDistanceTo(point);
                if (!point.IsAssigned() || nextDis < point.g_totalPathDistance)
                {
                    point.parent = bestPoint;
                    point.g_totalPathDistance = nextDis;
                    point.h_distanceToNext = point.SqureDistanceTo(endPoint);
                    if (point.IsAssigned())
                    {
                        path.ChangeDistance(point, point.g_totalPathDistance + point.h_distanceToNext);
                    }
                    else
                    {
                        point.f_distanceToTarget = point.g_totalPathDistance + point.h_distanceToNext;
                        path.AddPoint(point);
                    }
                }

            }
            // Caps the search at 1000 expansions or 1000 open points, so an unreachable target
            // cannot keep it running.
            if (path.GetCount() > 1000 || count >= 1000)
            {
                Debug.LogWarning("too many count " + count);
                break;
            }
        }
        return lastPoint;//代表着到头了。
    }

    private int FindPathOptions(Entity entity, PathPoint currentPoint, PathPoint localBounds, PathPoint endPoint, float maxDistance)
    {
        int ret = 0;
            // Headroom above the current point is what allows a step up of one block.
            bool isAbovePointSafe = false;
            if (GetCollideType(entity, currentPoint.xCoord, currentPoint.yCoord + 1, currentPoint.zCoord, localBounds) == 0)
            {
                isAbovePointSafe = true;
            }

            //
            PathPoint otherPoint = GetSafePoint(entity, currentPoint.xCoord - 1, currentPoint.yCoord, currentPoint.zCoord, localBounds, isAbovePointSafe);

            // A candidate must be unvisited and within maxDistance of the target.
            if (otherPoint != null && !IsInCloseTable(otherPoint) && otherPoint.SqureDistanceTo(endPoint) < maxDistance)
            {
                pathOptions[ret++] = otherPoint;
            }

            //X+1
            otherPoint = GetSafePoint(entity, currentPoint.xCoord + 1, currentPoint.yCoord, currentPoint.zCoord, localBounds, isAbovePointSafe);
            if (otherPoint != null && !IsInCloseTable(otherPoint) && otherPoint.SqureDistanceTo(endPoint) < maxDistance)
            {
                pathOptions[ret++] = otherPoint;
            }

            //Z+1
            otherPoint = GetSafePoint(entity, currentPoint.xCoord, currentPoint.yCoord, currentPoint.zCoord + 1, localBounds, isAbovePointSafe);
            if (otherPoint != null && !IsInCloseTable(otherPoint) && otherPoint.SqureDistanceTo(endPoint) < maxDistance)
            {
                pathOptions[ret++] = otherPoint;
            }

            //Z-1
            otherPoint = GetSafePoint(entity, currentPoint.xCoord, currentPoint.yCoord, currentPoint.zCoord - 1, localBounds, isAbovePointSafe);
            if (otherPoint != null && !IsInCloseTable(otherPoint) && otherPoint.SqureDistanceTo(endPoint) < maxDistance)
            {
                pathOptions[ret++] = otherPoint;
            }
        return ret;
    }

    /// <summary>
    /// Returns the standable point in column (x, z) near y, or null. If the box is blocked at y,
    /// the point steps up to y + 1 only when there is headroom both here and above the current
    /// point. If it is free at y, the point falls to the first floor below.
    /// </summary>
    private PathPoint GetSafePoint(Entity entity, int x, int y, int z, PathPoint localBounds, bool isUpClear)
    {
        int collideType = GetCollideType(entity, x, y, z, localBounds);

        if (!isUpClear && (collideType != 0))
        {
            return null;
        }

        int lowestLiftY = -1;
        int upCollideType = GetCollideType(entity, x, y + 1, z, localBounds);
        if (isUpClear)
        {
            if (upCollideType == 0)
            {
                if (collideType == 1)
                {
                    return OpenPoint(x, y + 1, z);
                }
                else
                {
                    lowestLiftY = y + 1;
                }
            }
            else
            {
                if (collideType != 0)
                {
                    return null;
                }
                else
                {
                    lowestLiftY = y;
                }
            }
        }
        else
        {
            if (collideType != 0)
            {
                return null;
            }
            else
            {
                lowestLiftY = y;
            }
        }

        // Each lower level is tested with the full box. Starting at y, with the first solid block
        // at y - 3, the result is y - 2. If y - 1, y - 2 and y - 3 are all free, the result is
        // null. A start at y + 1 allows one level less. The loop stops at 0, and 0 is returned.
        int deepth = 0;
        int currentDeepth = lowestLiftY;
        int deepCollideType = 0;
        while (currentDeepth > 0)
        {
            currentDeepth--;
            deepCollideType = GetCollideType(entity, x, currentDeepth, z, localBounds);
            if (deepCollideType != 0)
            {
                currentDeepth++;
                break;
            }
            else
            {
                deepth++;
            }
            if (deepth >= 3)
            {
                return null;
            }
        }

        return OpenPoint(x, currentDeepth, z);
    }
}
