/*
 * Spawns cargo of one item into a virtual storage at a randomized rate given as a count per month.
 * Setting CountPerMonth derives a delay range and schedules the first spawn. Each Invalidate call
 * refreshes the storage's items and, once world time passes the scheduled time, spawns at most one
 * cargo and schedules the next one, carrying over the unused part of the previous delay.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Generators.Cargo
{
    public class CargoStorageHandler
    {
        /// <summary>
        /// Game seconds counted as one month; divided by CountPerMonth to get the mean delay
        /// between spawns.
        /// </summary>
        private const float GameSecondsInMonth = 900;
        /// <summary>
        /// Spread around the mean delay: with 10 per month the mean is 900 / 10 = 90 seconds, and
        /// each delay is drawn from 81 to 99.
        /// </summary>
        private const float RandomizeValue = 0.1f;

        private readonly IVirtualStorage _storage;
        private int _countPerMonth;
        private float _maxDelay;
        private float _minDelay;
        private float _originalDelay;
        private float _restOfPreviousDelay;
        private float _spawnTime;

        public CargoStorageHandler(IVirtualStorage storage)
        {
            _storage = storage;
            Item = storage.Item;
        }

        public bool CanSpawnCargo => _spawnTime < LazyManager<TimeManager>.Current.WorldTime;

        public int CountPerMonth
        {
            get => _countPerMonth;
            set
            {
                // The range and schedule are rebuilt only when Helper.Set returns true, so
                // assigning the same count on every warehouse Invalidate keeps the pending spawn
                // time.
                if (Helper.Set(ref _countPerMonth, value))
                {
                    UpdateSpawnRate();
                }
            }
        }

        public bool IsEnabled => CountPerMonth > 0;
        public Item Item { get; }

        /// <summary>
        /// Each read draws a new random value.
        /// </summary>
        public float SpawnDelay => Random.Range(_minDelay, _maxDelay);

        public void Invalidate()
        {
            _storage.InvalidateItems();
            if (IsEnabled && CanSpawnCargo)
            {
                SpawnItem();
            }
        }

        private void SpawnItem()
        {
            // The saved remainder is passed in and delays this spawn; a new delay is drawn and its
            // remainder is saved in turn.
            UpdateSpawnTime(_restOfPreviousDelay);
            // The schedule has already moved forward, so a full storage skips this spawn instead
            // of retrying on the next call.
            if (!_storage.IsFull)
            {
                _storage.TrySpawnCargo(new QuateRel.Cargo(_storage.Item));
            }
            else if (DebugSettings.CargoGeneration)
            {
                ShowFullCargo();
            }
        }

        private void ShowFullCargo()
        {
            var message = string.Format("Spawn [{0}]: storage is full", Item.DisplayName);
            FloatingHint.ShowHint(message, _storage.Building.HintPosition, Color.white, new PanelColor(Color.black, 0.4f));
            Debug.Log(message);
        }

        private void UpdateSpawnRate()
        {
            // A count of zero or less leaves the previous range and spawn time as they are;
            // IsEnabled then blocks spawning.
            if (!IsEnabled)
            {
                return;
            }
            _originalDelay = GameSecondsInMonth / CountPerMonth;
            _minDelay = _originalDelay * (1 - RandomizeValue);
            _maxDelay = _originalDelay * (1 + RandomizeValue);
            // A new rate starts with no carried-over remainder.
            UpdateSpawnTime(0);
        }

        private void UpdateSpawnTime(float restOfPreviousDelay)
        {
            var delay = SpawnDelay;
            // The next spawn lands after the previous remainder plus a random point inside the fresh
            // delay, and the unused remainder is kept so the spawn after it starts from there.
            var restOfDelay = Random.value * delay;
            _spawnTime = LazyManager<TimeManager>.Current.WorldTime + restOfPreviousDelay + restOfDelay;
            _restOfPreviousDelay = delay - restOfDelay;
        }
    }
}
