namespace QuateRel.Xmas
{
    public class XmasManager
    {
    }
}
