/*
 * Tracks world time as a saved offset plus the time elapsed since Start, and drives Unity's
 * timeScale from a player scale and a forced pause. Read restores the offsets and scale, and Start
 * anchors them to the current Unity clock; before Start, world time stays at the loaded offset.
 * Each update pushes the scale to Unity, adjusts the physics step, adds up unpaused session time
 * and publishes unscaled time to shaders. World seconds map to calendar dates at 2880 game seconds
 * per real second.
 */
using System;
using UnityEngine;
using QuateRel.Serialization;
using Shader = UnityEngine.Shader;

namespace QuateRel
{
    [SchemaVersion(1)]
    public class TimeManager : LazyManager<TimeManager>, IStateSerializable
    {
        /// <summary>
        /// One game day lasts 30 real seconds, a month 900 and a year 10800, with 30-day months and
        /// 360-day years.
        /// </summary>
        public const float GameDaysPerSecond = 1f / 30;
        public const float GameMonthsPerSecond = GameDaysPerSecond / 30;
        public const float GameSecondsPerSecond = 48 * 60;
        public const float GameYearsPerSecond = GameDaysPerSecond / 360;

        private static readonly int _realtimePropertyId = Shader.PropertyToID("_Realtime");
        
        private float _timeScale = 1;
        private bool _forcedPause;
        
        /// <summary>
        /// Unity clock readings taken by Start; elapsed world time is measured from these.
        /// </summary>
        private double _loadTime, _unscaledLoadTime;
        private bool _started;
        /// <summary>
        /// World time at load, taken from the save; elapsed time is added on top of it.
        /// </summary>
        private double _offset, _unscaledOffset;

        public event Action<bool> PausedChanged;
        public event Action<float> TimeScaleChanged;
        
        public DateTime DateTime => GetDateTime(WorldTimeAsDouble);

        /// <summary>
        /// PausedChanged fires only when the effective pause state flips. For example, forcing a
        /// pause while TimeScale is already 0 raises nothing.
        /// </summary>
        public bool ForcedPause
        {
            get => _forcedPause;
            set
            {
                var wasPaused = Paused;

                if (Helper.Set(ref _forcedPause, value) && Paused != wasPaused)
                {
                    PausedChanged?.Invoke(Paused);
                }
            }
        }
        
        public bool Paused => TimeScale == 0 || ForcedPause;

        /// <summary>
        /// TimeScaleChanged fires on any change. PausedChanged fires only when the scale moves to
        /// or from 0 while no pause is forced.
        /// </summary>
        public float TimeScale
        {
            get => _timeScale;
            set
            {
                var wasPaused = Paused;
                
                if (Helper.Set(ref _timeScale, value))
                {
                    TimeScaleChanged?.Invoke(value);

                    if (Paused != wasPaused)
                    {
                        PausedChanged?.Invoke(Paused);
                    }
                }
            }
        }

        public float UnpausedSessionTime => (float) UnpausedSessionTimeAsDouble;
        public double UnpausedSessionTimeAsDouble { get; private set; }

        public float UnscaledUnpausedSessionTime => (float) UnscaledUnpausedSessionTimeAsDouble;
        public double UnscaledUnpausedSessionTimeAsDouble { get; private set; }

        public float UnscaledWorldTime => (float) UnscaledWorldTimeAsDouble;
        public double UnscaledWorldTimeAsDouble => GetUnscaledWorldTimeAsDouble(Time.unscaledTimeAsDouble);

        public float WorldTime => (float) WorldTimeAsDouble;
        public double WorldTimeAsDouble => GetWorldTimeAsDouble(Time.timeAsDouble);

        public static float DaysToGameSeconds(float days) => days / GameDaysPerSecond;
        public static float MonthsToGameSeconds(float months) => months / GameMonthsPerSecond;
        public static float YearsToGameSeconds(float years) => years / GameYearsPerSecond;

        /// <summary>
        /// Converts world seconds to a UTC date counted from DateTime.MinValue. For example, 30
        /// world seconds give 86400 game seconds, one day after the start.
        /// </summary>
        public DateTime GetDateTime(double worldTime) => new DateTime((long) (worldTime * GameSecondsPerSecond * TimeSpan.TicksPerSecond), DateTimeKind.Utc);
        
        public double GetUnscaledWorldTimeAsDouble(double unscaledTime)
        {
            if (!_started)
            {
                return _unscaledOffset;
            }

            return _unscaledOffset + unscaledTime - _unscaledLoadTime;
        }
        
        public double GetWorldTimeAsDouble(double time)
        {
            if (!_started)
            {
                return _offset;
            }

            return _offset + time - _loadTime;
        }

        public bool OncePerWorldTime(double seconds, double offset = 0)
        {
            return TimeHelper.OncePer(seconds, WorldTimeAsDouble - offset, Time.deltaTime);
        }

        /// <summary>
        /// Saves from schema 1 on store the offsets as doubles, and older saves as floats. The
        /// scale is capped at 1, so a game saved at scale 2 loads at 1 and a paused game stays
        /// paused.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            if (SchemaVersion<TimeManager>.AtLeast(1))
            {
                _offset = reader.ReadDouble();
                _unscaledOffset = reader.ReadDouble();
            }
            else
            {
                _offset = reader.ReadFloat();
                _unscaledOffset = reader.ReadFloat();    
            }

            var timeScale = Mathf.Min(1, reader.ReadFloat());
            
            Time.timeScale = timeScale; // for unknown reason it's initialized as 0
            TimeScale = timeScale;
        }

        /// <summary>
        /// Anchors elapsed time to the current Unity clock and zeroes the session counters; before
        /// this runs, world time returns just the offsets.
        /// </summary>
        public void Start()
        {
            _loadTime = Time.timeAsDouble;
            _unscaledLoadTime = Time.unscaledTimeAsDouble;
            
            UnpausedSessionTimeAsDouble = 0;
            UnscaledUnpausedSessionTimeAsDouble = 0;
            
            _started = true;
        }

        /// <summary>
        /// Saves the current world time as the next offset, so after Read and Start the clock
        /// resumes from that value.
        /// </summary>
        public void Write(StateBinaryWriter writer)
        {
            writer.WriteDouble(WorldTime);
            writer.WriteDouble(UnscaledWorldTime);
            writer.WriteFloat(TimeScale);
        }

        /// <summary>
        /// Restores Unity's global clock to normal speed and the 0.02 s physics step, because these
        /// static settings outlast this manager.
        /// </summary>
        protected override void OnDeinitialize()
        {
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
        }

        protected override void OnUpdate()
        {
            Time.timeScale = ForcedPause ? 0 : TimeScale;
            // Above scale 1 the physics step grows with speed, so there are still 50 steps per
            // real second; scale 3 gives 0.06 s steps. At or below scale 1 the step stays at 0.02.
            Time.fixedDeltaTime = Mathf.Max(Time.timeScale, 1) / 50;

            // Session time counts only unpaused frames after Start.
            if (_started && !Paused)
            {
                UnpausedSessionTimeAsDouble += Time.deltaTime;
                UnscaledUnpausedSessionTimeAsDouble += Time.unscaledDeltaTime;
            }

            Shader.SetGlobalFloat(_realtimePropertyId, Time.unscaledTime);
        }
    }
}
