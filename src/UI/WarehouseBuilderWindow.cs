/*
 * Lists Warehouse buildings under the warehouses toolbar title; Create opens one through UIManager
 * with tile fitting.
 */
using System;
using QuateRel;
using QuateRel.Buildings;
using QuateRel.Localization;
using QuateRel.Recipes;
using QuateRel.UI;

namespace QuateRel.UI
{
    public class WarehouseBuilderWindow : BuilderWindow
    {
        public static WarehouseBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<WarehouseBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(Warehouse) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarIndustryWarehouses;
        }
    }
}
