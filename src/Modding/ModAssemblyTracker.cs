/*
 * Collects the distinct assemblies that held game-scene mods; GetAll returns a new list in
 * unspecified order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuateRel.Modding
{
    public class ModAssemblyTracker : LazyManager<ModAssemblyTracker>
    {
        private readonly HashSet<Assembly> _assemblies = new HashSet<Assembly>();

        public void Add(Assembly assembly)
        {
            _assemblies.Add(assembly);
        }

        public List<Assembly> GetAll() => _assemblies.ToList();
    }
}
