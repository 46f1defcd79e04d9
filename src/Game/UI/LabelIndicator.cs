/*
 * Base for badge-style world indicators. It caches the required BadgeLabel and an optional
 * GraphicRaycaster, sends clicks from an optional Button to OnClick, and uses a fixed screen
 * offset of (0, 12).
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
  [RequireComponent(typeof (BadgeLabel))]
  public abstract class LabelIndicator : WorldIndicator
  {
    public static readonly Vector2 ScreenOffset = new Vector2(0.0f, 12f);

    public Color Background => this.BadgeLabelComponent.BackgroundColor;

    protected BadgeLabel BadgeLabelComponent { get; private set; }

    protected GraphicRaycaster GraphicRaycaster { get; private set; }

    public override void Awake()
    {
      base.Awake();
      this.BadgeLabelComponent = this.GetComponent<BadgeLabel>();
      this.GraphicRaycaster = this.GetComponent<GraphicRaycaster>();
      this.GetComponent<Button>()?.onClick.AddListener(this.OnClick);
    }

    public override void OnUpdate()
    {
      base.OnUpdate();
      this.BadgeLabelComponent.BackgroundBlurAmount = this.GetBackgroundBlurAmount();
    }

    protected override Vector2 GetScreenOffset() => LabelIndicator.ScreenOffset;

    protected virtual void OnClick()
    {
    }

    /// <summary>
    /// Blur grows linearly with darkness from 0 to 0.5, so a darkness of 0.4 gives 0.2. Mathf.Lerp
    /// clamps darkness values outside 0 to 1.
    /// </summary>
    private float GetBackgroundBlurAmount() => Mathf.Lerp(0.0f, 0.5f, Manager<LightingManager>.Current.Darkness);
  }
}
