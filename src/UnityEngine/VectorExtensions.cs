namespace UnityEngine
{
    /// <summary>
    /// Lets vectors be split with tuple syntax, such as var (x, z) = v.
    /// </summary>
    public static class VectorExtensions
    {
        public static void Deconstruct(this Vector2 vector, out float x, out float y) 
        {
            x = vector.x;
            y = vector.y;
        }
        
        public static void Deconstruct(this Vector3 vector, out float x, out float y, out float z) 
        {
            x = vector.x;
            y = vector.y;
            z = vector.z;
        }

        public static Vector3 Abs(this Vector3 vector)
        {
            return new Vector3(Mathf.Abs(vector.x), Mathf.Abs(vector.y), Mathf.Abs(vector.z));
        }

        public static Vector3 AddX(this Vector3 vector, float x)
        {
            return new Vector3(vector.x + x, vector.y, vector.z);
        }

        public static Vector3 AddZ(this Vector3 vector, float z)
        {
            return new Vector3(vector.x, vector.y, vector.z + z);
        }

        /// <summary>
        /// Undoes Xyz.Origin, the centre of a voxel's bottom face, so truncating x and z gives the
        /// voxel back.
        /// </summary>
        public static Vector3 InverseOrigin(this Vector3 vector)
        {
            return new Vector3(vector.x - 0.5f, vector.y, vector.z - 0.5f);
        }

        public static Vector3 ResetY(this Vector3 vector)
        {
            return new Vector3(vector.x, 0f, vector.z);
        }

        /// <summary>
        /// Rounds each component to the nearest whole number, as Mathf.Round does, so a direction
        /// snaps to the grid, diagonals included.
        /// </summary>
        public static Vector3 Round(this Vector3 vector)
        {
            return new Vector3(Mathf.Round(vector.x), Mathf.Round(vector.y), Mathf.Round(vector.z));
        }

        public static Vector2 Round(this Vector2 vector)
        {
            return new Vector2(Mathf.Round(vector.x), Mathf.Round(vector.y));
        }

        /// <summary>
        /// The vector turned a quarter turn clockwise, pointing to the right of its own direction
        /// with y up.
        /// </summary>
        public static Vector2 Right(this Vector2 vector)
        {
            return new Vector2(vector.y, -vector.x);
        }

        /// <summary>
        /// The largest of the three components, such as the longest side of a size.
        /// </summary>
        public static float Max(this Vector3 vector)
        {
            return Mathf.Max(vector.x, Mathf.Max(vector.y, vector.z));
        }

        /// <summary>
        /// The column that holds the point, x and z floored.
        /// </summary>
        public static QuateRel.Xz ToXz(this Vector3 vector)
        {
            return new QuateRel.Xz(vector);
        }

        /// <summary>
        /// The vector with its height replaced, by default flattened onto the ground. With
        /// normalize false it is returned as it is, for callers that flatten only when a setting
        /// asks for it.
        /// </summary>
        public static Vector3 WithY(this Vector3 vector, float y = 0f, bool normalize = true)
        {
            return normalize ? new Vector3(vector.x, y, vector.z) : vector;
        }
    }
}
