/*
 * Keeps an optional Discord rich-presence connection. InitializeSafe creates the manager if needed
 * and connects when no client exists; connecting sets the default activity, and each update pumps
 * the SDK's callbacks. Any exception while connecting or running callbacks disposes the client and
 * sets it to null, so updates skip it until InitializeSafe connects again.
 */
using System;
using Discord;
using UnityEngine;

namespace QuateRel.Integrations.Discord
{
    public class DiscordManager : Manager<DiscordManager>
    {
        private const long DiscordClientId = 0L; // placeholder application id

        private global::Discord.Discord _discord;
        
        /// <summary>
        /// Safe to call repeatedly: it creates the manager only when none exists and connects only
        /// when there is no client.
        /// </summary>
        public static void InitializeSafe()  
        {
            if (Current == null)
            {
                Initialize();
            }
            
            if (Current._discord is null)
            {
                Current.TryConnect();
            }
        }
        
        protected override void OnInitialize()
        {
            // Keeps the manager's behaviour alive across scene loads.
            UnityEngine.Object.DontDestroyOnLoad(Behaviour);
        }

        private void TryConnect()
        {
            try
            {
                _discord = new global::Discord.Discord(DiscordClientId, (ulong)CreateFlags.NoRequireDiscord);
                SetDefaultActivity();
            }
            catch
            {
                Cleanup();
            }
        }
        
        protected override void OnUpdate()
        {
            if (_discord is null)
            {
                return;
            }
            
            try
            {
                _discord.RunCallbacks();
            }
            catch
            {
                Cleanup();
            }
        }
        
        protected override void OnDeinitialize()
        {
            Cleanup();
        }
        
        private void SetDefaultActivity()
        {
            ActivityManager manager = _discord.GetActivityManager();
            // The start timestamp takes unscaledTime off the current Unix time, so the elapsed
            // time shown counts from launch: at 1,000,000 seconds with 120 seconds of runtime the
            // start is 999,880.
            var activity = new Activity
            {
                State = GetState(),
                Timestamps = new ActivityTimestamps
                {
                    Start = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (long)Time.unscaledTime
                },
                Assets = new ActivityAssets
                {
                    LargeImage = "logo_outlined_512"
                }
            };
            manager.UpdateActivity(activity, OnUpdateAcitivity);
        }

        /// <summary>
        /// Also used after failures; setting the field to null makes OnUpdate skip and lets
        /// InitializeSafe reconnect.
        /// </summary>
        private void Cleanup()
        {
            _discord?.Dispose();
            _discord = null;
        }
        
        /// <summary>
        /// Failed activity updates are only logged and are not retried.
        /// </summary>
        private void OnUpdateAcitivity(Result result)
        {
            if (result == Result.Ok)
            {
                return;
            }
            
            Debug.Log($"{nameof(DiscordManager)}: {result}");
        }
        
        private static string GetState()
        {
            return $"Playing v{BuildVersion.Current.ToShortestString()}";
        }
    }
}
