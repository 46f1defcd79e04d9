namespace QuateRel.Audio
{
    public class Sound
    {
    }
}
