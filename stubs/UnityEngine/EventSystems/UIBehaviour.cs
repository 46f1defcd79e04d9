// Stand-in for the Unity engine: UIBehaviour, the base of the UI components, with its overridable messages.
namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour {
		protected virtual void Awake() {
		}

		protected virtual void OnEnable() {
		}

		protected virtual void OnDisable() {
		}

		protected virtual void OnDestroy() {
		}

		/// <summary>True while the component is enabled and its GameObject active in the hierarchy.</summary>
		public virtual bool IsActive() {
			return enabled && gameObject.activeInHierarchy;
		}

		protected virtual void OnRectTransformDimensionsChange() {
		}

		protected virtual void OnTransformParentChanged() {
		}

		protected virtual void OnCanvasHierarchyChanged() {
		}
	}
}
