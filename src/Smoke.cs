/*
 * Caches its GameObject's ParticleSystem in Awake; Start is an empty overridable hook.
 */
using UnityEngine;

namespace QuateRel
{
    public class Smoke : MonoBehaviour
    {
        public ParticleSystem ParticleSystem { get; private set; }

        protected virtual void Awake()
        {
            ParticleSystem = GetComponent<ParticleSystem>();
        }

        protected virtual void Start()
        {
        }
    }
}
