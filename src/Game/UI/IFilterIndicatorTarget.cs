/*
 * Exposes an item filter, pointer-over state, world position and visibility flags for one target.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
    public interface IFilterIndicatorTarget
    {
        Item Filter { get; }

        bool IsPointerOver { get; }

        Vector3 Position { get; }

        VisibilitySettingValue Visibility { get; }
    }
}
