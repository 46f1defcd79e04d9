using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
  /// <summary>
  /// Base of the checkboxes: a ButtonEx whose colours follow the checked state, with a "Checked"
  /// child graphic (the tick) shown only while checked. The box does not toggle itself: owners
  /// listen to Clicked and set IsChecked. Dragged is raised when the pointer enters with the left
  /// button held, so a row of boxes can be ticked in one stroke.
  /// </summary>
  [RequireComponent(typeof (ButtonEx))]
  public abstract class CheckBoxBase : UIBehaviour, IPointerEnterHandler, IEventSystemHandler
  {
    private ButtonEx _button;
    private Graphic _checkedGraphic;
    private bool _isChecked;

    public event Action Clicked;

    public event Action Dragged;

    public bool IsChecked
    {
      get => _isChecked;
      set
      {
        if (_isChecked == value)
          return;
        _isChecked = value;
        Invalidate();
      }
    }

    protected ButtonEx Button => _button ? _button : _button = GetComponent<ButtonEx>();

    // Found on first use like Button, so a box set before its Awake (its window still inactive) works.
    protected Graphic CheckedGraphic => _checkedGraphic ? _checkedGraphic : _checkedGraphic = transform.Find<Graphic>("Checked");

    public void OnPointerEnter(PointerEventData eventData)
    {
      if (Input.GetMouseButton(0) && Button.IsInteractable())
        Dragged?.Invoke();
    }

    protected override void Awake()
    {
      base.Awake();
      Button.onClick.AddListener(OnClick);
    }

    protected override void OnEnable()
    {
      base.OnEnable();
      Invalidate();
    }

    protected abstract ColorBlock GetCheckedButtonColors();

    protected abstract ColorBlock GetUncheckedButtonColors();

    protected virtual void Invalidate()
    {
      Button.colors = _isChecked ? GetCheckedButtonColors() : GetUncheckedButtonColors();
      CheckedGraphic.gameObject.SetActive(_isChecked);
    }

    private void OnClick()
    {
      Clicked?.Invoke();
    }
  }
}
