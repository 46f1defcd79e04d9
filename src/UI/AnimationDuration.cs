namespace QuateRel.UI
{
    /// <summary>
    /// Lengths in seconds of a show and a hide animation; the one-value constructor uses the same
    /// length for both.
    /// </summary>
    public readonly struct AnimationDuration
    {
        public AnimationDuration(float show, float hide)
        {
            Show = show;
            Hide = hide;
        }

        public AnimationDuration(float duration) : this(duration, duration)
        {
        }

        public float Show { get; }

        public float Hide { get; }
    }
}
