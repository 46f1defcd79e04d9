/*
 * Lets a coroutine wait on a Steam API call. The constructor registers a CallResult for the
 * handle, and the instruction keeps Unity waiting until the callback records the result. GetResult
 * then returns that result, or null when Steam reported an I/O failure. Dispose releases the
 * CallResult.
 */
using System;
using Steamworks;
using UnityEngine;

namespace QuateRel.AssetManagement {
  /// <summary>
  /// Special callResult for StartCoroutine.
  /// </summary>
  public sealed class YieldableCallResult<T> : CustomYieldInstruction, IDisposable where T : struct {
    private readonly SteamAPICall_t _handle;
    private readonly Logger _logger;
    /// <summary>
    /// Held so the callback stays registered. Dispose sets it to null, so later Dispose calls do
    /// nothing.
    /// </summary>
    private CallResult<T> _callResult;
    private T _result;

    private State _state;

    public YieldableCallResult(SteamAPICall_t handle, Logger debugLogger = null) {
      _handle = handle;
      _callResult = CallResult<T>.Create(Callback);
      _callResult.Set(handle);
      _logger = debugLogger;
    }

    public override bool keepWaiting => _state == State.NotCompleted;

    public void Dispose() {
      if (_callResult != null) {
        _callResult.Dispose();
        _callResult = null;
      }
    }

    public T? GetResult() {
      // Calling before completion throws. A completed result is returned even when its own result
      // code is not OK, so callers must check that code.
      if (_state == State.NotCompleted) {
        throw new InvalidOperationException("Can't get result until API call is completed.");
      }
      if (_state == State.Failed) {
        return null;
      }
      return _result;
    }

    private void Callback(T param, bool bIOFailure) {
      _result = param;
      // When a logger was given, an I/O failure is logged with Steam's failure reason for the
      // handle.
      _state = bIOFailure ? State.Failed : State.Completed;
      if (_state == State.Failed) {
        _logger?.LogError($"IsAPICallCompleted({typeof(T).Name}) failed: {SteamUtils.GetAPICallFailureReason(_handle)}");
      }
    }

    private enum State {
      NotCompleted,
      Completed,
      Failed
    }
  }

  public static class YieldableCallResultExtensions {
    /// <summary>
    /// Wraps a call handle in a YieldableCallResult for the given result type.
    /// </summary>
    public static YieldableCallResult<T> Wait<T>(this SteamAPICall_t apiCallHandle, Logger debugLogger = null) where T : struct => new YieldableCallResult<T>(apiCallHandle, debugLogger);
  }
}
