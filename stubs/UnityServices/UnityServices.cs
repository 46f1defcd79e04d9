// Stand-in for Unity Gaming Services core (Unity.Services.Core): UnityServices, which initialises the services.
// Nothing is contacted, so initialisation completes at once.
using System.Threading.Tasks;

namespace Unity.Services.Core
{
    public static class UnityServices
    {
        public static Task InitializeAsync()
        {
            return Task.CompletedTask;
        }
    }
}
