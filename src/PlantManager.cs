/*
 * Grows marked plants toward their maximum scale each frame, and gives each position a repeatable
 * random rotation and scale.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel
{
	public class PlantManager : LazyManager<PlantManager>
	{
		private readonly List<Plant> _growables = new List<Plant>();
		private readonly List<Plant> _toRemove = new List<Plant>();

		private QuickRandom _plantRandom;

		protected override void OnUpdate()
		{
			foreach (var tree in _growables)
			{
				if (!tree)
				{
					_toRemove.Add(tree);
					continue;
				}

				// Each frame closes a fixed fraction of the remaining gap: scale 0.5, maximum 1
				// and deltaTime * GrowSpeed of 0.1 give 0.55.
				var scale = Mathf.Lerp(tree.transform.localScale.x, tree.MaximumScale, Time.deltaTime * tree.SharedData.GrowSpeed);

				if (tree.MaximumScale - scale < 0.01f)
				{
					_toRemove.Add(tree);
					scale = tree.MaximumScale;
				}

				tree.transform.localScale = Vector3.one * scale;
			}

			// Removal waits until the foreach ends, because changing _growables while enumerating
			// it would throw.
			while (_toRemove.Count > 0)
			{
				_growables.Remove(_toRemove.Pop());
			}
		}

		public void Mark(Plant grawable)
		{
			_growables.Add(grawable);
		}

		public void OnWorldSettingsInitialized()
		{
			_plantRandom = new QuickRandom(WorldSettings.Current.Seed, 14);
		}

		public void GetRotationAndScale(Xyz position, out float rotation, out float scale)
		{
			// Reseeding from the position makes the same position always return the same pair;
			// OnWorldSettingsInitialized must run first to create the generator.
			_plantRandom.SetSeed(position);
			rotation = _plantRandom.UnitFloat();
			scale = _plantRandom.UnitFloat();
		}
	}
}
