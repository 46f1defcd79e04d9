/*
 * Shows a recipe's duration and its input and output items as grids, with an optional footer
 * showing the recipe name. Initialize splits four columns between inputs and outputs to keep the
 * row count low. FillItems then lays the items into rows built with HorizontalLayoutGroup.
 * Subclasses can replace the item prefabs and how each item view is created. An editor-only
 * context menu rebuilds the grids from copies of the first input and output to try other item
 * counts.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Recipes;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class RecipeView : MonoBehaviour
	{
		private RectTransform _inputItems;

		private RectTransform _outputItems;

		private Recipe _recipe;

		/// <summary>
		/// Must run before WithFooter, which reads _recipe. The separator and footer start hidden.
		/// </summary>
		public virtual RecipeView Initialize(Recipe recipe)
		{
			_recipe = recipe;
			_inputItems = base.transform.Find<RectTransform>("Body/InputItems");
			_outputItems = base.transform.Find<RectTransform>("Body/OutputItems");
			base.transform.Find<Text>("Body/Separator/TimerText").text = GetDuration(recipe);
			CalculateItemColumns(recipe.InputItems.Length, recipe.OutputItems.Length, out var inputColumns, out var outputColumns);
			FillItems(_inputItems, recipe.InputItems, inputColumns, GetInputItemResourceView());
			FillItems(_outputItems, recipe.OutputItems, outputColumns, GetOutputItemResourceView());
			base.transform.Find<RectTransform>("Separator").SetActive(false);
			base.transform.Find<RectTransform>("Footer").SetActive(false);
			return this;
		}

		/// <summary>
		/// Returns this for chaining, for example Initialize(recipe).WithFooter().
		/// </summary>
		public RecipeView WithFooter()
		{
			base.transform.Find<RectTransform>("Separator").SetActive(true);
			base.transform.Find<RectTransform>("Footer").SetActive(true);
			base.transform.Find<Text>("Footer/Name").text = _recipe.DisplayName.ToUpper();
			return this;
		}

		protected virtual ItemResourceView AddNewItem(GameObject row, ItemResourceView prefab, RecipeItem recipeItem)
		{
			ItemResourceView itemResourceView = UnityEngine.Object.Instantiate(prefab, row.transform);
			itemResourceView.Show(recipeItem);
			return itemResourceView;
		}

		protected virtual ItemResourceView GetInputItemResourceView()
		{
			return R.Game.UI.InputItemResourceView;
		}

		protected virtual ItemResourceView GetOutputItemResourceView()
		{
			return R.Game.UI.OutputItemResourceView;
		}

		/// <summary>
		/// With Conditional("UNITY_EDITOR"), calls to this method are removed wherever that symbol
		/// is not defined.
		/// </summary>
		[Conditional("UNITY_EDITOR")]
		private void AddDebugContextMenu()
		{
			QuateRel.UI.ContextMenuTarget contextMenu = QuateRel.UI.ContextMenu.For(this, delegate(QuateRel.UI.ContextMenu x)
			{
				x.AddItem("Add input", delegate
				{
					AddItems(1, 0);
				});
				x.AddItem("Remove input", delegate
				{
					AddItems(-1, 0);
				});
				x.AddItem("Add output", delegate
				{
					AddItems(0, 1);
				});
				x.AddItem("Remove output", delegate
				{
					AddItems(0, -1);
				});
			});
			contextMenu.PropagateClickEvent = true;
		}

		/// <summary>
		/// The master side gets ceil(count / maxRows) columns. The slave side gets enough columns
		/// for its own items, but never fewer than the remainder of four. For example, master 3,
		/// slave 1 and maxRows 3 give master 1 and slave max(1, 3) = 3.
		/// </summary>
		private void CalculateColumns(int masterCounter, int slaveCounter, int maxRows, out int masterColumns, out int slaveColumns)
		{
			masterColumns = (int)Math.Ceiling((decimal)masterCounter / (decimal)maxRows);
			slaveColumns = (int)Math.Ceiling((decimal)slaveCounter / (decimal)maxRows);
			slaveColumns = Mathf.Max(slaveColumns, 4 - masterColumns);
		}

		/// <summary>
		/// Tries each split of four columns, i for inputs and 4 − i for outputs with i from 1 to 3,
		/// and keeps the smallest row count, starting from the larger item count. For example, 5
		/// inputs and 2 outputs: i=1 needs 5 rows, i=2 needs 3, and i=3 needs ceil(max(1.67, 2)) =
		/// 2. So rows = 2, inputs get ceil(5/2) = 3 columns, and outputs get max(1, 4 − 3) = 1.
		/// </summary>
		private void CalculateItemColumns(int inputItemsCount, int outputItemsCount, out int inputColumns, out int outputColumns)
		{
			int num = Mathf.Max(inputItemsCount, outputItemsCount);
			for (int i = 1; i < 4; i++)
			{
				int num2 = (int)Math.Ceiling((decimal)Mathf.Max((float)inputItemsCount / (float)i, (float)outputItemsCount / (float)(4 - i)));
				if (num > num2)
				{
					num = num2;
				}
			}
			if (inputItemsCount > outputItemsCount)
			{
				CalculateColumns(inputItemsCount, outputItemsCount, num, out inputColumns, out outputColumns);
			}
			else
			{
				// When the counts are equal, outputs are treated as the master side.
				CalculateColumns(outputItemsCount, inputItemsCount, num, out outputColumns, out inputColumns);
			}
		}

		/// <summary>
		/// Clears the old rows first, then starts a new row at every multiple of maxColumns.
		/// maxColumns must be positive, because i % 0 throws.
		/// </summary>
		private void FillItems(RectTransform parent, RecipeItem[] recipeItems, int maxColumns, ItemResourceView prefab)
		{
			GameObject gameObject = null;
			parent.Clear(false);
			for (int i = 0; i < recipeItems.Length; i++)
			{
				RecipeItem recipeItem = recipeItems[i];
				if (gameObject == null || i % maxColumns == 0)
				{
					gameObject = new GameObject("Row");
					gameObject.transform.parent = parent;
					// Assigning transform.parent keeps the world scale, so local scale is reset to
					// one.
					gameObject.transform.localScale = Vector3.one;
					HorizontalLayoutGroup horizontalLayoutGroup = gameObject.AddComponent<HorizontalLayoutGroup>();
					horizontalLayoutGroup.spacing = 8f;
					horizontalLayoutGroup.childControlWidth = horizontalLayoutGroup.childControlHeight = horizontalLayoutGroup.childForceExpandWidth = horizontalLayoutGroup.childForceExpandHeight = false;
					horizontalLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
				}
				AddNewItem(gameObject, prefab, recipeItem);
			}
		}

		private string GetDuration(Recipe recipe)
		{
			if (recipe == null)
			{
				return null;
			}
			// Shows at most one decimal place, so 2.0 shows as "2" and 12.5 as "12.5".
			return $"{recipe.Duration:0.#} {S.Sec}";
		}

		/// <summary>
		/// With checkChilds, this sums the children of each row, so rows of 3 and 2 items give 5.
		/// Without it, only direct children are counted.
		/// </summary>
		private int GetItemsCount(Transform parent, bool checkChilds = true)
		{
			int num = 0;
			if (checkChilds)
			{
				for (int i = 0; i < parent.childCount; i++)
				{
					num += GetItemsCount(parent.GetChild(i), false);
				}
				return num;
			}
			return parent.childCount;
		}

		/// <summary>
		/// Applies the change to the current item counts, keeping at least one item per side. It
		/// then recomputes the columns and rebuilds both grids from copies of the first input and
		/// output. The recipe needs at least one item on each side.
		/// </summary>
		private void AddItems(int changeInput, int changeOutput)
		{
			int itemsCount = GetItemsCount(_inputItems);
			int itemsCount2 = GetItemsCount(_outputItems);
			itemsCount = Mathf.Max(1, itemsCount + changeInput);
			itemsCount2 = Mathf.Max(1, itemsCount2 + changeOutput);
			CalculateItemColumns(itemsCount, itemsCount2, out var inputColumns, out var outputColumns);
			AddNewItems(_inputItems, _recipe.InputItems[0], itemsCount, inputColumns, GetInputItemResourceView());
			AddNewItems(_outputItems, _recipe.OutputItems[0], itemsCount2, outputColumns, GetOutputItemResourceView());
		}

		/// <summary>
		/// Works like FillItems but repeats a single recipeItem itemsCount times and passes each
		/// view its index through SetIndexName.
		/// </summary>
		internal static void AddNewItems(RectTransform parent, RecipeItem recipeItem, int itemsCount, int maxColumns, ItemResourceView prefab)
		{
			parent.Clear(false);
			GameObject gameObject = null;
			for (int i = 0; i < itemsCount; i++)
			{
				if (gameObject == null || i % maxColumns == 0)
				{
					gameObject = new GameObject("Row");
					gameObject.transform.parent = parent;
					gameObject.transform.localScale = Vector3.one;
					HorizontalLayoutGroup horizontalLayoutGroup = gameObject.AddComponent<HorizontalLayoutGroup>();
					horizontalLayoutGroup.spacing = 8f;
					horizontalLayoutGroup.childControlWidth = horizontalLayoutGroup.childControlHeight = horizontalLayoutGroup.childForceExpandWidth = horizontalLayoutGroup.childForceExpandHeight = false;
					horizontalLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
				}
				ItemResourceView itemResourceView = UnityEngine.Object.Instantiate(prefab, gameObject.transform);
				itemResourceView.Show(recipeItem);
				itemResourceView.SetIndexName(i);
			}
		}
	}
}
