/*
 * Carries out a voxel explosion. Within a circle of the given radius around the center, it lowers
 * terrain columns in unlocked regions, tints newly lowered surfaces with soot and, for real
 * explosions, emits particles and sometimes smoke; it then notifies and pushes nearby physics
 * objects. Positions registered through MakeInvulnerable are skipped until ResetInvulnerability
 * clears them. An explosion that is not real still lowers terrain, plays sound, shakes the camera
 * and pushes objects, but skips soot, smoke and per-column particles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Tracks;

namespace QuateRel
{
    public class TNT : LazyManager<TNT>
    {
        private static readonly Color32 SootColor = ColorHelper.FromHexString("44444e");

        /// <summary>
        /// Fixed buffer for overlap queries; colliders beyond its 128 slots are not reported.
        /// </summary>
        private readonly Collider[] _collidersBuffer = new Collider[128];

        private readonly SoundVariable[] _explosionSounds =
        {
            R.Audio.Explosion1,
            R.Audio.Explosion2,
            R.Audio.Explosion3
        };
        
        /// <summary>
        /// Columns, by x and z, that explosions leave untouched.
        /// </summary>
        private readonly HashSet<Xz> _invulnerablePositions = new HashSet<Xz>();

        public void Explode(Xyz center, int radius, bool isRealExplosion)
        {
            PlayRandomSound(center);

            ShakeCameraForExplosion(center, radius);

            var lightSootFactor = 0.7f;

            // x and y walk the horizontal plane, with y used as the column's z offset.
            for (var x = -radius; x <= radius; x++) {
                for(var y = -radius; y <= radius; y++) {
                    if(x * x + y * y <= radius * radius) {
                        var blockPos = new Xz(center.X + x, center.Z + y);

                        if (Manager<RegionManager>.Current.IsUnlocked(blockPos) && !_invulnerablePositions.Contains(blockPos))
                        {
                            int z;
                            // z ends at the first depth outside the sphere, or at -radius when the
                            // loop runs out. At radius 3, column x=2, y=2 gives 8, then 9, then 12
                            // at z=-2, so dst sits two below the center; column x=0, y=0 never
                            // exceeds 9 and ends at z=-3.
                            for (z = 0; z > -radius; z--) {
                                if(x * x + y * y + z * z > radius * radius) break;
                            }
                            var dst = new Xyz(blockPos.X, center.Y + z, blockPos.Z);
                            
                            // Soot and smoke are applied only where LowerHeight returns true.
                            if (WorldManager.Current.LowerHeight(dst, false)
                                && isRealExplosion)
                            {
                                // Soot fades with horizontal distance. With radius 3, r is 4, so
                                // the center column gets 0.7, a column at squared distance 4 gets
                                // 0.7-0.25=0.45, and an edge column at 9 gets about 0.14.
                                var r = radius + 1f;

                                var soot = Mathf.Max(0, lightSootFactor - ((x * x + y * y) / (r * r)));

                                ApplySoot(dst, soot);
                                
                                // About one in twenty qualifying columns starts a smoke emitter.
                                if (UnityEngine.Random.value < 0.05f)
                                {
                                    Behaviour.StartCoroutine(GenerateSmoke(dst));
                                }
                            }

                            if (isRealExplosion) {
                                // Emits one particle at center.Y + z - radius for the first z
                                // whose point lies outside the sphere; no particle is emitted when
                                // no z in 0..radius is outside.
                                for(z = 0; z <= radius; z++) {
                                    if(x * x + y * y + z * z > radius * radius) {
                                        ParticleManager.Current.EmitExplosion(new Xyz(blockPos.X, center.Y + z - radius, blockPos.Z));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            ParticleManager.Current.EmitExplosion2(center);

            ApplyExplosionToVehicles(center, radius);
        }

        public void MakeInvulnerable(Xz xz)
        {
            _invulnerablePositions.Add(xz);
        }
        
        public void PlayRandomSound(Vector3 center)
        {
            Manager<SoundManager>.Current.PlayOnce(_explosionSounds.Random().Value, center);
        }

        public void ResetInvulnerability()
        {
            _invulnerablePositions.Clear();
        }

        public void ShakeCameraForExplosion(Vector3 center, int radius)
        {
            // Shake strength grows with radius: 0.2 at radius 0, 0.45 at radius 5, and 0.7 from
            // radius 10 up, because Lerp clamps.
            CameraController.Current.Shake(center, radius, Mathf.Lerp(0.2f, 0.7f, radius / 10f));
        }
        
        /// <summary>
        /// Finds colliders within the radius on the two given layers. A VehicleUnit is notified,
        /// and any Rigidbody is pushed with a force scaled by its own mass, so light and heavy
        /// bodies gain similar speed. Radius 4 gives an amount of 400 and a falloff radius of 6.
        /// </summary>
        private void ApplyExplosionToVehicles(Xyz globalCenter, int radius)
        {
            var amount = radius * 100;
            var scale = radius * 1.5f;

            var count = Physics.OverlapSphereNonAlloc(globalCenter, radius, _collidersBuffer,
                (1 << 8) | (1 << 9));

            for (var i = 0; i < count; i++)
            {
                var obj = _collidersBuffer[i];
                var vehicleUnit = obj.GetComponent<VehicleUnit>();

                if (vehicleUnit)
                {
                    vehicleUnit.NotifyNearExplosion(amount, (Vector3) globalCenter, scale);
                }

                var rigidbody = obj.GetComponent<Rigidbody>();

                if (rigidbody)
                {
                    rigidbody.AddExplosionForce(rigidbody.mass * amount, globalCenter, scale);
                }
            }
        }
        
        private void ApplySoot(Xyz xyz, float value)
        {
            // Zero soot and liquid voxels leave the world unchanged; otherwise the voxel color
            // moves toward the soot color by the given fraction.
            if (value == 0)
            {
                return;
            }
            
            var voxel = Manager<WorldManager>.Current.GetVoxel(xyz);

            if (voxel.IsLiquid)
            {
                return;
            }
            
            voxel.Color = Color.Lerp(voxel.Color, SootColor, value);
            Manager<WorldManager>.Current.SetVoxel(xyz, voxel);
        }

        private IEnumerator GenerateSmoke(Xyz xyz)
        {
            // Starts one unit above the voxel center, since subtracting down adds up, and emits a
            // faint dark puff every half second until five seconds of scaled time have passed,
            // about ten puffs.
            Vector3 position = xyz.Center - Vector3.down;
            float start = Time.time;

            while (Time.time - start < 5f)
            {
                ParticleManager.Current.EmitSmoke(position, new Color(0.1f, 0.1f, 0.1f, 0.1f));

                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
