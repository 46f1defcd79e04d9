/*
 * A cursor texture, the hotspot passed to Cursor.SetCursor, and the priority CursorManager uses to
 * choose between competing requests.
 */
using UnityEngine;

namespace QuateRel.UI
{
    public class CursorInfo
    {
        public Vector2 Position { get; set; }
        public int Priority { get; set; }
        public Texture2D Texture { get; set; }
    }
}
