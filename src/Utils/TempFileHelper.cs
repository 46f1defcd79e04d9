using System;
using System.IO;
using UnityEngine;

namespace QuateRel.Utils
{
    /// <summary>
    /// Looks after the game's folder for temporary files (Application.temporaryCachePath).
    /// </summary>
    public static class TempFileHelper
    {
        /// <summary>
        /// Deletes every file and folder left in the temporary folder, for example by a session
        /// that crashed. Anything that cannot be deleted, such as a file still in use, is logged
        /// as a warning and left in place.
        /// </summary>
        public static void Clear()
        {
            var directory = new DirectoryInfo(Application.temporaryCachePath);
            if (!directory.Exists)
            {
                return;
            }

            foreach (var entry in directory.GetFileSystemInfos())
            {
                try
                {
                    if (entry is DirectoryInfo subdirectory)
                    {
                        subdirectory.Delete(true);
                    }
                    else
                    {
                        entry.Delete();
                    }
                }
                catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
                {
                    Debug.LogWarning($"Could not delete temporary {entry.FullName}: {exception.Message}");
                }
            }
        }
    }
}
