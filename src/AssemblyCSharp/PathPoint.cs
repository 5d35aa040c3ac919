namespace AssemblyCSharp
{
    /// <summary>
    /// A block position in the path search, with its scores and its place in the open list.
    /// </summary>
    public class PathPoint
    {
        public int xCoord, yCoord, zCoord;
        public float g_totalPathDistance;
        public float h_distanceToNext;
        public float f_distanceToTarget;
        public PathPoint parent;
        public bool isInCloseTable;

        /// <summary>
        /// The point's place in MyPath's heap, -1 while it is not in the open list.
        /// </summary>
        public int index = -1;

        public PathPoint(int x, int y, int z)
        {
            xCoord = x;
            yCoord = y;
            zCoord = z;
        }

        public bool IsAssigned()
        {
            return index >= 0;
        }

        public float DistanceTo(PathPoint other)
        {
            return (float)System.Math.Sqrt(SqureDistanceTo(other));
        }

        public float SqureDistanceTo(PathPoint other)
        {
            float dx = other.xCoord - xCoord;
            float dy = other.yCoord - yCoord;
            float dz = other.zCoord - zCoord;
            return dx * dx + dy * dy + dz * dz;
        }

        public override bool Equals(object obj)
        {
            PathPoint other = obj as PathPoint;
            return other != null && other.xCoord == xCoord && other.yCoord == yCoord && other.zCoord == zCoord;
        }

        /// <summary>
        /// y in the low 8 bits, then x and z in 12 bits each.
        /// </summary>
        public override int GetHashCode()
        {
            return (yCoord & 255) | (xCoord & 4095) << 8 | (zCoord & 4095) << 20;
        }

        public override string ToString()
        {
            return xCoord + ", " + yCoord + ", " + zCoord;
        }
    }
}
