namespace QuateRel.Audio
{
    public class AudioThrottler
    {
    }
}
