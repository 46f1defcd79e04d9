/*
 * A cursor setter with a fixed cursor. For attaches one through AddComponentSingle and stores the
 * cursor, which GetCursor then returns while the pointer hovers.
 */
using UnityEngine;

namespace QuateRel.UI
{
    public class CursorSetter : CursorSetterBase
    {
        public CursorInfo Cursor { get; set; }
        
        public static CursorSetter For(Component target, CursorInfo cursor)
        {
            var cursorSetter = target.gameObject.AddComponentSingle<CursorSetter>();
            cursorSetter.Cursor = cursor;
            return cursorSetter;
        }

        protected override CursorInfo GetCursor()
        {
            return Cursor;
        }
    }
}
