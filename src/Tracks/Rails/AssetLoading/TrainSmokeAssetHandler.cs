/*
 * Imports a "trainsmoke" asset. The base smoke handler builds the surrogate, the TrainSmoke and
 * its particle system. This handler then makes the particles play on awake and inherit the
 * emitter's velocity. It also turns the surrogate's power-keyed tint, intensity and size tables
 * into a gradient and a curve on the TrainSmoke.
 */
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Handlers;
using QuateRel.Tracks.Rails.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainSmokeAssetHandler : SmokeAssetHandler
    {
        public override string Extension
        {
            get
            {
                return "trainsmoke";
            }
        }

        protected internal override object Import(AssetInfo assetInfo)
        {
            TrainSmokeAssetSurrogate surrogate;
            TrainSmoke trainSmoke;
            ParticleSystem particleSystem;
            this.Import(assetInfo, out surrogate, out trainSmoke, out particleSystem);
            // Particle system modules are handles, so setting a property on the local copy changes
            // the particle system itself with no reassignment.
            ParticleSystem.MainModule main = particleSystem.main;
            main.playOnAwake = true;
            ParticleSystem.InheritVelocityModule inheritVelocity = particleSystem.inheritVelocity;
            inheritVelocity.enabled = true;
            trainSmoke.SmokeTintOverPower01 = AssetHandlerHelper.CreateGradient(surrogate.TintOverPower, surrogate.IntensityOverPower);
            trainSmoke.SizeOverPower01 = Helper.ToAnimationCurve(surrogate.SizeOverPower, false);
            return trainSmoke;
        }
    }
}
