/*
 * Defines the base class for every tutorial step. It holds the active and completed flags, and
 * calls the subclass hooks on activation, deactivation and update.
 */
using System.Collections.Generic;

namespace QuateRel.Game.Tutorials
{
	public abstract class TutorialStep
	{
		public abstract IEnumerable<object> Contents { get; }

		public bool IsActive
		{
			get;
			private set;
		}

		public bool IsCompleted
		{
			get;
			private set;
		}

		public abstract string Title { get; }

		internal void Activate()
		{
			// Activate does not check IsActive, so calling it twice runs OnActivate twice.
			this.IsActive = true;
			this.OnActivate();
		}

		internal void Deactivate()
		{
			// Deactivate does nothing unless the step is active, so OnDeactivate runs once for
			// each activation.
			if (!this.IsActive)
			{
				return;
			}
			this.OnDeactivate();
			this.IsActive = false;
		}

		internal void Update()
		{
			this.OnUpdate();
		}

		protected void Complete()
		{
			// Nothing in this class clears IsCompleted. Calling Complete again has no further
			// effect.
			this.IsCompleted = true;
		}

		protected virtual void OnActivate()
		{
		}

		protected virtual void OnDeactivate()
		{
		}

		protected virtual void OnUpdate()
		{
		}
	}
}
