/*
 * Holds one production recipe: the items it consumes and produces, its duration, the research that
 * unlocks it and the target it runs on. It also keeps a text form of its items, which is rebuilt
 * only after an item array is replaced.
 */
using System.Linq;

namespace QuateRel.Recipes
{
	public class Recipe
	{
		public int AssetId { get; set; }

		public DisplayString DisplayName { get; set; }

		public float Duration { get; set; }

		public bool Hidden
		{
			get
			{
				var recipes = RecipeManager.Current.GetBuildingRecipes(Target);
				for (var i = 0; i < recipes.Count; i++)
				{
					if (!recipes[i].Hidden)
						return false;
				}

				return true;
			}
		}

		private RecipeItem[] _inputItems;
		public RecipeItem[] InputItems
		{
			get => _inputItems;
			set
			{
				_inputItems = value;
				_stringDirty = true;
			}
		}

		public bool IsUnlocked => Researches.ResearchHelper.IsUnlocked(Research);

		private RecipeItem[] _outputItems;
		public RecipeItem[] OutputItems
		{
			get => _outputItems;
			set
			{
				_outputItems = value;
				_stringDirty = true;
			}
		}

		public Researches.Research Research { get; set; }

		public RecipeTarget Target { get; set; }

		/// <summary>
		/// A device fits when it has at least as many input and output slots as the recipe has
		/// items, so 2 inputs and 1 output fit a device with 3 inputs and 1 output.
		/// </summary>
		public bool IsCompatible(Buildings.Device device)
		{
			return InputItems.Length <= device.InputsCount && OutputItems.Length <= device.OutputsCount;
		}

		public override string ToString()
		{
			string ToString(RecipeItem[] items) => string.Join(" + ", items.Select(x => $"{x.Count} {x.Item.DisplayName}"));

			if (_stringDirty)
			{
				_string = ToString(InputItems) + " -> " + ToString(OutputItems);
				_stringDirty = false;
			}

			return _string;
		}

		private string _string;
		private bool _stringDirty = false;
	}
}
