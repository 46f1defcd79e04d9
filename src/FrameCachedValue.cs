using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Caches a value for the duration of a single frame.
    /// </summary>
    public class FrameCachedValue<T>
    {
        /// <summary>
        /// Starts at -1 so that a newly created instance reports Obsolete until Value is first
        /// assigned, because Unity frame counts are never negative.
        /// </summary>
        private int _frame = -1;
        private T _value;

        /// <summary>
        ///     Initializes a new instance of the <see cref="FrameCachedValue{T}" /> class.
        /// </summary>
        public FrameCachedValue()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="FrameCachedValue{T}"/> class.
        /// </summary>
        public FrameCachedValue(T value)
        {
            // Assigning through the property stamps the current frame, so a value passed to the
            // constructor counts as fresh for this frame.
            Value = value;
        }

        /// <summary>
        ///     Returns <c>true</c> if <see cref="Value" /> is obsolete, i.e., do not represent the value of the current frame.
        /// </summary>
        public bool Obsolete => Time.frameCount != _frame;

        /// <summary>
        ///     Gets or sets the value for the current frame.
        /// </summary>
        /// <value>Default is value of <see langword="default" /> expression.</value>
        public T Value
        {
            // The getter does not check the frame; callers must test Obsolete first or they may
            // read a value left from an earlier frame.
            get => _value;
            set
            {
                _value = value;
                // Storing the frame together with the value is what makes Obsolete false until
                // Time.frameCount moves on.
                _frame = Time.frameCount;
            }
        }
    }
}
