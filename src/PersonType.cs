namespace QuateRel
{
    /// <summary>
    /// Byte-backed; every value except Procedural is a supporter tier.
    /// </summary>
    public enum PersonType : byte
    {
        Procedural,
        Tier0Supporter,
        Tier1Supporter,
        Tier2Supporter,
        Tier3Supporter,
        Tier4Supporter,
        Tier5Supporter,
        Tier6Supporter,
        // The name the stats window reads for an ordinary, non-supporter person.
        Player = Procedural
    }
}
