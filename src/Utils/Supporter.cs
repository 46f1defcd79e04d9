namespace QuateRel.Utils
{
    /// <summary>
    /// One person named in the credits' supporters list.
    /// </summary>
    public class Supporter
    {
        public Supporter(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
