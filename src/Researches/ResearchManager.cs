/*
 * Keeps per-research progress, the registered labs and the count of running labs, and saves and
 * loads that progress. Progress lives in a lazily filled dictionary of private state objects keyed
 * by research, so a research gets a zeroed state on its first lookup. StartDay and StopDay track
 * days in progress, and CompleteDay counts finished days. Once finished days reach the research's
 * day count, the research is completed, and listeners, a notification and a window flash follow.
 * OnAssetsLoaded gathers the researches and then drops the import surrogates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Notifications;
using QuateRel.Researches.AssetLoading;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.Utils;

namespace QuateRel.Researches
{
	[SchemaVersion(1)]
	public class ResearchManager : LazyManager<ResearchManager>, IStateSerializable
	{
		public ImmutableList<Lab> Labs { get; private set; }
		public bool ResearchCompletedFlag { get; set; }
		public int RunningLabCount { get; private set; }

		public event Action Changed;
		public event Action LabsChanged;
		public event Action<Research> ResearchCompleted;
		public event Action<Research> ResearchDayCompleted;

		/// <summary>
		/// Throws when the research is already completed. Only ResearchCompleted is raised here, so
		/// bulk callers raise Changed once after their loop.
		/// </summary>
		public void Complete(Research research)
		{
			if (IsCompleted(research))
				throw new InvalidOperationException();

			var state = _states[research];
			state.Completed = true;
			state.CompletionTime = TimeManager.Current.WorldTime;

			foreach (var item in _researches)
			{
				item.MarkCategoryDirty();
			}

			ResearchCompletedFlag = true;
			ResearchCompleted?.Invoke(research);
		}

		public void CompleteAll()
		{
			foreach (var research in _researches)
			{
				if (!research.Hidden && !IsCompleted(research) && research.Goal == null)
					Complete(research);
			}

			Changed?.Invoke();
		}

		public void CompleteDay(Research research)
		{
			var state = _states[research];
			++state.CompletedDays;

			ResearchDayCompleted?.Invoke(research);

			// Completion happens on the call that makes the count reach Days: with Days 3 the
			// third call completes it. Later calls only count and fire ResearchDayCompleted.
			if (state.CompletedDays < research.Days || IsCompleted(research))
				return;

			Complete(research);

			NotificationManager.Current.Push(S.NotificationResearchCompletedTitle, string.Format(S.NotificationResearchCompletedMessage, research.DisplayName.ToUpper()), new ResearchNotificationAction(), FontIcon.FaSolid("\uF0C3"));
			Changed?.Invoke();

			if (!Application.isFocused)
				FlashWindow.Instance.Start();
		}

		public void CompleteDefault()
		{
			foreach (var research in _researches)
			{
				if (research.CompletedByDefault && !research.Hidden && !IsCompleted(research))
					Complete(research);
			}

			Changed?.Invoke();
		}

		public ImmutableList<Research> GetAll()
		{
			return _researches.ToImmutableList();
		}

		public int GetCompletedDays(Research research)
		{
			if (research == null)
				throw new ArgumentNullException();

			return _states[research].CompletedDays;
		}

		public float GetCompletionTime(Research research)
		{
			if (research == null)
				throw new ArgumentNullException();

			return _states[research].CompletionTime;
		}

		public float GetProgress(Research research)
		{
			if (research == null)
				throw new ArgumentNullException();

			// The cast makes the division fractional, so 2 of 4 days gives 0.5, and the clamp
			// keeps extra days at 1.
			return Mathf.Clamp01((float)_states[research].CompletedDays / research.Days);
		}

		public int GetRemainingDays(Research research)
		{
			// Days that are still running count as used: with Days 10, 2 running and 5 completed,
			// 3 remain, and the result never drops below 0.
			return Mathf.Max(research.Days - _states[research].RunningDays - _states[research].CompletedDays, 0);
		}

		public string GetSuggestedLabName(Lab lab)
		{
			return Helper.GetNextAvailableName(new HashSet<string>(_labs.ToList().Select(x => x.Name)), S.LabDefaultName);
		}

		public ResearchAssetSurrogate GetSurrogate(int assetId)
		{
			return _assetIdToSurrogate[assetId];
		}

		public bool IsCompleted(Research research)
		{
			if (research == null)
				throw new ArgumentNullException();

			return _states[research].Completed;
		}

		public void Lock(Research research)
		{
			Helper.ThrowIfNotCheater(nameof(Lock));
			// With the state removed, the next lookup starts from a new, uncompleted state.
			_states.Remove(research);
			Changed?.Invoke();
		}

		public void LockAll()
		{
			Helper.ThrowIfNotCheater(nameof(LockAll));
			_states.Clear();
			Changed?.Invoke();
		}

		public void OnAssetsLoaded()
		{
			_researches.AddRange(AssetLibrary.Current.GetAll<Research>());

			// Every research is pre-initialized before any research is initialized.
			foreach (var research in _researches)
				research.PreInitialize();

			foreach (var research in _researches)
				research.Initiailize();

			// After this point GetSurrogate throws for any id, so surrogates are available only
			// during import and initialization.
			_assetIdToSurrogate.Clear();
			CompleteDefault();
		}

		public void Read(StateBinaryReader reader)
		{
			var count = reader.ReadInt();
			for (var i = 0; i < count; ++i)
			{
				// Entries for unknown asset ids are still read in full, so the stream stays
				// aligned for the next entry.
				Manager<AssetLibrary>.Current.TryGet(reader.ReadInt(), out Research research);

				// Data saved before schema 1 has one more int per entry here, which is read and
				// dropped.
				if (SchemaVersion<ResearchManager>.OlderThan(1))
					reader.ReadInt();

				var completedDays = reader.ReadInt();
				var completed = reader.ReadBool();
				var completionTime = reader.ReadFloat();

				if (research != null)
				{
					// A saved state that reached its day count without the completed flag is
					// completed on load and stamped with the current world time.
					if (!completed && completedDays >= research.Days)
					{
						completed = true;
						completionTime = TimeManager.Current.WorldTime;
					}

					var state = _states[research];
					state.CompletedDays = completedDays;
					state.Completed = completed;
					state.CompletionTime = completionTime;
				}
			}

			ResearchCompletedFlag = reader.ReadBool();
		}

		public void RegisterLab(Lab lab, bool invokeEvents)
		{
			// Throws for null or for a lab that is already in the list.
			if (lab == null || !_labs.Add(lab))
				throw new InvalidOperationException("Can't register lab.");

			if (invokeEvents)
				LabsChanged?.Invoke();
		}

		public void RegisterSurrogate(int assetId, ResearchAssetSurrogate surrogate)
		{
			_assetIdToSurrogate.Add(assetId, surrogate);
		}

		public void StartDay(Research research)
		{
			++_states[research].RunningDays;
		}

		public void StopDay(Research research)
		{
			// The RunningDays setter clamps at 0, so an extra StopDay leaves the count at 0
			// instead of making it negative.
			--_states[research].RunningDays;
		}

		public void UnregisterLab(Lab lab)
		{
			if (lab == null || !_labs.QuickRemove(lab))
				throw new InvalidOperationException("Can't unregister lab.");

			LabsChanged?.Invoke();
		}

		public void Write(StateBinaryWriter writer)
		{
			// Writes one entry per known research in the schema 1 layout that Read expects,
			// followed by the completed flag.
			writer.WriteInt(_researches.Count);
			foreach (var research in _researches)
			{
				var state = _states[research];
				writer.WriteAsset(research.AssetId);
				writer.WriteInt(state.CompletedDays);
				writer.WriteBool(state.Completed);
				writer.WriteFloat(state.CompletionTime);
			}

			writer.WriteBool(ResearchCompletedFlag);
		}

		protected override void OnInitialize()
		{
			Labs = _labs.ToImmutableList();
		}

		protected override void OnUpdate()
		{
			// Recounted from zero on every update, counting each lab whose state is not Idle.
			RunningLabCount = 0;
			for (var i = 0; i < _labs.Count; i++)
			{
				if (_labs[i].State != LabState.Idle)
					RunningLabCount++;
			}
		}

		private readonly Dictionary<int, ResearchAssetSurrogate> _assetIdToSurrogate = new Dictionary<int, ResearchAssetSurrogate>();

		private readonly UniqueList<Lab> _labs = new UniqueList<Lab>();

		private readonly List<Research> _researches = new List<Research>();

		private readonly LazyDictionary<Research, ResearchState> _states = new LazyDictionary<Research, ResearchState>(x => new ResearchState());

		private class ResearchState
		{
			private int _runningDays;
			public bool Completed { get; set; }
			public int CompletedDays { get; set; }
			public float CompletionTime { get; set; }

			public int RunningDays
			{
				get => _runningDays;
				set => _runningDays = Mathf.Max(value, 0);
			}
		}
	}
}
