/*
 * Base for loading-screen frames that report scene-loading progress. ReportOperationStarted stores
 * a description and ReportProgress shows it again with the bar value. OnSceneLoaded fills the bar,
 * fades the CanvasGroup created in InitializeFrame, and closes the frame. Reported exceptions show
 * an error dialog and are then rethrown.
 */
using System;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.SceneControl
{
public abstract class FadeOutSceneLoadingIndicator : Frame, ISceneLoadingProgressReporter
{
  private string _description;

  protected abstract ProgressBar ProgressBar { get; }

  protected abstract Text TextElement { get; }

  protected CanvasGroup CanvasGroup { get; set; }

  public virtual void OnSceneLoaded()
  {
    this.ProgressBar.Progress = 1f;
    // Fades the whole frame with alpha 1 - x² over one second and closes it when done. CanvasGroup
    // must already exist, so InitializeFrame has to run first.
    this.StartCoroutine(CoroutineRunner.StartRepeat(1f, (Action<float>) (x => this.CanvasGroup.alpha = (float) (1.0 - (double) x * (double) x)), (Action) (() => this.Close())));
  }

  public void ReportException(Exception exception)
  {
    this.OnException(exception);
    // Runs the dialog hook first, then rethrows while keeping the original stack trace, so the
    // caller still sees the failure.
    ExceptionDispatchInfo.Capture(exception).Throw();
  }

  public virtual void ReportOperationStarted(string description)
  {
    this._description = description;
    this.TextElement.text = description;
  }

  public virtual void ReportProgress(float progress)
  {
    // Shows the stored description again on every update, in case something else changed the text
    // meanwhile.
    this.TextElement.text = this._description;
    this.ProgressBar.Progress = progress;
  }

  protected internal override void InitializeFrame()
  {
    this.CanvasGroup = this.gameObject.AddComponent<CanvasGroup>();
  }

  protected virtual void OnException(Exception exception)
  {
    // Offers two choices: go back, or reload the active scene by its build index.
    SceneLoadingErrorDialog.ShowFor(exception, (Action) (() => Helper.GoBack()), (Action) (() => SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex)));
  }
}
}
