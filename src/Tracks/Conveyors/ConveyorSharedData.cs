/*
 * Holds the mesh and lofting settings shared by conveyors and applies a ConveyorType to a
 * conveyor. Meshes and belt meshes are cached per type and embankment flag. Each one comes from a
 * prebuilt dictionary when an entry exists, and is otherwise lofted from ConveyorManager's lofter
 * curve. SetType reads all per-type geometry from ConveyorManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Lofting;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Conveyors
{
	public class ConveyorSharedData : BuildingSharedData
	{
		public const int DefaultMaxLength = 75;
		private readonly LazyDictionary2<ConveyorType, bool, Mesh> _meshes = new();
		private readonly LazyDictionary2<ConveyorType, bool, Mesh[]> _beltMeshes = new();

		public ConveyorSharedData()
		{
			// Types whose lofter curve is null, namely the junctions and Cap, rely on an entry in
			// MeshesWithEmbankment or Meshes.
			_meshes.ValueFactory = (conveyorType, withEmbankment) => (withEmbankment ? MeshesWithEmbankment : Meshes).TryGetValue(conveyorType, out var mesh)
				? mesh
				: LazyManager<Lofter>.Current.Loft(LazyManager<ConveyorManager>.Current.GetLofterCurve(conveyorType), withEmbankment
					? WithEmbankmentLofterIngredients
					: LofterIngredients);
			// BeltMeshes has no embankment key, so both flag values yield the same belt meshes.
			_beltMeshes.ValueFactory = (conveyorType, withEmbankment) => !BeltMeshes.TryGetValue(conveyorType, out var meshes)
				? new Mesh[] { LazyManager<Lofter>.Current.Loft(LazyManager<ConveyorManager>.Current.GetLofterCurve(conveyorType), BeltLofterIngredients) }
				: meshes;
		}

		public LofterIngredient[] BeltLofterIngredients { get; set; }
		public Dictionary<ConveyorType, Mesh[]> BeltMeshes { get; set; }
		public float Height { get; set; }
		public LofterIngredient[] LofterIngredients { get; set; }
		public int MaxLength { get; set; }
		public Dictionary<ConveyorType, Mesh> Meshes { get; set; }
		public Dictionary<ConveyorType, Mesh> MeshesWithEmbankment { get; set; }
		public LofterIngredient[] WithEmbankmentLofterIngredients { get; set; }

		public void GetJoints(Conveyor conveyor, List<TrackJoint> result)
		{
			var offset = new Vector3(0, Height, 0);
			foreach (var trackJointInfo in LazyManager<ConveyorManager>.Current.GetJoints(conveyor.Type))
			{
				// Joint indices continue from result.Count, and every joint is raised by Height,
				// matching CurveOffset in SetType.
				result.Add(new(conveyor, result.Count, trackJointInfo.LocalPosition + offset, trackJointInfo.Direction, trackJointInfo.ConnectionIndex, trackJointInfo.Connectable));
			}
		}

		public void SetType(Conveyor conveyor, ConveyorType conveyorType, bool withEmbankment)
		{
			// The old belts are removed first, so changing type does not keep the previous type's
			// belts.
			conveyor.RemoveBelts();
			foreach (var mesh in _beltMeshes[conveyorType, withEmbankment])
			{
				conveyor.AddBelt(mesh);
			}
			conveyor.SetMesh(_meshes[conveyorType, withEmbankment]);
			conveyor.Type = conveyorType;
			conveyor.WithEmbankment = withEmbankment;
			// The size is rotated by the conveyor's current rotation, for example StraightSlope's
			// 1×2×1 box.
			conveyor.Size = LazyManager<ConveyorManager>.Current.GetSize(conveyorType).RotateSize(conveyor.Rotation);
			conveyor.Curves = LazyManager<ConveyorManager>.Current.GetPathCurves(conveyorType);
			conveyor.CurveOffset = new Vector3(0, Height, 0);
			conveyor.ResetDirectionY = LazyManager<ConveyorManager>.Current.GetResetDirectionY(conveyorType);
			conveyor.PriceMultiplier = GetPriceMultiplier(conveyor);
			// Runs last, after every per-type field has been set.
			conveyor.Initialize();
		}

		private float GetPriceMultiplier(Conveyor conveyor)
		{
			// Other types are priced by their longest path curve, so a junction is priced by its
			// longest branch.
			if (conveyor.Type == ConveyorType.Cap)
			{
				return 1;
			}
			return conveyor.GetMaxCurveLength();
		}
	}
}
