/*
 * Builds a smoke particle effect from a "smoke" asset by instantiating the smoke prefab, setting
 * its ParticleSystem modules from the surrogate and attaching a Smoke component. The generic
 * Import lets a subclass use derived surrogate and component types and get the surrogate and
 * particle system back through out parameters. The override uses the base types and returns only
 * the component.
 */
using QuateRel.AssetLoading.Surrogates;
using UnityEngine;
using UnityEngine.Rendering;

namespace QuateRel.AssetLoading.Handlers {
  public class SmokeAssetHandler : AssetHandler {
    public override string Extension => "smoke";

    protected internal override object Import(AssetInfo assetInfo) {
      Import<SmokeAssetSurrogate, Smoke>(assetInfo, out _, out var smoke, out _);
      return smoke;
    }

    protected TSmoke Import<TSurrogate, TSmoke>(AssetInfo assetInfo, out TSurrogate surrogate, out TSmoke smoke,
      out ParticleSystem particleSystem) where TSurrogate : SmokeAssetSurrogate where TSmoke : Smoke {
      surrogate = LoadData<TSurrogate>(assetInfo);

      particleSystem = AssetHandlerHelper.Instantiate<ParticleSystem>(R.Prefabs.Smoke, assetInfo.Uri);
      var main = particleSystem.main;
      // Lifetime x and y are the minimum and maximum start lifetime, so (2, 5) makes particles
      // live 2 to 5 seconds.
      main.startLifetime = new ParticleSystem.MinMaxCurve(surrogate.Lifetime.x, surrogate.Lifetime.y);
      main.playOnAwake = false;
      var inheritVelocity = particleSystem.inheritVelocity;
      inheritVelocity.enabled = false;

      // One multiplier drives both upward velocity and external forces; upward velocity is scaled
      // by 4, so 1.5 gives 6.
      var velocityMultiplier = surrogate.VelocityMultiplier ?? 1.0f;
      var velocityOverLifetime = particleSystem.velocityOverLifetime;
      velocityOverLifetime.yMultiplier = velocityMultiplier * 4.0f;
      var sizeOverLifetime = particleSystem.sizeOverLifetime;
      sizeOverLifetime.size = new ParticleSystem.MinMaxCurve(surrogate.SizeOverLifetimeMultiplier ?? 1.0f,
        surrogate.SizeOverLifetime.ToAnimationCurve(surrogate.LegacyCurves));
      var colorOverLifetime = particleSystem.colorOverLifetime;
      colorOverLifetime.color = surrogate.ColorOverLifetime.CreateGradient(surrogate.AlphaOverLifetime);
      var externalForces = particleSystem.externalForces;
      externalForces.enabled = true;
      externalForces.multiplier = velocityMultiplier;

      smoke = particleSystem.gameObject.AddComponent<TSmoke>();
      // With a mesh URI, particles render as that mesh with the smoke mesh material and cast
      // shadows; without one, the prefab's renderer settings stay.
      if (surrogate.MeshUri != null) {
        var renderer = particleSystem.GetComponent<ParticleSystemRenderer>();
        renderer.mesh = Manager<AssetLibrary>.Current.Get<Mesh>(surrogate.MeshUri);
        renderer.sharedMaterial = R.Materials.SmokeMeshMaterial;
        renderer.renderMode = ParticleSystemRenderMode.Mesh;
        renderer.shadowCastingMode = ShadowCastingMode.On;
      }

      return smoke;
    }
  }
}
