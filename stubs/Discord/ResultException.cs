// Stand-in for the Discord game SDK: ResultException, thrown when a Discord call fails.
using System;

namespace Discord
{
    public class ResultException : Exception
    {
        public ResultException(Result result)
            : base($"Discord call failed: {result}.")
        {
            Result = result;
        }

        public Result Result { get; }
    }
}
