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
    }
}
