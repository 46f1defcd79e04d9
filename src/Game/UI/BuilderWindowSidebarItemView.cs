/*
 * List entry view for a builder sidebar item. Initialize wires the button, tooltip and child
 * lookups once. SetItem, which needs Initialize to have run, redraws the view for whichever item
 * it is given.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class BuilderWindowSidebarItemView : ListItemView<BuilderWindowSidebarItem>
	{
		private RawImage _icon;

		private BuilderWindowSidebarItem _item;

		private Transform _selectedPanel;

		public void Initialize(BuilderWindowSidebar sidebar)
		{
			Button component = base.transform.GetComponent<Button>();
			// The click handler and tooltip read _item when they fire, so they follow the item
			// from the latest SetItem.
			component.onClick.AddListener(delegate
			{
				sidebar.Toggle(_item);
			});
			Tooltip.For(component, () => _item.Category.DisplayName);
			_selectedPanel = base.transform.Find<RectTransform>("Selected");
			_icon = base.transform.Find<RawImage>("Image");
		}

		public override void SetItem(BuilderWindowSidebarItem item)
		{
			_item = item;
			_selectedPanel.SetActive(item.Selected);
			// Disabled items draw their icon at half alpha.
			_icon.color = Color.white.WithAlpha(item.Enabled ? 1f : 0.5f);
			Mesh iconMesh = item.Category.IconMesh;
			// A category mesh icon, when present, takes precedence over the item's own Icon. The
			// cast to object makes this a plain reference null test, bypassing Unity's overloaded
			// null check.
			RawSprite sprite = (((object)iconMesh == null) ? item.Icon : LazyManager<IconRenderer>.Current.GetRawMeshIcon(iconMesh));
			_icon.SetSpriteAndResizeHorizontally(sprite);
		}
	}
}
