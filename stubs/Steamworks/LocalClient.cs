// Stand-in for the Steamworks.NET API: the local Steam client that replaces the real one, with its fixed user,
// its language and the app it runs.
using System;
using System.Text;

namespace Steamworks
{
    internal static class LocalClient
    {
        public const string Language = "english";

        public static readonly AccountID_t AccountId = new AccountID_t(1);

        public static readonly CSteamID UserId = new CSteamID(AccountId);

        public static readonly string UserName = string.IsNullOrEmpty(Environment.UserName) ? "Player" : Environment.UserName;

        private static SteamAPIWarningMessageHook_t _warningHook;

        public static AppId_t AppId { get; set; }

        public static void SetWarningHook(SteamAPIWarningMessageHook_t hook)
        {
            _warningHook = hook;
        }

        /// <summary>
        /// Tells the warning hook, if one is set, about a call the client refused.
        /// </summary>
        public static void Warn(string message)
        {
            _warningHook?.Invoke(1, new StringBuilder(message));
        }
    }
}
