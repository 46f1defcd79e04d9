/*
 * Base class for UI controls that live inside a Frame. Frame, Host and VisualRoot are assigned
 * from within the assembly. Coroutine and destroy calls are passed on to Frame, so they need the
 * control to belong to a frame; the empty virtual hooks let subclasses react to lifecycle events.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace QuateRel.UI
{
	public abstract class UIControl
	{
		private Transform _visualRoot;
		public Frame Frame { get; internal set; }

		public Transform Host { get; internal set; }

		public Transform VisualRoot
		{
			get => GetVisualRoot();
			internal set => _visualRoot = value;
		}

		public void ApplyStyle<T>(IUIStyle<T> style) where T : UIControl
		{
			// Throws InvalidCastException if this control is not a T.
			style.Apply((T) this);
		}

		public void Destroy(bool immediate = false)
		{
			Frame.DestroyControl(this, immediate);
		}

		public bool IsActive()
		{
			// Reads through VisualRoot, so it throws until the visual root has been set.
			return VisualRoot.gameObject.activeInHierarchy;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Frame.StartCoroutine(routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Frame.StopCoroutine(routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Frame.StopCoroutine(routine);
		}

		internal virtual void OnBlur()
		{
		}

		internal virtual void OnClose()
		{
		}

		internal virtual void OnDestroy()
		{
		}

		internal virtual void OnFocus()
		{
		}

		internal virtual void OnLateUpdate()
		{
		}

		internal virtual void OnShow()
		{
		}

		internal virtual void OnUpdate()
		{
		}

		protected internal virtual void OnInitialize()
		{
		}

		protected T Instantiate<T>(T original, Transform host = null)
			where T : Object
		{
			var originalHost = Host;
			// Unity's IsChildOf is also true for the transform itself, so Host or any of its
			// descendants is accepted; a null host means Host.
			if (host != null && !host.IsChildOf(originalHost))
				throw new InvalidOperationException("Given host is not a child of this UIControl.");

			var result = Object.Instantiate(original, host == null ? originalHost : host);

			// Removes the "(Clone)" suffix that Unity appends, so "Button(Clone)" becomes
			// "Button".
			result.name = result.name.Substring(0, result.name.Length - "(Clone)".Length);

			return result;
		}

		protected internal abstract Transform Initialize();

		private Transform GetVisualRoot()
		{
			if (_visualRoot == null)
				throw new InvalidOperationException("Operations that require access to visual root of control should be executed after the control has been added to a frame.");

			return _visualRoot;
		}
	}
}
