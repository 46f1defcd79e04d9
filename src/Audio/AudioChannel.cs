namespace QuateRel.Audio
{
    public class AudioChannel
    {
    }
}
