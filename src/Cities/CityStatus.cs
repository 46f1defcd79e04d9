/*
 * Byte-backed city sizes, from Village at 0 to Megapolis at 3.
 */
namespace QuateRel.Cities
{
    public enum CityStatus : byte
    {
        Village,
        Town,
        City,
        Megapolis
    }
}
