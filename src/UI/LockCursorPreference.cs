/*
 * Cursor lock setting, each choice carrying a localization key for its displayed label in
 * settings.
 */
using QuateRel.Localization;

namespace QuateRel.UI;

public enum LockCursorPreference
{
    [LocalizedDisplayName("base/setting_lock_cursor_no_lock")]
    NoLock,
    [LocalizedDisplayName("base/setting_lock_cursor_fullscreen_only")]
    FullscreenOnly,
    [LocalizedDisplayName("base/setting_lock_cursor_always")]
    Always
}
