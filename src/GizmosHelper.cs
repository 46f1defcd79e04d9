using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel
{
    public static class GizmosHelper
    {
        private static GizmosHelperDrawer _drawer;

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawArrow(Vector3 from, Vector3 to, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => GizmosUtils.DrawArrow(from, to));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawArrowRay(Vector3 from, Vector3 direction, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => GizmosUtils.DrawArrowRay(from, direction));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawCube(Vector3 center, Vector3 size, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => Gizmos.DrawCube(center, size));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawLine(Vector3 from, Vector3 to, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => Gizmos.DrawLine(from, to));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawSphere(Vector3 center, float radius, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => Gizmos.DrawSphere(center, radius));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawVoxel(Xyz position, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => GizmosUtils.DrawVoxel(position));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawVoxels(Xyz position, Xyz size, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => GizmosUtils.DrawVoxels(position, size));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawWireBuilding(Building building, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            var position = building.Position.Xyz;
            var size = building.Size.Xyz;
            DrawWireVoxels(position, size, color, lifetime);
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawWireCube(Vector3 center, Vector3 size, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => Gizmos.DrawWireCube(center, size));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawWireSphere(Vector3 center, float radius, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => Gizmos.DrawWireSphere(center, radius));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawWireVoxel(Xyz position, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => GizmosUtils.DrawWireVoxel(position));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DrawWireVoxels(Xyz position, Xyz size, Color color, float lifetime = 0)
        {
#if UNITY_EDITOR
            Draw(lifetime, color, () => GizmosUtils.DrawWireVoxels(position, size));
#endif
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        private static void Draw(float lifetime, Color color, Action action)
        {
            if (_drawer == null)
            {
                _drawer = new GameObject("GizmosHelperDrawer").AddComponent<GizmosHelperDrawer>();
                _drawer.OnDestroyAction = () => _drawer = null;
            }

            _drawer.Draw(lifetime, color, action);
        }
    }

    public class GizmosHelperDrawer : MonoBehaviour
    {
        private readonly List<DrawAction> _actions = new List<DrawAction>();
        private readonly List<DrawAction> _dead = new List<DrawAction>();
        private bool _drawPending;

        public Action OnDestroyAction { get; set; }

        public void Draw(float lifetime, Color color, Action action)
        {
            _actions.Add(new DrawAction
            {
                Action = action,
                Color = color,
                Borntime = Time.unscaledTime,
                Lifetime = lifetime,
                Pending = true
            });
        }

        protected void OnDestroy()
        {
            OnDestroyAction?.Invoke();
        }

        protected void OnDrawGizmos()
        {
            for (var i = 0; i < _actions.Count; ++i)
            {
                var action = _actions[i];

                var color = action.Color;
                Gizmos.color = action.Lifetime == 0
                    ? color
                    : color.WithAlpha(color.a * Mathf.Lerp(1, 0, Mathf.InverseLerp(action.Borntime, action.Deadline, Time.unscaledTime)));

                action.Action();
                action.Pending = false;

                _actions[i] = action;
            }

            _drawPending = false;
        }

        protected void Update()
        {
            for (var i = 0; i < _actions.Count; ++i)
            {
                var action = _actions[i];

                if (_drawPending || !action.Pending)
                {
                    if (action.Deadline <= Time.unscaledTime)
                    {
                        _dead.Add(action);
                    }
                }
            }

            while (_dead.Count > 0)
            {
                _actions.Remove(_dead.Pop());
            }

            _drawPending = true;
        }

        private struct DrawAction : IEquatable<DrawAction>
        {
            public Action Action;

            public float Borntime;

            public Color Color;

            public float Lifetime;

            public bool Pending;

            public float Deadline
            {
                get { return Borntime + Lifetime; }
            }

            public bool Equals(DrawAction other)
            {
                return Equals(Action, other.Action)
                       && Lifetime.Equals(other.Lifetime)
                       && Borntime.Equals(other.Borntime)
                       && Color.Equals(other.Color)
                       && Pending == other.Pending;
            }

            public override bool Equals(object obj)
            {
                return obj is DrawAction other && Equals(other);
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(Action, Lifetime, Borntime, Color, Pending);
            }
        }
    }
}
