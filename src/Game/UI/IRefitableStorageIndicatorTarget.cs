/*
 * Exposes position, pointer, hidden and visibility state, a Storage, a Refitable flag and a
 * locked-icon flag. Its change events pass the sender plus the old and new values.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
    public interface IRefitableStorageIndicatorTarget
    {
        event PropertyChangedEventHandler<object, bool> RefitableChanged;
        event PropertyChangedEventHandler<object, Storage> StorageChanged;

        bool IsHidden { get; }

        bool IsPointerOver { get; }

        Vector3 Position { get; }

        bool Refitable { get; }

        bool ShouldShowLockedIcon { get; }

        Storage Storage { get; }

        VisibilitySettingValue Visibility { get; }
    }
}
