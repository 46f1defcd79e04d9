namespace QuateRel.Tools
{
    public class PriceCounter
    {
    }
}
