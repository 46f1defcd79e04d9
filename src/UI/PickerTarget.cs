/*
 * Places the popup opened by a left click on this target according to Behavior. Default opens at
 * the mouse position. The other behaviours pin a pivot of the popup to a corner of this target's
 * RectTransform and shift it by 6 units scaled by the UI scale. Together, the pivot, corner and
 * offset tables decide whether the popup hangs below or above the target, or overlays it, and
 * which way it extends. Unlisted values throw InvalidOperationException.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace QuateRel.UI
{
    public abstract class PickerTarget<T> : PopupClickTarget<T> where T : Popup
    {
	    public PickerBehavior Behavior { get; set; }

	    /// <summary>
	    /// Pivot y of 1 places the popup's top at the target point, so it extends downward; y of 0
	    /// makes it extend upward.
	    /// </summary>
	    protected override Vector2 GetPivot()
	    {
		    switch (Behavior)
		    {
		    case PickerBehavior.Default:
			    return new Vector2(0f, 1f);
		    case PickerBehavior.DropdownToRight:
			    return new Vector2(0f, 1f);
		    case PickerBehavior.DropdownToLeft:
			    return new Vector2(1f, 1f);
		    case PickerBehavior.DropdownToRightAbove:
			    return new Vector2(0f, 0f);
		    case PickerBehavior.DropdownToLeftAbove:
			    return new Vector2(1f, 0f);
		    case PickerBehavior.OverlayToRight:
			    return new Vector2(0f, 1f);
		    case PickerBehavior.OverlayToLeft:
			    return new Vector2(1f, 1f);
		    default:
			    throw new System.InvalidOperationException();
		    }
	    }

	    protected override Vector3 GetShowPosition()
	    {
		    // Default returns before GetTargetCorner and GetOffset, which would throw for it.
		    if (Behavior == PickerBehavior.Default)
		    {
			    return Input.mousePosition;
		    }
		    RectTransformCorner targetCorner = GetTargetCorner();
		    Vector3 offset = GetOffset();
		    // Example: DropdownToRight pins the popup's top-left to the target's bottom-left, then
		    // shifts it 6 units left and up times the scale. OverlayToRight pins top-left to
		    // top-left, so the popup covers the target.
		    return UIManager.Current.RectTransformCornerToScreenPoint(GetComponent<RectTransform>(), targetCorner) + offset * UIManager.Current.Scale;
	    }

	    protected override bool ShouldShow(PointerEventData eventData)
	    {
		    return eventData.button == PointerEventData.InputButton.Left;
	    }

	    private Vector3 GetOffset()
	    {
		    switch (Behavior)
		    {
		    case PickerBehavior.DropdownToLeft:
		    case PickerBehavior.DropdownToLeftAbove:
			    return new Vector3(6f, 6f);
		    case PickerBehavior.DropdownToRight:
		    case PickerBehavior.DropdownToRightAbove:
			    return new Vector3(-6f, 6f);
		    case PickerBehavior.OverlayToLeft:
			    return new Vector3(6f, 6f);
		    case PickerBehavior.OverlayToRight:
			    return new Vector3(-6f, 6f);
		    default:
			    throw new System.InvalidOperationException();
		    }
	    }

	    private RectTransformCorner GetTargetCorner()
	    {
		    switch (Behavior)
		    {
		    case PickerBehavior.DropdownToLeft:
			    return RectTransformCorner.BottomRight;
		    case PickerBehavior.DropdownToLeftAbove:
		    case PickerBehavior.OverlayToLeft:
			    return RectTransformCorner.TopRight;
		    case PickerBehavior.DropdownToRight:
			    return RectTransformCorner.BottomLeft;
		    case PickerBehavior.DropdownToRightAbove:
		    case PickerBehavior.OverlayToRight:
			    return RectTransformCorner.TopLeft;
		    default:
			    throw new System.InvalidOperationException();
		    }
	    }
    }
}
