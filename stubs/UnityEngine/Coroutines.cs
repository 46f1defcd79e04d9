// Stand-in for the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Waiting;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal bool m_Done;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class WaitForFixedUpdate : YieldInstruction {
	}

	// A yield instruction that keeps the coroutine waiting while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction {
		float m_WaitUntilTime = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting {
			get {
				if (m_WaitUntilTime < 0f) m_WaitUntilTime = Time.realtimeSinceStartup + waitTime;
				bool wait = Time.realtimeSinceStartup < m_WaitUntilTime;
				if (!wait) m_WaitUntilTime = -1f;
				return wait;
			}
		}
		public override void Reset() { m_WaitUntilTime = -1f; }
	}

	public sealed class WaitUntil : CustomYieldInstruction {
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction {
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	// An operation that completes later (here: web requests).
	public class AsyncOperation : YieldInstruction {
		bool m_IsDone;

		// An operation finished on another thread is completed here, on the thread that asks.
		internal Func<bool> m_Poll;
		public bool isDone {
			get {
				if (!m_IsDone && m_Poll != null && m_Poll()) Complete();
				return m_IsDone;
			}
		}
		public float progress { get; internal set; }

		internal void Complete() {
			if (m_IsDone) return;
			progress = 1f;
			m_IsDone = true;
		}
	}

	static class CoroutineScheduler {
		static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine { m_Owner = owner, m_Routine = routine };
			co.m_Stack.Push(routine);
			s_Running.Add(co);
			Step(co);
			return co;
		}

		static void Finish(Coroutine co) {
			co.m_Done = true;
			co.m_Stack.Clear();
			co.m_Waiting = null;
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		static void Step(Coroutine co) {
			while (!co.m_Done) {
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e, co.m_Owner);
					Finish(co);
					return;
				}
				if (co.m_Done) return; // stopped from inside
				if (!moved) {
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) {
					// a CustomYieldInstruction that is already satisfied does not wait at all
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Waiting = current;
				co.m_ResumeFrame = Time.frameCount + 1;
				if (current is WaitForSeconds wfs) co.m_ResumeTime = Time.time + wfs.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame) {
			object w = co.m_Waiting;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.m_ResumeTime;
			if (w is Coroutine other) return other.m_Done;
			if (w is AsyncOperation op) return op.isDone;
			// WaitForFixedUpdate has no case of its own, so it falls through to here and resumes
			// on the next frame like null, not after the next physics step as in Unity.
			return Time.frameCount >= co.m_ResumeFrame;
		}

		static bool OwnerAlive(Coroutine co) {
			MonoBehaviour o = co.m_Owner;
			return !o.m_Destroyed && o.m_GameObject != null && o.m_GameObject.activeInHierarchy;
		}

		// Resumes every coroutine whose wait is over; endOfFrame selects the WaitForEndOfFrame phase.
		internal static void Resume(bool endOfFrame) {
			Coroutine[] snapshot = s_Running.ToArray();
			foreach (Coroutine co in snapshot) {
				if (co.m_Done) continue;
				if (!OwnerAlive(co)) { Finish(co); continue; }
				if (!Ready(co, endOfFrame)) continue;
				co.m_Waiting = null;
				Step(co);
			}
			s_Running.RemoveAll(c => c.m_Done);
		}

		internal static void Stop(MonoBehaviour owner, Coroutine routine) {
			if (routine != null && routine.m_Owner == owner) Finish(routine);
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine) {
			foreach (Coroutine co in s_Running)
				if (co.m_Owner == owner && !co.m_Done && co.m_Routine == routine) Finish(co);
		}

		internal static void StopAll(MonoBehaviour owner) {
			foreach (Coroutine co in s_Running)
				if (ReferenceEquals(co.m_Owner, owner) && !co.m_Done) Finish(co);
		}
	}
}
