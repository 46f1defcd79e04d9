/*
 * Signals asset data that failed a check, as thrown by AssetHandlerHelper.Assert.
 */
using System;

namespace QuateRel.AssetLoading
{
    public class AssetMalformedException : Exception
    {
        public AssetMalformedException(string message) : base(message) { }
    }
}
