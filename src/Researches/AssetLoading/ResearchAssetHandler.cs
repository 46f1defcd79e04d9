/*
 * Turns a research asset into a Research with localized texts and flags, and adds a titled goal
 * when the surrogate asks for one.
 */
using QuateRel.AssetLoading;

namespace QuateRel.Researches.AssetLoading
{
	public class ResearchAssetHandler : AssetHandler
	{
		public override string Extension => "research";

		protected internal override object Import(AssetInfo assetInfo)
		{
			var surrogate = LoadData<ResearchAssetSurrogate>(assetInfo);
			var research = new Research
			{
				AssetId = assetInfo.Id,
				DisplayName = AssetHandlerHelper.GetStringOrKey(assetInfo, "DisplayName"),
				Description = AssetHandlerHelper.GetString(assetInfo, "Description"),
				CompletedByDefault = surrogate.CompletedByDefault,
				Hidden = surrogate.Hidden
			};

			if (surrogate.Goal)
			{
				research.Goal = new ResearchGoal
				{
					Title = AssetHandlerHelper.GetStringOrKey(assetInfo, "GoalTitle")
				};
			}

			// The manager looks surrogates up by this id and clears all of them in OnAssetsLoaded.
			ResearchManager.Current.RegisterSurrogate(research.AssetId, surrogate);

			return research;
		}
	}
}
