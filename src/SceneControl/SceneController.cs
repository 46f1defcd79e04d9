/*
 * Base MonoBehaviour that sets up a scene early in the frame order, publishes itself as the
 * current controller and drives loading. Start initializes settings and analytics, applies display
 * settings, then runs the subclass's Bootstrap coroutine while objects from SpawnWithoutPreload
 * collect under an inactive holder. Afterwards those objects move to the scene root and the holder
 * is destroyed. After one more frame the progress reporter is told the scene loaded, OnLoaded runs
 * and Loaded becomes true.
 */
using System;
using System.Collections;
using Tayx.Graphy;
using UnityEngine;
using QuateRel.Analytics;
using QuateRel.AssetManagement;
using QuateRel.Game.UI;
using QuateRel.Integrations.Steam;
using QuateRel.UI;
using QuateRel.Utils;

namespace QuateRel.SceneControl {
  [DefaultExecutionOrder(-1200)]
  public abstract class SceneController : MonoBehaviour {
    private GameObject _parent;

    public static SceneController Current {
      get;
      private set;
    }

    public bool Loaded {
      get;
      private set;
    }

    public ISceneLoadingProgressReporter ProgressReporter { get; set; }

    public T As<T>() where T : SceneController {
      // Throws InvalidCastException when this controller is not a T.
      return (T) this;
    }

    public static IEnumerator OneFrameOperation(IProgressReporter progressReporter, string description, Action action) {
      progressReporter.ReportOperationStarted(description);
      // Yielding a frame after reporting lets the description show before the action runs on the
      // next frame.
      yield return null;
      action();
    }

    public T SpawnImmediately<T>(T prefab, Transform parent = null) where T : MonoBehaviour {
      T value = Instantiate(prefab, parent);
      value.name = typeof(T).Name;
      return value;
    }

    public T SpawnWithoutPreload<T>(T prefab) where T : Component {
      // Only usable while the holder exists during Bootstrap; because the holder is inactive,
      // these copies stay inactive until Start moves them to the root.
      T val = Instantiate(prefab, _parent.transform);
      val.name = prefab.name;
      return val;
    }

    protected void Awake() {
      Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
      Manager<ConsoleManager>.Initialize();
      Current = this;
      // A no-op reporter until another one is assigned, so loading code can report without null
      // checks.
      ProgressReporter = new DummyProgressReporter();
      if (Manager<SteamManager>.Current != null) {
        SteamWorkshopHelper.StopPlaytimeTracking();
      }
    }

    public abstract IEnumerator Bootstrap();

    protected virtual void OnLoaded() {
    }

    protected IEnumerator Start() {
      Manager<Settings>.Initialize();
      Manager<AnalyticsManager>.Initialize();
      SubscribeToSettings();
      _parent = new GameObject();
      _parent.SetActive(value: false);
      yield return Bootstrap();
      // Reparenting each direct child to the root activates the spawned objects before the holder
      // is destroyed.
      Transform parentTransform = _parent.transform;
      while (parentTransform.childCount > 0) {
        parentTransform.GetChild(0).SetParent(null);
      }
      Destroy(_parent);
      // Forces a collection once loading is done, before the frame that marks the scene loaded.
      GC.Collect();
      yield return null;
      ProgressReporter.OnSceneLoaded();
      OnLoaded();
      Loaded = true;
      Manager<AnalyticsOperation>.Initialize();
      // Flashes the window if loading finished in the background; OnApplicationFocus stops it.
      if (!Application.isFocused) {
        FlashWindow.Instance.Start();
      }
    }

    protected virtual void Update() {
      // Input state is reset at the start of every frame, before any key is queried.
      LazyManager<InputManager>.Current.Reset();
      if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.ToggleFullscreenHotkey)) {
        // Any mode other than FullScreenWindow, including exclusive fullscreen, switches to
        // FullScreenWindow, and FullScreenWindow switches to Windowed.
        Manager<Settings>.Current.Fullscreen.Value = ((Manager<Settings>.Current.Fullscreen.Value != FullScreenMode.FullScreenWindow) ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);
      }
    }

    private void InvalidateVSync() {
      if (Manager<Settings>.Current.VSync) {
        // With vsync on, the frame rate is left uncapped (-1) and the display refresh paces
        // frames; with it off, the target FPS setting caps it.
        Application.targetFrameRate = -1;
        QualitySettings.vSyncCount = 1;
      } else {
        Application.targetFrameRate = Manager<Settings>.Current.TargetFps.Value;
        QualitySettings.vSyncCount = 0;
      }
    }

    private void OnApplicationFocus(bool focus) {
      if (focus) {
        FlashWindow.Instance.Stop();
      }
    }

    private void SetResolution() {
      Resolution value = Manager<Settings>.Current.Resolution.Value;
      Screen.SetResolution(value.width, value.height, (FullScreenMode) Manager<Settings>.Current.Fullscreen, value.refreshRateRatio);
    }

    private void SubscribeToSettings() {
      // Resolution, AA and TargetFps apply their current values immediately; Fullscreen and VSync
      // react only to changes, because those immediate calls already apply them.
      Manager<Settings>.Current.Resolution.Subscribe(delegate {
        SetResolution();
      }, invokeImmediately: true);
      Manager<Settings>.Current.Fullscreen.Subscribe(delegate {
        SetResolution();
      });
      Manager<Settings>.Current.AA.Subscribe(delegate(int value) {
        QualitySettings.antiAliasing = value;
      }, invokeImmediately: true);
      Manager<Settings>.Current.TargetFps.Subscribe(delegate {
        InvalidateVSync();
      }, invokeImmediately: true);
      Manager<Settings>.Current.VSync.Subscribe(delegate {
        InvalidateVSync();
      });
    }

    private class DummyProgressReporter : ISceneLoadingProgressReporter, IProgressReporter, ISceneLoadedHandler {
      public void OnSceneLoaded() {
      }

      public void ReportException(Exception value) {
      }

      public void ReportOperationStarted(string description) {
      }

      public void ReportProgress(float progress) {
      }
    }
  }
}
