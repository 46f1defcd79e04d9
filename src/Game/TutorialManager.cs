/*
 * Keeps the registry of tutorials, which tutorial is active, and the save data for both. Tutorials
 * are registered with an integer id in a list and in two dictionaries, so ids can be looked up in
 * both directions. The Tutorial setter deactivates the old tutorial and activates the new one, and
 * each update is forwarded to the active tutorial. Write and Read use the same record order: a
 * count, then an id and a body for each tutorial, then the id of the active tutorial.
 */
using System;
using System.Collections.Generic;
using QuateRel.Game.Tutorials;
using QuateRel.Serialization;

namespace QuateRel.Game
{
	[SchemaVersion(1)]
	public class TutorialManager : LazyManager<TutorialManager>, IStateSerializable
	{
		/// <summary>
		/// These three collections must stay in step: the list holds the order used by Write, and
		/// the dictionaries map id to tutorial and back.
		/// </summary>
		private readonly Dictionary<int, Tutorial> _idToTutorial = new Dictionary<int, Tutorial>();

		private readonly List<Tutorial> _tutorials = new List<Tutorial>();

		private readonly Dictionary<Tutorial, int> _tutorialToId = new Dictionary<Tutorial, int>();

		private Tutorial _tutorial;

		public event Action StepChanged;

		public event Action StepCompleted;

		public Tutorial Tutorial
		{
			get
			{
				return this._tutorial;
			}
			set
			{
				// Setting the same value again does nothing, so the active tutorial is not
				// deactivated and reactivated.
				if (this._tutorial == value)
				{
					return;
				}
				if (value != null && !this._tutorials.Contains(value))
				{
					throw new InvalidOperationException("Tutorial to set should be registered in the manager first.");
				}
				// The old tutorial is deactivated before the field changes, then the new one is
				// activated. Assigning null only deactivates.
				Tutorial tutorial = this._tutorial;
				if (tutorial != null)
				{
					tutorial.Deactivate();
				}
				this._tutorial = value;
				Tutorial tutorial2 = this._tutorial;
				if (tutorial2 == null)
				{
					return;
				}
				tutorial2.Activate();
			}
		}

		public void Add(int id, Tutorial tutorial)
		{
			this._tutorials.Add(tutorial);
			// Dictionary.Add throws ArgumentException if the id or the tutorial is already
			// registered.
			this._idToTutorial.Add(id, tutorial);
			this._tutorialToId.Add(tutorial, id);
		}

		public ImmutableList<Tutorial> GetAll()
		{
			return Extensions.ToImmutableList<Tutorial>(this._tutorials);
		}

		public void Read(StateBinaryReader reader)
		{
			// If SchemaVersion reports the saved data as older than version 1, nothing is read.
			if (SchemaVersion<TutorialManager>.OlderThan(1))
			{
				return;
			}

			int num = reader.ReadInt();
			for (int i = 0; i < num; i++)
			{
				Tutorial tutorial;
				if (this._idToTutorial.TryGetValue(reader.ReadInt(), out tutorial))
				{
					tutorial.Read(reader);
				}
				else
				{
					// When an id has no registered tutorial, its record goes to Tutorial.SkipRead
					// instead of to a tutorial instance.
					Tutorial.SkipRead(reader);
				}
			}

			int key = reader.ReadInt();
			Tutorial tutorial2;
			// An id with no registered tutorial leaves the current Tutorial unchanged. This
			// includes the 0 that Write stores when none is active.
			if (this._idToTutorial.TryGetValue(key, out tutorial2))
			{
				this.Tutorial = tutorial2;
			}
		}

		public void Write(StateBinaryWriter writer)
		{
			writer.WriteInt(this._tutorials.Count);
			foreach (Tutorial tutorial in this._tutorials)
			{
				writer.WriteInt(this._tutorialToId[tutorial]);
				tutorial.Write(writer);
			}

			writer.WriteInt((this.Tutorial != null) ? this._tutorialToId[this.Tutorial] : 0);
		}

		internal void RaiseStepChangedEvent()
		{
			Action stepChanged = this.StepChanged;
			if (stepChanged != null)
			{
				stepChanged();
			}
		}

		internal void RaiseStepCompletedEvent()
		{
			Action stepCompleted = this.StepCompleted;
			if (stepCompleted != null)
			{
				stepCompleted();
			}
		}

		protected override void OnInitialize()
		{
			// This id is what Write stores, so the hash must give the same number on every run for
			// saved data to find this tutorial again.
			this.Add("base/tutorials_getting_started".GetStableHashCode(), new GettingStartedTutorial());
		}

		protected override void OnUpdate()
		{
			Tutorial tutorial = this.Tutorial;
			if (tutorial == null)
			{
				return;
			}
			tutorial.OnUpdate();
		}
	}
}
