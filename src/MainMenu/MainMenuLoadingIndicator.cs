/*
 * Main-menu loading indicator. It ignores operation descriptions and shows only the localized
 * progress message once strings are ready. It adds a button to the asset-load error dialog that
 * disables the failing pack and reloads the scene.
 */
using System.Collections.Generic;
using QuateRel.AssetLoading;
using QuateRel.AssetManagement;
using QuateRel.Localization;
using QuateRel.SceneControl;
using QuateRel.UI;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.MainMenu {
    public class MainMenuLoadingIndicator : BasicSceneLoadingIndicator {
        /// <summary>
        /// Empty on purpose of the code path: descriptions such as "Fetching content…" never reach
        /// the base indicator, which receives text only from ReportProgress.
        /// </summary>
        public override void ReportOperationStarted(string description) { }

        public override void ReportProgress(float progress) {
            base.ReportProgress(progress);

            if (StringsReady)
                base.ReportOperationStarted(S.LoadingProgressMessage);
        }

        protected override void PopulateAssetLoadErrorDialogButtons(List<Button> buttons, AssetLoadException exception, Locale locale) {
            // When locale is null, the caption falls back to the English text. The action turns
            // off the pack that owns the failing asset and then reloads the current scene so
            // loading starts over without it.
            buttons.Add(new Button(locale?.GetString("base/asset_load_error_disable_mod_and_retry") ?? "Disable mod and retry", FontIcon.FaSolid("\uf2f9"), ColorHelper.FromHexString("096afbb2"), () => {
                LazyManager<PackEnabledStateManager>.Current.Toggle(exception.AssetInfo.Pack.Id, false);
                Helper.ReloadCurrentScene();
            }));
        }
    }
}
