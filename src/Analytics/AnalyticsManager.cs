/*
 * Connects the game to Unity Analytics: it records events, starts or stops data collection, and
 * handles data-deletion requests. On initialization it starts Unity Services asynchronously, and
 * only after that succeeds does it subscribe to the persisted opt-out setting, which then switches
 * collection on or off. The event classes below each build a named event and fill in its
 * parameters when constructed.
 */
using System;
using Unity.Services.Analytics;
using Unity.Services.Core;
using UnityEngine;
using QuateRel.Tracks;
using Event = Unity.Services.Analytics.Event;

namespace QuateRel.Analytics
{
    internal class AnalyticsManager : Manager<AnalyticsManager>
    {
        /// <summary>
        /// Deletion also flips the opt-out setting to true, so once the subscription is in place
        /// collection is stopped as well and stays off.
        /// </summary>
        public void RequestDataDeletion()
        {
            AnalyticsService.Instance.RequestDataDeletion();
            Settings.Current.AnalyticsOptOut.Value = true;
        }

        public void TrackEvent(Event e)
        {
            AnalyticsService.Instance.RecordEvent(e);
        }

        internal void StopDataCollection()
        {
            AnalyticsService.Instance.StopDataCollection();
        }

        protected override void OnInitialize()
        {
            InitializeUnityServices();
        }

        /// <summary>
        /// The method is async void, so nothing awaits it and exceptions surface only through the
        /// catch below. If services fail to initialize, the opt-out subscription is never made, and
        /// this class neither starts nor stops collection.
        /// </summary>
        private async void InitializeUnityServices()
        {
            try
            {
                await UnityServices.InitializeAsync();
                
                Settings.Current.AnalyticsOptOut.Subscribe(OnAnalyticsOptOutChanged, true);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
        
        /// <summary>
        /// Opting out (true) stops collection, and any other value (false) starts it.
        /// </summary>
        private void OnAnalyticsOptOutChanged(bool optOut)
        {
            switch (optOut)
            {
                case true:
                {
                    StopDataCollection();
                    break;
                }
                default:
                {
                    StartDataCollection();
                    break;
                }
            }
        }
        
        private void StartDataCollection()
        {
            AnalyticsService.Instance.StartDataCollection();
        }
    }

    /// <summary>
    /// Base for events about a specific asset; it turns the asset id into an "assetUri" parameter
    /// through the asset library.
    /// </summary>
    public abstract class AssetEvent : Event 
    {
        protected AssetEvent(string name, int assetId) : base(name)
        {
            SetParameter("assetUri", Manager<AssetLibrary>.Current.GetAssetUri(assetId));
        }
    }

    /// <summary>
    /// Records each of the five custom world rules as its own parameter.
    /// </summary>
    public class NewGameStartedEvent : Event
    {
        public NewGameStartedEvent(WorldSettings gameSettings) : base("newGameStarted")
        {
            SetParameter("customRuleAllowTurnAround", gameSettings.AllowTurnAround);
            SetParameter("customRuleAllResearchCompleted", gameSettings.AllResearchCompleted);
            SetParameter("customRuleDepositsNeverDeplete", gameSettings.DepositsNeverDeplete);
            SetParameter("customRuleInfiniteMoney", gameSettings.InfiniteMoney);
            SetParameter("customRuleShouldResearchLightSignals", gameSettings.ShouldResearchLightSignals);
        }
    }

    public class VehicleUnitBoughtEvent : AssetEvent
    {
        /// <summary>
        /// Besides the asset URI from the base class, this records the livery chosen for the unit.
        /// </summary>
        public VehicleUnitBoughtEvent(VehicleUnit vehicleUnit) : base("vehicleUnitBought", vehicleUnit.AssetId)
        {
            SetParameter("liveryName", vehicleUnit.LiveryName);
        }
    }
}
