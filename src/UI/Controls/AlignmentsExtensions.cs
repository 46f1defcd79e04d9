/*
 * Maps a UGUI TextAnchor to separate horizontal and vertical alignments, and turns each one into
 * the offset that places content of a given size inside a container. Both offset methods first
 * reduce the anchor to one axis and then use only that axis. The offsets are measured from the
 * left edge and from the top edge. An offset comes out negative when the content is larger than
 * its container.
 */
using System.ComponentModel;
using UnityEngine;

namespace QuateRel.UI.Controls
{
  public static class AlignmentsExtensions
  {
    /// <summary>
    /// Groups the nine anchors by column. Any value outside the nine, for example an int cast to
    /// TextAnchor, throws InvalidEnumArgumentException.
    /// </summary>
    public static HorizontalAlignment GetHorizontalAlignment(this TextAnchor textAnchor)
    {
      switch (textAnchor)
      {
        case TextAnchor.LowerLeft:
        case TextAnchor.MiddleLeft:
        case TextAnchor.UpperLeft:
          return HorizontalAlignment.Left;
        case TextAnchor.LowerCenter:
        case TextAnchor.MiddleCenter:
        case TextAnchor.UpperCenter:
          return HorizontalAlignment.Center;
        case TextAnchor.LowerRight:
        case TextAnchor.MiddleRight:
        case TextAnchor.UpperRight:
          return HorizontalAlignment.Right;
        default:
          throw new InvalidEnumArgumentException();
      }
    }

    /// <summary>
    /// For content 100 wide in a container 300 wide, Center gives 100, Right gives 200 and Left
    /// falls to the default, 0.
    /// </summary>
    public static float GetHorizontalOffsetForContent(this TextAnchor textAnchor, float contentWidth, float containerWidth)
    {
      switch (textAnchor.GetHorizontalAlignment())
      {
        case HorizontalAlignment.Center:
          return (containerWidth - contentWidth) * 0.5f;
        case HorizontalAlignment.Right:
          return containerWidth - contentWidth;
        default:
          return 0f;
      }
    }

    /// <summary>
    /// Groups the nine anchors by row. Values outside the nine throw, as in the horizontal version.
    /// </summary>
    public static VerticalAlignment GetVerticalAlignment(this TextAnchor textAnchor)
    {
      switch (textAnchor)
      {
        case TextAnchor.LowerLeft:
        case TextAnchor.LowerCenter:
        case TextAnchor.LowerRight:
          return VerticalAlignment.Lower;
        case TextAnchor.MiddleLeft:
        case TextAnchor.MiddleCenter:
        case TextAnchor.MiddleRight:
          return VerticalAlignment.Middle;
        case TextAnchor.UpperLeft:
        case TextAnchor.UpperCenter:
        case TextAnchor.UpperRight:
          return VerticalAlignment.Upper;
        default:
          throw new InvalidEnumArgumentException();
      }
    }

    /// <summary>
    /// Upper gives 0 and Lower gives the full difference, so the offset grows downward from the
    /// top. For content 40 high in a container 100 high, Middle gives 30 and Lower gives 60.
    /// </summary>
    public static float GetVerticalOffsetForContent(this TextAnchor textAnchor, float contentHeight, float containerHeight)
    {
      switch (textAnchor.GetVerticalAlignment())
      {
        case VerticalAlignment.Middle:
          return (containerHeight - contentHeight) * 0.5f;
        case VerticalAlignment.Lower:
          return containerHeight - contentHeight;
        default:
          return 0f;
      }
    }
  }
}
