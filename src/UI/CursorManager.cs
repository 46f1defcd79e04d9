/*
 * Hovered CursorSetterBase components request cursors during each frame's Update, and SetCursor
 * keeps the highest-priority request. OnLateUpdate applies that cursor to the hardware cursor, and
 * to a software cursor frame when settings force one. It then resets to Cursors.Default for the
 * next frame. Locked hides both cursors and locks the pointer; otherwise the lock state follows
 * the LockCursor setting.
 */
using System;
using System.ComponentModel;
using UnityEngine;

namespace QuateRel.UI
{
    public class CursorManager : Manager<CursorManager>
    {
        public const int UILayer = 2;
        
        private CursorInfo _cursor;
        private SoftwareCursor _softwareCursor;
        public bool Locked { get; set; }
        
        /// <summary>
        /// A null cursor throws. A request with lower priority than the current one is ignored,
        /// while equal priority replaces it, so the later caller wins ties. For example, Pointer
        /// (150) then Info (200) leaves Info, and Info then Pointer also leaves Info.
        /// </summary>
        public void SetCursor(CursorInfo cursor)
        {
            if (cursor == null)
            {
                throw new NullReferenceException("Cursor can't be null.");
            }
            
            if (_cursor == cursor || cursor.Priority < _cursor.Priority)
            {
                return;
            }
            
            _cursor = cursor;
        }

        protected override void OnInitialize()
        {
            _softwareCursor = Frame<SoftwareCursor>.Create(Anchoring.BottomLeft);
            // Default has priority -1, so any of the shared cursors overrides it.
            _cursor = Cursors.Default;
        }

        protected override void OnLateUpdate()
        {
            var forceSoftwareCursor = (bool)Settings.Current.ForceSoftwareCursor;
            Cursor.visible = !Locked && !forceSoftwareCursor;
            if (ShouldSetCursor())
            {
                Cursor.SetCursor(_cursor.Texture, _cursor.Position, CursorMode.Auto);
            }
            
            Cursor.lockState = Locked ? CursorLockMode.Locked : GetLockState();
            SetSoftwareCursorVisibility(!Locked && forceSoftwareCursor);
            if (forceSoftwareCursor)
            {
                _softwareCursor.Set(_cursor);
            }
            
            // After this reset, a cursor lasts only one frame unless it is requested again in the
            // next Update.
            _cursor = Cursors.Default;
        }

        /// <summary>
        /// FullscreenOnly confines the pointer only while the game is fullscreen. An unknown
        /// setting value throws.
        /// </summary>
        private CursorLockMode GetLockState()
        {
            switch (Settings.Current.LockCursor.Value)
            {
                case LockCursorPreference.NoLock:
                    return CursorLockMode.None;
                case LockCursorPreference.FullscreenOnly:
                    return Screen.fullScreen ? CursorLockMode.Confined : CursorLockMode.None;
                case LockCursorPreference.Always:
                    return CursorLockMode.Confined;
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        private void SetSoftwareCursorVisibility(bool visible)
        {
            if (visible)
            {
                _softwareCursor.Show();
            }
            else
            {
                _softwareCursor.Hide();
            }
        }

        private bool ShouldSetCursor()
        {
            return true;
        }
    }
}
