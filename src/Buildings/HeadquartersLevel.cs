namespace QuateRel.Buildings
{
    /// <summary>
    /// One level of a headquarters: the livery it shows, the company value needed to reach it
    /// (before inflation) and the factor it applies to demand prices in its city.
    /// </summary>
    public class HeadquartersLevel
    {
        public double CompanyValue { get; set; }

        public float DemandPriceMultiplier { get; set; }

        public string LiveryName { get; set; }
    }
}
