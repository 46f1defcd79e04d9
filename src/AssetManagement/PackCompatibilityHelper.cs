/*
 * In the editor every pack is compatible; otherwise a pack is compatible when it has no build
 * string or its build is not newer than the running one.
 */
using UnityEngine;

namespace QuateRel.AssetManagement
{
    public static class PackCompatibilityHelper
    {
        public static bool IsCompatible(string packBuild)
        {
            if (Application.isEditor)
            {
                return true;
            }

            return packBuild == null || !VersionHelper.IsOtherVersionNewer(BuildVersion.Parse(packBuild));
        }
    }
}
