/*
 * Tracks progress through an ordered list of tutorial steps, using a current step index and the
 * index of the last completed step. Only the tutorial that TutorialManager reports as current
 * activates and deactivates its steps or runs OnUpdate, which completes steps one at a time. Read
 * and Write persist just the two indices, as two ints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Game.Tutorials;
using QuateRel.Serialization;

namespace QuateRel.Game
{
	public abstract class Tutorial : IStateSerializable
	{
		private int _stepIndex;

		/// <summary>
		/// -1 means no step is completed; CompletedStepsCount is this value plus one.
		/// </summary>
		private int _completedStepIndex = -1;

		private List<TutorialStep> _steps;

		public virtual bool AllowForceSkip => false;

		public bool AtLastStep => _stepIndex >= _steps.Count - 1;

		public int CompletedStepsCount => _completedStepIndex + 1;

		public TutorialStep CurrentStep => _steps[_stepIndex];

		public int CurrentStepIndex
		{
			get
			{
				return _stepIndex;
			}
			set
			{
				// Setting the current index raises no event, and skips the range check, when the
				// value is unchanged.
				if (_stepIndex != value)
				{
					if (value < 0 || value >= _steps.Count)
					{
						throw new ArgumentOutOfRangeException();
					}
					SetStepIndex(value);
					LazyManager<TutorialManager>.Current.RaiseStepChangedEvent();
				}
			}
		}

		public abstract DisplayString Description { get; }

		public bool IsCompleted => CompletedStepsCount == TotalStepsCount;

		public abstract DisplayString Title { get; }

		public int TotalStepsCount => _steps.Count;

		protected abstract IEnumerable<TutorialStep> Steps { get; }

		public Tutorial()
		{
			AddSteps();
		}

		public void Complete()
		{
			_completedStepIndex = _steps.Count - 1;
		}

		public bool IsStepCompleted(int stepIndex)
		{
			return stepIndex <= _completedStepIndex;
		}

		public void Read(StateBinaryReader reader)
		{
			Read(reader, out _stepIndex, out _completedStepIndex);
		}

		public void Reset()
		{
			bool isCurrent = LazyManager<TutorialManager>.Current.Tutorial == this;
			if (isCurrent)
			{
				CurrentStep.Deactivate();
			}
			// Rebuilds the step objects from Steps, so reset steps start fresh; the old current
			// step is deactivated before the list is replaced.
			AddSteps();
			_completedStepIndex = -1;
			_stepIndex = 0;
			if (isCurrent)
			{
				CurrentStep.Activate();
			}
		}

		public void Write(StateBinaryWriter writer)
		{
			writer.WriteInt(_stepIndex);
			writer.WriteInt(_completedStepIndex);
		}

		internal static void SkipRead(StateBinaryReader reader)
		{
			// Consumes the same two ints as Read without storing them, which keeps the stream
			// aligned when a tutorial's state is skipped.
			Read(reader, out var _, out var _);
		}

		internal void Activate()
		{
			CurrentStep.Activate();
		}

		internal void Deactivate()
		{
			CurrentStep.Deactivate();
		}

		internal void OnUpdate()
		{
			ThrowIfNotCurrent();
			// A step already completed is not updated again, so the completed event fires only
			// once per step.
			if (!IsStepCompleted(_stepIndex))
			{
				CurrentStep.Update();
				if (CurrentStep.IsCompleted)
				{
					_completedStepIndex = _stepIndex;
					LazyManager<TutorialManager>.Current.RaiseStepCompletedEvent();
				}
			}
		}

		private static void Read(StateBinaryReader reader, out int stepIndex, out int completedStepIndex)
		{
			stepIndex = reader.ReadInt();
			completedStepIndex = reader.ReadInt();
		}

		private void AddSteps()
		{
			_steps = Steps.ToList();
		}

		private void SetStepIndex(int value)
		{
			bool num = LazyManager<TutorialManager>.Current.Tutorial == this;
			if (_stepIndex != value)
			{
				if (num)
				{
					CurrentStep.Deactivate();
				}
				_stepIndex = value;
				// Jumping ahead marks every earlier step completed: moving from 0 to 3 with -1
				// completed gives max(2, -1) = 2. Moving back never lowers it, since 3 to 1 with 2
				// completed gives max(0, 2) = 2.
				_completedStepIndex = Mathf.Max(_stepIndex - 1, _completedStepIndex);
				if (num)
				{
					CurrentStep.Activate();
				}
			}
		}

		private void ThrowIfNotCurrent()
		{
			if (LazyManager<TutorialManager>.Current.Tutorial != this)
			{
				throw new InvalidOperationException("Can't operate tutorials other than current.");
			}
		}
	}
}
