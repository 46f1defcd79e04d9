using System.Runtime.CompilerServices;

namespace UnityEngine.Profiling
{
    /// <summary>
    /// Does nothing; using blocks with it keep their shape and cost no profiler time.
    /// </summary>
    public struct ProfilerSample : System.IDisposable
    {
        public static ProfilerSample Begin([CallerMemberName] string name = "")
        {
            return new ProfilerSample(name);
        }

        public ProfilerSample(string name)
        {
        }

        public void Dispose()
        {
        }
    }
}
