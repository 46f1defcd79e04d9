namespace QuateRel
{
    /// <summary>
    /// A hit voxel together with the face the ray entered it through, given as a unit normal
    /// (zero for the cell the ray started in).
    /// </summary>
    public readonly struct XyzNormal
    {
        public XyzNormal(Xyz xyz, Xyz normal)
        {
            Xyz = xyz;
            Normal = normal;
        }

        public Xyz Xyz { get; }

        public Xyz Normal { get; }
    }
}
