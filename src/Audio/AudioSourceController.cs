namespace QuateRel.Audio
{
    public class AudioSourceController
    {
    }
}
