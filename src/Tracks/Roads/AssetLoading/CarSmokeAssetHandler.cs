/*
 * Finishes a CarSmoke particle emitter once the base SmokeAssetHandler import has supplied the
 * surrogate, the component and the particle system. The emitter plays on awake, spawns within
 * SpawnRadius and inherits velocity. It also receives tint and size lookups keyed by power.
 */
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Handlers;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarSmokeAssetHandler : SmokeAssetHandler
    {
        public override string Extension => "carsmoke";

        protected internal override object Import(AssetInfo assetInfo)
        {
            Import(assetInfo,
                out CarSmokeAssetSurrogate surrogate,
                out CarSmoke smoke,
                out var particleSystem);

            // Unity particle modules are structs that write through to their system. Setting a
            // property on this local copy therefore changes the particle system without assigning
            // anything back.
            var mainModule = particleSystem.main;
            mainModule.playOnAwake = true;

            var shapeModule = particleSystem.shape;
            shapeModule.radius = surrogate.SpawnRadius;

            var inheritVelocityModule = particleSystem.inheritVelocity;
            inheritVelocityModule.enabled = true;

            // Tint colours and intensity values, both keyed by power, are merged into a single
            // gradient.
            smoke.SmokeTintOverPower01 = AssetHandlerHelper.CreateGradient(surrogate.TintOverPower, surrogate.IntensityOverPower);
            smoke.SizeOverPower01 = surrogate.SizeOverPower.ToAnimationCurve(useTime: false);

            return smoke;
        }
    }
}
