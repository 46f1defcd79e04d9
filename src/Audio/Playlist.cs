namespace QuateRel.Audio
{
    public class Playlist
    {
    }
}
