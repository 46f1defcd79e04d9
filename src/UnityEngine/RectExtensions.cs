namespace UnityEngine
{
    public static class RectExtensions
    {
        /// <summary>
        /// The rect resized by the factor around its centre; below 1 it shrinks, so a UV rect
        /// zooms in on the middle of the image.
        /// </summary>
        public static Rect Scale(this Rect rect, float scale)
        {
            var center = rect.center;
            var size = rect.size * scale;
            return new Rect(center - size * 0.5f, size);
        }
    }
}
