namespace QuateRel.Analytics
{
    public class AnalyticsOperation
    {
    }
}
