namespace AssemblyCSharp
{
    /// <summary>
    /// The open list of the path search: a binary heap with the lowest f_distanceToTarget on top.
    /// </summary>
    public class MyPath
    {
        private PathPoint[] points = new PathPoint[128];
        private int count;

        public void AddPoint(PathPoint point)
        {
            if (count == points.Length)
            {
                System.Array.Resize(ref points, count * 2);
            }
            points[count] = point;
            point.index = count;
            count++;
            SortBack(point.index);
        }

        public PathPoint Dequeue()
        {
            PathPoint top = points[0];
            count--;
            points[0] = points[count];
            points[count] = null;
            if (count > 0)
            {
                SortForward(0);
            }
            top.index = -1;
            return top;
        }

        public void ChangeDistance(PathPoint point, float distance)
        {
            float old = point.f_distanceToTarget;
            point.f_distanceToTarget = distance;
            if (distance < old)
            {
                SortBack(point.index);
            }
            else
            {
                SortForward(point.index);
            }
        }

        public bool IsPathEmpty()
        {
            return count == 0;
        }

        public int GetCount()
        {
            return count;
        }

        public void ClearPath()
        {
            for (int i = 0; i < count; i++)
            {
                points[i].index = -1;
                points[i] = null;
            }
            count = 0;
        }

        private void SortBack(int i)
        {
            PathPoint point = points[i];
            while (i > 0)
            {
                int parent = (i - 1) >> 1;
                if (points[parent].f_distanceToTarget <= point.f_distanceToTarget)
                {
                    break;
                }
                Place(points[parent], i);
                i = parent;
            }
            Place(point, i);
        }

        private void SortForward(int i)
        {
            PathPoint point = points[i];
            while (true)
            {
                int child = 2 * i + 1;
                if (child >= count)
                {
                    break;
                }
                if (child + 1 < count && points[child + 1].f_distanceToTarget < points[child].f_distanceToTarget)
                {
                    child++;
                }
                if (points[child].f_distanceToTarget >= point.f_distanceToTarget)
                {
                    break;
                }
                Place(points[child], i);
                i = child;
            }
            Place(point, i);
        }

        private void Place(PathPoint point, int i)
        {
            points[i] = point;
            point.index = i;
        }
    }
}
