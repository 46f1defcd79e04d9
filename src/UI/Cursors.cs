/*
 * Shared cursor definitions, each made of a texture, a hotspot in texture pixels and a priority
 * for CursorManager. From highest to lowest the priorities are Dragging 400, Blocked 300,
 * ColorPicker 250, Info 200, Pointer 150, RegionLocked 100 and Default -1. As a result, a drag
 * cursor beats any hover cursor requested in the same frame.
 */
using UnityEngine;

namespace QuateRel.UI
{
    public static class Cursors
    {
        public static readonly CursorInfo Blocked = new CursorInfo
        {
            Texture = R.Textures.CursorNo,
            Position = new Vector2(16, 16),
            Priority = 300
        };

        public static readonly CursorInfo ColorPicker = new CursorInfo
        {
            Texture = R.Textures.CursorColorpick,
            Position = new Vector2(11, 23),
            Priority = 250
        };

        public static readonly CursorInfo Default = new CursorInfo
        {
            Texture = R.Textures.Cursor,
            Position = new Vector2(3, 4),
            Priority = -1
        };

        public static readonly CursorInfo Dragging = new CursorInfo
        {
            Texture = R.Textures.CursorDrag,
            Position = new Vector2(16, 16),
            Priority = 400
        };

        public static readonly CursorInfo Info = new CursorInfo
        {
            Texture = R.Textures.CursorInfo,
            Position = new Vector2(3, 4),
            Priority = 200
        };

        public static readonly CursorInfo Pointer = new CursorInfo
        {
            Texture = R.Textures.CursorPointer,
            Position = new Vector2(13, 7),
            Priority = 150
        };

        /// <summary>
        /// Uses the same texture and hotspot as Blocked, but its low priority lets most other
        /// cursors replace it.
        /// </summary>
        public static readonly CursorInfo RegionLocked = new CursorInfo
        {
            Texture = R.Textures.CursorNo,
            Position = new Vector2(16, 16),
            Priority = 100
        };
    }
}
