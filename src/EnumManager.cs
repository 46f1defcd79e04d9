/*
 * Reads the values of enum T once on initialization and hands each caller a new ImmutableList over
 * that cached array.
 */
namespace QuateRel
{
    public class EnumManager<T> : LazyManager<EnumManager<T>>
    {
        private T[] _values;

        protected override void OnInitialize()
        {
            _values = (T[])System.Enum.GetValues(typeof(T));
        }

        public ImmutableList<T> GetValues()
        {
            return new ImmutableList<T>(_values);
        }
    }
}
