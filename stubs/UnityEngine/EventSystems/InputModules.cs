// Stand-in for the Unity engine: the input modules. No device is read; pointer data comes from HeadlessPointer.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour {
	}

	public abstract class PointerInputModule : BaseInputModule {
		internal const int kMouseLeftId = -1;
		internal const int kMouseRightId = -2;

		[NonSerialized] private readonly Dictionary<int, PointerEventData> _pointerData = new Dictionary<int, PointerEventData>();

		/// <summary>The last event data of a pointer, or null when that pointer has none.</summary>
		protected PointerEventData GetLastPointerEventData(int id) {
			_pointerData.TryGetValue(id, out PointerEventData data);
			return data;
		}

		internal void SetPointerData(int id, PointerEventData data) {
			if (data == null) {
				_pointerData.Remove(id);
			} else {
				_pointerData[id] = data;
			}
		}

		internal bool IsPointerOver(int id) {
			PointerEventData data = GetLastPointerEventData(id);
			return data != null && data.pointerEnter != null;
		}
	}

	public class StandaloneInputModule : PointerInputModule {
	}
}
