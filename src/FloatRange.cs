namespace QuateRel
{
    /// <summary>
    ///     A range of <see cref="float" />.
    /// </summary>
    public struct FloatRange
    {
        /// <summary>
        ///     Gets or sets the value representing the minimum amount in the range.
        /// </summary>
        /// <value>Default is 0.</value>
        public float Min { get; set; }

        /// <summary>
        ///     Gets or sets the value representing the maximum amount in the range.
        /// </summary>
        /// <value>Default is 0.</value>
        public float Max { get; set; }
    }
}
