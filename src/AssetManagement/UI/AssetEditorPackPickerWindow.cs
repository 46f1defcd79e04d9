/*
 * Shows a modal list of enabled packs, from which the user picks one for the asset editor. A
 * recent group sits above a group of all packs. Picking an item moves its id to the front of a
 * saved recent list capped at five, then loads the model editor scene. Filling the list also
 * rewrites the saved recent list so that it keeps only ids that still match an enabled pack.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
using Window = QuateRel.UI.Windows.Window;

namespace QuateRel.AssetManagement.UI {
  public class AssetEditorPackPickerWindow : RichWindow {
    private RectTransform _contentView;

    public void OpenAssetEditor(Pack pack) {
      // Removing and then inserting at 0 keeps ids unique and most recent first. Example: picking
      // C from [A,B,C,D,E] gives [C,A,B,D,E]; picking F gives [F,A,B,C,D], because the cap drops
      // E.
      var recentPackIds = Manager<Settings>.Current.AssetEditorRecentPacks.Value;
      recentPackIds.Remove(pack.Id);
      recentPackIds.Insert(0, pack.Id);
      Manager<Settings>.Current.AssetEditorRecentPacks.Value = recentPackIds.Take(5).ToList();
      GoToScene("ModelEditorScene");
    }

    protected internal override void InitializeFrame() {
      base.InitializeFrame();
      Title = S.AssetEditorSelectMod;
      Draggable = false;
      Priority = 1001;
      Width = 450f;

      // AddGroup and AddItem parent their rows to the scroll view's content transform, so this
      // must run before FillItems.
      var content = Instantiate(R.AssetEditing.AssetEditorPackPickerWindowContent, ContentContainer).transform.Find<ScrollRect>("ScrollView");
      _contentView = content.content;

      FillItems();
    }

    protected override void Prepare() {
      base.Prepare();
      Overlay.ShowFor(this, false);
    }

    private void AddGroup(string groupName) {
      Instantiate(R.AssetEditing.AssetEditorPackPickerWindowGroup, _contentView).Initialize(groupName);
    }

    private void AddItem(Pack pack) {
      Instantiate(R.AssetEditing.AssetEditorPackPickerWindowItem, _contentView).Initialize(this, pack);
    }

    private void FillItems() {
      bool hasRecentItems = false;
      // Disabled packs are requested and then filtered out, which leaves the enabled packs ordered
      // by title.
      var packs = LazyManager<PackManager>.Current.GetPacks(PacksQuery.IncludeDisabled)
        .Where(x => x.IsEnabled)
        .OrderBy(x => x, AlphanumericComparers.PackByTitle)
        .ToList();
      var recentPackIds = Manager<Settings>.Current.AssetEditorRecentPacks.Value;
      var recentPacks = packs.Where(x => recentPackIds.Any(y => y == x.Id)).ToList();
      var newRecentPackIds = new List<PackId>();
      // Walking the saved ids in order keeps the recent group most recent first. Ids with no
      // matching enabled pack are skipped, so they drop out of the list saved below.
      foreach (var recentPackId in recentPackIds) {
        foreach (var recentPack in recentPacks) {
          if (recentPack.Id == recentPackId) {
            // Helper.Set on hasRecentItems, which starts false, gates the group header so that it
            // comes before the first matching recent pack.
            if (Helper.Set(ref hasRecentItems, true)) {
              AddGroup(S.AssetEditorGroupRecentMods);
            }
            AddItem(recentPack);
            newRecentPackIds.Add(recentPack.Id);
            break;
          }
        }
      }
      Manager<Settings>.Current.AssetEditorRecentPacks.Value = newRecentPackIds;

      // Every enabled pack appears here too, recent or not. Packs are grouped by type in the order
      // base, local, Steam and stay in title order within each type; packs of any other type are
      // not listed.
      AddGroup(S.AssetEditorGroupAllMods);
      foreach (var pack in packs.OfType<BasePack>()) {
        AddItem(pack);
      }
      foreach (var pack in packs.OfType<LocalPack>()) {
        AddItem(pack);
      }
      foreach (var pack in packs.OfType<SteamPack>()) {
        AddItem(pack);
      }
    }

    private void GoToScene(string sceneName) {
      int sceneIndex = Helper.GetSceneIndex(sceneName);
      // An unknown scene name gives a negative index, and the pick then does nothing.
      if (sceneIndex < 0) {
        return;
      }
      SceneManager.LoadScene(sceneIndex);
    }
  }
}
