/*
 * Fetches every page of a Steam UGC query as a coroutine and collects the items that a subclass
 * accepts. For each page, Run asks the subclass for a query handle and waits on the Steam call by
 * yielding a YieldableCallResult. It then hands each returned slot to ProcessItem and releases the
 * handle. Paging stops on a failed, empty or final page; IsCompleted is then set and Result
 * becomes readable. The extension wraps this for a Promise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Steamworks;

namespace QuateRel.AssetManagement {
  public abstract class UGCQuery<T> {
    private readonly List<T> _result = new List<T>();
    /// <summary>
    /// Counts every returned slot, including slots that fail. Run compares it with _totalCount, the
    /// server's total match count, to decide whether another page is needed.
    /// </summary>
    private int _fetchedCount;
    private uint _totalCount;

    public UGCQuery() {
      Logger = new Logger(GetType().Name);
    }

    public bool IsCompleted { get; private set; }

    public List<T> Result {
      get {
        if (IsCompleted) {
          return _result;
        }
        throw new InvalidOperationException("Wait until query is completed.");
      }
    }

    protected Logger Logger { get; }

    public IEnumerator Run() {
      Stopwatch sw = Stopwatch.StartNew();
      // Pages are numbered from 1. Example: with a total of 120 and 50 results per page, the
      // counter reaches 50, 100 and then 120, so the loop ends after page 3.
      uint pageIndex = 1;
      AppId_t appId = SteamUtils.GetAppID();
      do {
        UGCQueryHandle_t queryHandle = CreateQuery(pageIndex, appId);
        using YieldableCallResult<SteamUGCQueryCompleted_t> call = SteamUGC.SendQueryUGCRequest(queryHandle).Wait<SteamUGCQueryCompleted_t>(Logger);
        // Yielding suspends the coroutine until the Steam callback has fired. The call object is
        // disposed at the end of each loop pass, including on break.
        yield return call;
        // Both branches release the handle. A page that fails or returns no results ends paging
        // early, and everything gathered so far stays as the result.
        if (TryGetPageFromCallResult(call.GetResult(), out SteamUGCQueryCompleted_t page) && ProcessPage(page)) {
          SteamUGC.ReleaseQueryUGCRequest(queryHandle);
          pageIndex++;
        } else {
          SteamUGC.ReleaseQueryUGCRequest(queryHandle);
          break;
        }
      } while (_fetchedCount < _totalCount);
      IsCompleted = true;
      Logger.Log($"Done in {sw.ElapsedMilliseconds}ms.");
    }

    /// <summary>
    /// Returns true in every path, so only TryGetPageFromCallResult can stop the loop before the
    /// total is reached. The total is refreshed from each page.
    /// </summary>
    private bool ProcessPage(SteamUGCQueryCompleted_t page) {
      _totalCount = page.m_unTotalMatchingResults;
      Logger.Log($"Cached = {page.m_bCachedData}");
      for (uint i = 0; i < page.m_unNumResultsReturned; i++) {
        _fetchedCount++;
        if (SteamUGC.GetQueryUGCResult(page.m_handle, i, out SteamUGCDetails_t details)) {
          if (ProcessItem(page, details, i, out T result)) {
            _result.Add(result);
          }
        } else {
          Logger.LogError("GetQueryUGCResult = false");
        }
      }
      return true;
    }

    /// <summary>
    /// Null means the call result reported an I/O failure. A non-OK result code is logged. Zero
    /// returned results is treated as the end of paging and is not logged.
    /// </summary>
    private bool TryGetPageFromCallResult(SteamUGCQueryCompleted_t? callResult, out SteamUGCQueryCompleted_t page) {
      page = default;
      if (callResult == null) {
        Logger.LogException(new SteamAPIException());
        return false;
      }
      page = callResult.Value;
      if (page.m_eResult != EResult.k_EResultOK) {
        Logger.LogException(new SteamAPIException(page.m_eResult));
        return false;
      }
      return page.m_unNumResultsReturned != 0;
    }

    protected abstract UGCQueryHandle_t CreateQuery(uint pageIndex, AppId_t appId);

    protected abstract bool ProcessItem(SteamUGCQueryCompleted_t page, SteamUGCDetails_t details, uint i, out T result);
  }

  public static class UGCQueryExtenstions {
    /// <summary>
    /// Run sets IsCompleted when it finishes, so this loop drives Run once and then resolves the
    /// promise with the collected list.
    /// </summary>
    public static IEnumerator Run<T>(this UGCQuery<T> query, Promise<List<T>> promise) {
      while (!query.IsCompleted) {
        yield return query.Run();
      }
      promise.Resolve(query.Result);
    }
  }
}
