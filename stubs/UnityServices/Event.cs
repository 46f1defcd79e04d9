// Stand-in for Unity Gaming Services analytics (Unity.Services.Analytics): Event, a named analytics event with its
// parameters.
using System.Collections.Generic;

namespace Unity.Services.Analytics
{
    public abstract class Event
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        protected Event(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IReadOnlyDictionary<string, object> Parameters => _parameters;

        protected void SetParameter(string name, string value)
        {
            _parameters[name] = value;
        }

        protected void SetParameter(string name, bool value)
        {
            _parameters[name] = value;
        }
    }
}
