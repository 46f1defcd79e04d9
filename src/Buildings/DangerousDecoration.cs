/*
 * Turns a decoration into a physics projectile. Explode removes the building, changes its layer
 * and launches it with a random, roughly upward impulse. The first collision after a short grace
 * period destroys the object and sets off a TNT explosion whose size grows with the object's
 * scale.
 */
using System.Collections;
using UnityEngine;

namespace QuateRel.Buildings
{
    [RequireComponent(typeof(Building))]
    [RequireComponent(typeof(Rigidbody))]
    public class DangerousDecoration : MonoBehaviour
    {
        private const float DestroyTime = 0.1f;

        private Building _building;
        private Rigidbody _rigidbody;

        private bool _activated;
        private float _activationTime;

        public void Awake()
        {
            _building = GetComponent<Building>();

            _rigidbody = GetComponent<Rigidbody>();
            if (_rigidbody == null)
            {
                _rigidbody = gameObject.AddComponent<Rigidbody>();
            }
            // Kinematic until Explode, so physics does not move the object while it is placed.
            _rigidbody.isKinematic = true;
        }

        public IEnumerator Explode()
        {
            _building.Remove(false);
            transform.SetLayerRecursively(Layer.WreckedVehicles);

            // The integer overload excludes the maximum, so the force is 9, 10 or 11.
            var force = Random.Range(9, 12);

            var direction = Quaternion.Euler(
                    Random.Range(-15f, 15f),
                    Random.Range(-15f, 15f),
                    Random.Range(-15f, 15f)
                ) *
                Vector3.up * force;

            // The impulse hits a random point on the footprint at base height, which makes the
            // object spin.
            var position = new Vector3(
                _building.Position.X + _building.Size.X * Random.value,
                _building.Position.Y,
                _building.Position.Z + _building.Size.Z * Random.value
            );

            _rigidbody.isKinematic = false;
            _rigidbody.AddForceAtPosition(direction, position, ForceMode.Impulse);

            _activated = true;
            _activationTime = Time.time;

            yield break;
        }

        public void OnCollisionEnter()
        {
            // Collisions within 0.1 seconds of launch are ignored.
            if (_activated && Time.time > _activationTime + DestroyTime)
            {
                Destroy(gameObject);
                // An x scale of 0 gives 5 and 1 gives 10, with larger scales clamped to 10; for
                // example, 0.5 gives 7.5, which rounds to 8.
                LazyManager<TNT>.Current.Explode(new Xyz(transform.position),
                    Mathf.RoundToInt(Mathf.Lerp(5, 10, transform.localScale.x)), true);
            }
        }
    }
}
