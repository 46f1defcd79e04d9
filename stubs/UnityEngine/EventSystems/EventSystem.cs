// Stand-in for the Unity engine: EventSystem, which holds the current selection and input module and has the module
// process the input each frame.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems {
	[DefaultExecutionOrder(-1000)]
	public class EventSystem : UIBehaviour {
		private static readonly List<EventSystem> s_Systems = new List<EventSystem>();

		[NonSerialized] private GameObject _currentSelected;

		/// <summary>The first enabled EventSystem, or null when none is enabled.</summary>
		public static EventSystem current => s_Systems.Count > 0 ? s_Systems[0] : null;

		public GameObject currentSelectedGameObject => _currentSelected;

		/// <summary>The first active input module on this object.</summary>
		public BaseInputModule currentInputModule {
			get {
				foreach (BaseInputModule module in GetComponents<BaseInputModule>()) {
					if (module.IsActive()) {
						return module;
					}
				}
				return null;
			}
		}

		/// <summary>True when the mouse pointer is over a UI raycast target (as the input module found it this frame).</summary>
		public bool IsPointerOverGameObject() {
			PointerInputModule module = currentInputModule as PointerInputModule;
			return module != null && module.IsPointerOver(PointerInputModule.kMouseLeftId);
		}

		/// <summary>
		/// Selects an object (or nothing); the previously selected Selectable is told it lost the
		/// selection, so an InputField stops editing.
		/// </summary>
		internal void SetSelected(GameObject selected) {
			if (_currentSelected == selected) {
				return;
			}
			GameObject previous = _currentSelected;
			_currentSelected = selected;
			if (previous != null) {
				foreach (Selectable selectable in previous.GetComponents<Selectable>()) {
					selectable.OnSelectionLost();
				}
			}
		}

		// Before other scripts' Update (DefaultExecutionOrder), the current input module processes the input.
		protected virtual void Update() {
			if (current == this) {
				currentInputModule?.Process();
			}
		}

		protected override void OnEnable() {
			base.OnEnable();
			s_Systems.Add(this);
		}

		protected override void OnDisable() {
			s_Systems.Remove(this);
			base.OnDisable();
		}
	}
}
