/*
 * Flags for which axes fit content; Both is 3, Horizontal | Vertical.
 */
using System;

namespace QuateRel.UI;

[Flags]
public enum FitContentAxis
{
    None = 0,
    Horizontal = 1,
    Vertical = 2,
    Both = Horizontal | Vertical
  }
