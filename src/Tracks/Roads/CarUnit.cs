/*
 * Places and rotates one unit of a car vehicle each update, using its axles and, for trailing
 * units, the rear coupling of the unit ahead. Awake caches the coupling points in local space and
 * collects the child axles, taking the first found as front and the last as rear.
 * UpdatePositionInternal smooths the rear point over time, keeps the unit rigid, sets rotation and
 * tilt, and passes a derived speed to the axles. Update and pause events go on to audio and smoke,
 * and livery changes refresh the axle meshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks.Roads
{
    public class CarUnit : VehicleUnit
    {
        [SerializeField]
        private CarAudio _audio;
        [SerializeField]
        private CarSmoke[] _smokes;
        private CarAxle _axle1;
        private CarAxle _axle2;
        private CarAxle[] _axles;
        private Vector3 _coupling1LocalPosition;
        private Vector3 _coupling2LocalPosition;
        private Vector3? _position2;
        private Vector3 _previousPosition;
        public CarAudio Audio
        {
            get => _audio;
            internal set => _audio = value;
        }
        public Car Car => Vehicle as Car;
        public new CarCoupling Coupling1 => (CarCoupling)base.Coupling1;
        public float Coupling1Height => Coupling1?.Height ?? 0f;
        public float Coupling1Offset => SharedData.Coupling1Offset;
        public Vector3 Coupling1Position => Transform.TransformPoint(_coupling1LocalPosition);
        public new CarCoupling Coupling2 => (CarCoupling)base.Coupling2;
        public float Coupling2Height => Coupling2?.Height ?? 0f;
        public float Coupling2Offset => SharedData.Coupling2Offset;
        public Vector3 Coupling2Position => Transform.TransformPoint(_coupling2LocalPosition);
        public new CarUnitSharedData SharedData
        {
            get => (CarUnitSharedData)base.SharedData;
            set => base.SharedData = value;
        }
        public CarSmoke[] Smokes
        {
            get => _smokes;
            internal set => _smokes = value;
        }

        public override void FillPoints(List<TrackUnitPoint> points, float offset)
        {
            var firstIsAxle = _axles.Length == 1;
            // The coupling-1 length shifts every axle point; the base length is used only for the
            // vehicle's first unit, and other units use their own front coupling offset.
            offset += GetCoupling1Length(Index == 0);
            for (int i = 0; i < _axles.Length; i++)
            {
                _axles[i].FillPoints(points, offset, firstIsAxle);
            }
        }

        public override float GetCoupling1Length(bool first)
        {
            if (first)
            {
                return base.GetCoupling1Length(true);
            }
            return Coupling1Offset;
        }

        public override float GetCoupling2Length(bool last)
        {
            if (last)
            {
                return base.GetCoupling2Length(true);
            }
            // The offset is negated, so a negative rear offset yields a positive length.
            return -Coupling2Offset;
        }

        public bool TryGetSteer01(out float result)
        {
            // Only the front axle is checked, so a steered rear axle is never reported.
            if (_axle1.Steered)
            {
                result = _axle1.Angle01;
                return true;
            }
            result = 0;
            return false;
        }

        public override bool TryPlayHorn(bool playFromSource)
        {
            if (Audio != null && Audio.Horn != null)
            {
                Audio.PlayHorn(playFromSource);
                return true;
            }
            return false;
        }

        public override void UpdateInterior(bool visible)
        {
            base.UpdateInterior(visible);
            foreach (var axle in _axles)
            {
                // Axles stay active unless the interior is shown while the exterior renderer is
                // disabled.
                axle.SetActive(!visible || ExteriorMeshRenderer.enabled);
            }
        }

        internal override void OnAttachedOrRestored()
        {
            base.OnAttachedOrRestored();
            // Clearing the smoothed rear point makes the next update snap it to the rear axle
            // rather than lerp from a stale position.
            _position2 = null;
            UpdatePositionInternal(false);
        }

        internal override void OnPausedChanged(bool paused)
        {
            base.OnPausedChanged(paused);
            if (_audio != null)
            {
                _audio.OnPausedChanged(paused);
            }
        }

        internal override void OnUpdate()
        {
            base.OnUpdate();
            if (_audio != null)
            {
                _audio.OnUpdate();
            }
            foreach (var smoke in _smokes)
            {
                smoke.OnUpdate();
            }
        }

        protected override void Awake()
        {
            base.Awake();

            // Computed once in local space, so the coupling positions follow the transform without
            // recomputation; a missing coupling contributes height 0.
            _coupling1LocalPosition = Vector3.forward * Coupling1Offset + Vector3.up * Coupling1Height;
            _coupling2LocalPosition = Vector3.forward * Coupling2Offset + Vector3.up * Coupling2Height;
            _axles = GetComponentsInChildren<CarAxle>();
            for (int i = 0; i < _axles.Length; i++)
            {
                var axle = _axles[i];
                axle.CarUnit = this;
                // Unity's null check keeps the first axle found as _axle1, while _axle2 ends as
                // the last one, so with a single axle both refer to it.
                _axle1 = _axle1 != null ? _axle1 : axle;
                _axle2 = axle;
            }
        }

        protected void OnDrawGizmos()
        {
            if (DebugSettings.CarCouplingPositions)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(Coupling1Position, 0.05f);
                Gizmos.color = Color.yellow;
                Gizmos.DrawWireSphere(Coupling2Position, 0.1f);
            }
        }

        protected override void SetLivery(VehicleUnitLivery livery)
        {
            base.SetLivery(livery);
            if (_axles != null)
            {
                foreach (var axle in _axles)
                {
                    axle.InvalidateMeshes(livery.Meshes);
                }
            }
        }

        protected override void UpdatePositionInternal(bool oldIsVisible, bool newIsVisible)
        {
            // Only units after the first hang off the previous unit; the first unit is anchored at
            // its own front axle.
            var prevCarUnit = Index > 0 ? (CarUnit)Vehicle.Units[Index - 1] : null;
            var position = _axle1.Position;
            var position2 = _axle2.Position;
            var offset = prevCarUnit != null ? Coupling1Offset : _axle1.Offset;
            var offset2 = _axle2.Offset;
            // The anchor is the previous unit's rear coupling, lowered along this unit's up by its
            // coupling height, or the front axle for the first unit.
            var coupling2Position = prevCarUnit != null ? prevCarUnit.Coupling2Position - Transform.up * Coupling1.Height : position;
            // The old rear point takes the rear axle's height and moves toward the axle at rate 3
            // per second. It is then set back to exactly offset − offset2 from the anchor, which
            // keeps the unit's length rigid: offsets 2 and −1 place it 3 away.
            _position2 = _position2.HasValue ? coupling2Position + (Vector3.Lerp(_position2.Value.WithY(position2.y), position2, Time.deltaTime * 3f) - coupling2Position).normalized * (offset - offset2) : position2;
            var forward = Transform.forward;
            var forward2 = (coupling2Position - _position2.Value).normalized;
            var position3 = coupling2Position - forward2 * offset;
            // This is the movement along the new heading since the last update, so it is distance
            // per update, not per second.
            var physicsSpeed = Vector3.Dot(forward2, position3 - _previousPosition);
            _previousPosition = position3;
            // A zero direction would give LookRotation nothing to face, so the previous rotation
            // is kept.
            if (forward2 != Vector3.zero)
            {
                Transform.rotation = Quaternion.LookRotation(forward2);
            }
            UpdateTilt(forward, forward2);
            Position = position3;
            if (newIsVisible)
            {
                for (var i = 0; i < _axles.Length; i++)
                {
                    _axles[i].UpdatePosition(oldIsVisible, newIsVisible, physicsSpeed);
                }
            }
            // The unit is hidden whenever either axle reports being clamped.
            IsHidden = _axle1.Clamped || _axle2.Clamped;
        }
    }
}
