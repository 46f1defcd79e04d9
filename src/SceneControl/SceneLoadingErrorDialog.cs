/*
 * Modal dialog that shows a scene-loading exception and lets the user go back or, while holding
 * Shift, retry. Its only button switches label and color each frame with Shift, and closing runs
 * the matching action.
 */
using System;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.SceneControl {
  public class SceneLoadingErrorDialog : Dialog {
    private DialogButton _button;
    private Action _goBackAction;
    private Action _retryAction;

    /// <summary>
    /// Overlay clicks don't close it, so every close goes through OnClose and picks an action.
    /// </summary>
    protected override bool CloseOnOverlayClick {
      get {
        return false;
      }
    }

    public static void ShowFor(Exception exception, Action goBackAction, Action retryAction) {
      SceneLoadingErrorDialog frame = UIManager.Current.CreateFrame<SceneLoadingErrorDialog>(Anchoring.Center);
      frame.Initialize(exception, goBackAction, retryAction);
      frame.Show();
    }

    protected internal override void InitializeFrame() {
      base.InitializeFrame();
      _button = AddButton("Go back", null, true);
      Priority = 5000;
    }

    protected internal override void OnClose() {
      (InputHelper.Shift ? _retryAction : _goBackAction)();
      base.OnClose();
    }
    
    protected override void OnUpdate() {
      base.OnUpdate();
      _button.Background = (InputHelper.Shift ? DefaultPositiveButtonColor : DefaultNegativeButtonColor);
      _button.Text = (InputHelper.Shift ? "Retry" : "Go back");
    }

    private void Initialize(Exception exception, Action goBackAction, Action retryAction) {
      _goBackAction = goBackAction;
      _retryAction = retryAction;
      string text = exception.Message;
      // Messages that already contain bold markup are left as they are; the inner exception's
      // message, if any, follows after a blank line.
      if (!text.Contains("<b>")) {
        text = text.Boldify();
      }
      if (exception.InnerException != null) {
        text = text + "\n\n" + exception.InnerException.Message;
      }
      Text = text;
    }
  }
}
