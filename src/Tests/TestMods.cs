/*
 * Loads each workshop pack into a new game, one at a time, and logs which packs fail. The static
 * entry points require a loaded main menu and collect the packs. They then hand the packs to a
 * coroutine on a game object that survives scene loads. For each pack, the coroutine enables the
 * base packs plus the pack's dependency tree and starts a game with fixed world settings. It then
 * polls until the new game controller either finishes loading or reports an exception. At the end
 * it logs one error per failure, with the pack's workshop link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using QuateRel.Analytics;
using QuateRel.Game;
using QuateRel.MainMenu;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.AssetManagement;

namespace QuateRel.Tests
{
  public class TestMods : MonoBehaviour
  {
    private readonly List<(Exception, SteamPack)> _exceptions = new List<(Exception, SteamPack)>();
    private readonly Logger<TestMods> _logger = new Logger<TestMods>();
    private readonly List<SteamPack> _packs = new List<SteamPack>();

    public static void TestAllMods()
    {
      EnsureReady();
      RunTest(LazyManager<PackManager>.Current.GetPacks(PacksQuery.None).OfType<SteamPack>().ToList());
    }

    public static void TestScriptMods()
    {
      EnsureReady();
      // Script mods are the packs whose directory holds at least one .dll file at any depth.
      List<SteamPack> steamPackList1 = LazyManager<PackManager>.Current.GetPacks(PacksQuery.None).OfType<SteamPack>().ToList();
      List<SteamPack> steamPackList2 = new List<SteamPack>();
      using (List<SteamPack>.Enumerator enumerator = steamPackList1.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          SteamPack current = enumerator.Current;
          if (((IEnumerable<FileInfo>) current.Directory.GetFiles("*.dll", SearchOption.AllDirectories)).Any<FileInfo>())
            steamPackList2.Add(current);
        }
      }
      RunTest(steamPackList2);
    }

    /// <summary>
    /// Throws unless the game is in play mode and the current scene controller is a loaded main
    /// menu, so every run starts from the main menu.
    /// </summary>
    private static void EnsureReady()
    {
      if (Application.isPlaying)
      {
        SceneController current = SceneController.Current;
        if (current is MainMenuController && current.Loaded)
          return;
      }
      throw new InvalidOperationException("Test should be run from the main menu.");
    }

    /// <summary>
    /// Depth-first: the pack is added before its resolved dependencies are visited. A dependency
    /// shared by several packs is added once per path, so the list can hold the same pack more than
    /// once.
    /// </summary>
    private static void GetDependenciesRecursive(
      Pack pack,
      List<Pack> result)
    {
      result.Add(pack);
      using (List<Pack>.Enumerator enumerator = LazyManager<PackManager>.Current.GetPacks(pack.GetDependencies()).GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          Pack current = enumerator.Current;
          TestMods.GetDependenciesRecursive(current, result);
        }
      }
    }

    private static void RunTest(List<SteamPack> packs)
    {
      // DontDestroyOnLoad keeps this component, and the coroutine running on it, alive through the
      // scene loads that each test triggers.
      TestMods testMods = new GameObject(nameof (TestAllMods)).AddComponent<TestMods>();
      UnityEngine.Object.DontDestroyOnLoad(testMods);
      testMods.StartCoroutine(testMods.Test(packs));
    }

    private IEnumerator Test(List<SteamPack> packs)
    {
      Manager<AnalyticsManager>.Current.StopDataCollection();
      List<Pack> basePacks = LazyManager<PackManager>.Current.GetPacks(PacksQuery.None).Where<Pack>((Func<Pack, bool>) (x => x is BasePack)).ToList<Pack>();
      this._packs.AddRange(packs);
      int i = 0;
      while (i < this._packs.Count)
      {
        yield return null;
        SteamPack pack = this._packs[i];
        string str = string.Format("Testing mods ({0}/{1})", (object) (i + 1), this._packs.Count);
        this._logger.Log(str);
        List<Pack> packList = new List<Pack>();
        // The base packs always come first, followed by the tested pack and its dependencies.
        packList.AddRange(basePacks);
        TestMods.GetDependenciesRecursive(pack, packList);
        this._logger.Log("SetEnabledPackIds: " + packList.Select<Pack, string>((Func<Pack, string>) (x => x.ToString())).JoinToString<string>(", "));
        EnabledPacksPerSaveHelper.SetEnabledPackIds(packList.Select<Pack, PackId>((Func<Pack, PackId>) (x => x.Id)));
        WorldSettings worldSettings = new WorldSettings()
        {
          SeedString = "42",
          NamesAssetUri = "base/en.names",
          CurrencyAssetUri = "base/usd.currency"
        };
        // The previous controller is remembered so that the polling loop ignores it. The loop only
        // reacts once the current controller is a different GameController.
        SceneController previousController = SceneController.Current;
        SaveManager.StartNewGame("GameScene", worldSettings);
        Exception exception = null;
        while (true)
        {
          yield return null;
          GameController controller = SceneController.Current as GameController;
          if ((object) controller == null || controller == previousController)
            continue;
          if (controller.Loaded)
            break;
          // While the game is not yet loaded, the loading indicator's last exception marks a
          // failure. With neither a load nor an exception, the loop polls again on the next frame.
          exception = ((BasicSceneLoadingIndicator) controller.ProgressReporter).LastException;
          if (exception != null)
            break;
        }
        if (exception != null)
          this._exceptions.Add((exception, pack));
        ++i;
      }
      // Reports the number of failures against the number of packs tested. It then logs one error
      // per failure with the pack name, workshop URL and exception.
      this._logger.Log(string.Format("TEST COMPLETED! {0} / {1} mods failed to load.", this._exceptions.Count, this._packs.Count));
      foreach ((Exception exception, SteamPack pack) in this._exceptions)
        this._logger.LogError(string.Format("{0} ({1})\n{2}", pack.Name, SteamWorkshopHelper.GetItemUrl((ulong) pack.PublishedFileId), exception));
    }
  }
}
