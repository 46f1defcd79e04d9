/*
 * Starts the Steamworks.NET API once per session, then pumps its callbacks each update and shuts
 * it down on deinitialize. Initialization removes a local app-id file, runs library checks that
 * only log, lets Steam relaunch the app if it asks to, and calls SteamAPI.Init; a missing library,
 * a relaunch or a failed init quits the application. The warning hook is installed only after a
 * successful init.
 */
using System;
using System.IO;
using System.Text;
using AOT;
using Steamworks;
using UnityEngine;

namespace QuateRel.Integrations.Steam
{
    public class SteamManager : Manager<SteamManager>
    {
        private const string SteamAppIdFilename = "steam_appid.txt";

        private const uint SteamAppId = 0U; // placeholder application id

        private SteamAPIWarningMessageHook_t _steamAPIWarningMessageHook;

        /// <summary>
        /// Becomes true only once SteamAPI.Init has succeeded.
        /// </summary>
        public bool Initialized { get; private set; }
        
        /// <summary>
        /// Creates the manager only when none exists, so later calls do nothing.
        /// </summary>
        public static void CreateSafe()
        {
            if (Current == null)
            {
                Initialize();
            }
        }
        
        protected override void OnInitialize()
        {
            // The Steam API may be initialized only once per session; a second attempt throws.
            if (Initialized)
            {
                throw new Exception(
                    "Tried to Initialize the SteamAPI twice in one session!");
            }

            UnityEngine.Object.DontDestroyOnLoad(Behaviour);

            TryInitialize();
        }
        
        protected override void OnUpdate()
        {
            SteamAPI.RunCallbacks();
        }

        protected override void OnDeinitialize()
        {
            SteamAPI.Shutdown();
        }
        
        private void TryInitialize()
        {
            // The app-id file must be gone before init; if deleting it fails and it still exists,
            // the application quits.
            if (File.Exists(SteamAppIdFilename))
            {
                try
                {
                    File.Delete(SteamAppIdFilename);
                }
                catch (Exception ex)
                {
                    Debug.LogWarning(ex.Message);
                }

                if (File.Exists(SteamAppIdFilename))
                {
                    Debug.LogError("[Steamworks.NET] Cannot delete steam_appid.txt. Quitting...");
                    Application.Quit();
                }
            }

            // The Packsize and DllCheck tests only log errors; initialization carries on either
            // way.
            if (!Packsize.Test())
            {
                Debug.LogError(
                    "[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.",
                    Behaviour);
            }

            if (!DllCheck.Test())
            {
                Debug.LogError(
                    "[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.",
                    Behaviour);
            }

            try
            {
                // When this returns true, Steam relaunches the game through its client, so this
                // instance quits.
                if (SteamAPI.RestartAppIfNecessary((AppId_t)SteamAppId))
                {
                    Debug.LogWarning("[Steamworks.NET] Steam is not running, trying to start.");
                    Application.Quit();
                    return;
                }
            }
            catch (DllNotFoundException ex)
            {
                Debug.LogError(
                    "[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" +
                    ex, Behaviour);
                Application.Quit();
                return;
            }

            // On failure the application quits and Initialized stays false.
            if (!SteamAPI.Init())
            {
                Debug.LogError(
                    "[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.",
                    Behaviour);
                Application.Quit();
                return;
            }

            Initialized = true;

            // Holding the delegate in a field keeps it referenced for as long as native code may
            // call it.
            if (_steamAPIWarningMessageHook is null)
            {
                _steamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
                SteamClient.SetWarningMessageHook(_steamAPIWarningMessageHook);
            }
        }

        /// <summary>
        /// The attribute lets native code call this static method under AOT builds; every message
        /// is logged as a warning whatever its severity.
        /// </summary>
        [MonoPInvokeCallback(typeof(SteamAPIWarningMessageHook_t))]
        private static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText)
        {
            Debug.LogWarning(pchDebugText);
        }
    }
}
