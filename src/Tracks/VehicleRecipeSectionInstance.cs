/*
 * Holds the units built for one recipe section inside a consist. Add clones a template unit and
 * passes the clone to AddUnitInstance, which appends it and reports it to Consist. Pop removes a
 * unit, destroys its game object and reports the removal, so the consist stays in step with this
 * section's units.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace QuateRel.Tracks
{
	public class VehicleRecipeSectionInstance
	{
		public VehicleRecipeSectionInstance([NotNull] VehicleConsist consist, [NotNull] VehicleRecipeSection original, [NotNull] VehicleRecipeInstance recipeInstance)
		{
			Consist = (consist ?? throw new ArgumentNullException("consist"));
			
			Original = (original ?? throw new ArgumentNullException("original"));

			RecipeInstance = (recipeInstance ?? throw new ArgumentNullException("recipeInstance"));

			// The field initializer has already created _units when this runs, so Units is built
			// over a non-null list.
			Units = new ImmutableList<VehicleUnit>(_units);
		}

		public VehicleConsist Consist { get; }

		public VehicleRecipeSection Original { get; }

		public VehicleRecipeInstance RecipeInstance { get; }

		public ImmutableList<VehicleUnit> Units { get; }

		public VehicleUnit Add(VehicleUnit original, VehicleUnit.CloneOptions options)
		{
			VehicleUnit vehicleUnit = original.Clone(options);

			AddUnitInstance(vehicleUnit);

			return vehicleUnit;
		}

		public void Pop()
		{
			VehicleUnit vehicleUnit = _units.Pop<VehicleUnit>();

			vehicleUnit.DestroyGameObject(false);

			Consist.OnUnitRemoved(vehicleUnit);
		}

		internal void AddUnitInstance(VehicleUnit instance)
		{
			_units.Add(instance);

			Consist.OnUnitAdded(instance);
		}

		private readonly List<VehicleUnit> _units = new List<VehicleUnit>();
	}
}
