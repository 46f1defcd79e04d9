/*
 * Static shortcuts over Unity's legacy Input and EventSystem for key, mouse and pointer-over-UI
 * checks. Alt, Control and Shift report false while a focused InputField is the selected object,
 * so typing does not fire shortcuts; mouse and Enter checks ignore focus. UI hit-testing goes
 * through the current input module, read as a StandaloneInputModuleEx.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel
{
    public static class InputHelper
    {
        public static bool Alt => (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) && !IsInputFieldFocused();
        public static bool AltDown => (Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.RightAlt)) && !IsInputFieldFocused();
        public static bool AltUp => (Input.GetKeyUp(KeyCode.LeftAlt) || Input.GetKeyUp(KeyCode.RightAlt)) && !IsInputFieldFocused();

        /// <summary>
        /// Input.anyKey also counts mouse buttons, so the left and right buttons are excluded;
        /// other mouse buttons still count.
        /// </summary>
        public static bool AnyKey =>
            Input.anyKey &&
            !Input.GetKey(KeyCode.Mouse0) &&
            !Input.GetKey(KeyCode.Mouse1);

        public static bool Control => (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) && !IsInputFieldFocused();
        public static bool ControlDown => (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl)) && !IsInputFieldFocused();
        public static bool ControlUp => (Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.RightControl)) && !IsInputFieldFocused();

        public static bool EnterDown => Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);

        public static bool Mouse => Input.GetKey(KeyCode.Mouse0);
        public static bool MouseDown => Input.GetKeyDown(KeyCode.Mouse0);
        public static bool MouseUp => Input.GetKeyUp(KeyCode.Mouse0);

        /// <summary>
        /// Any UI object under the pointer counts, so WorldMouseDown and WorldMouseUp ignore clicks
        /// that land on UI.
        /// </summary>
        public static bool OverUI => GetUIGameObjectUnderPointer() != null;

        public static bool RightMouse => Input.GetKey(KeyCode.Mouse1);
        public static bool RightMouseDown => Input.GetKeyDown(KeyCode.Mouse1);
        public static bool RightMouseUp => Input.GetKeyUp(KeyCode.Mouse1);

        public static bool Shift => (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) && !IsInputFieldFocused();
        public static bool ShiftDown => (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)) && !IsInputFieldFocused();
        public static bool ShiftUp => (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift)) && !IsInputFieldFocused();

        public static bool WorldMouseDown => Input.GetKeyDown(KeyCode.Mouse0) && !OverUI;
        public static bool WorldMouseUp => Input.GetKeyUp(KeyCode.Mouse0) && !OverUI;

        /// <summary>
        /// Walks up from the UI object under the pointer to the nearest one handling T and returns
        /// its T component. It returns default(T) when no UI object is under the pointer or none
        /// handles T.
        /// </summary>
        public static T GetEventHandler<T>()
            where T : IEventSystemHandler
            {
            var gameObject = GetUIGameObjectUnderPointer();
            if (gameObject != null)
            {
                var handler = ExecuteEvents.GetEventHandler<T>(gameObject);
                if (handler != null)
                {
                    return handler.GetComponent<T>();
                }
            }

            return default(T);
        }

        /// <summary>
        /// The as-cast yields null when the current module is of another type, and the pointer
        /// query below then has no module to call.
        /// </summary>
        public static UI.StandaloneInputModuleEx GetInputModule() => EventSystem.current.currentInputModule as UI.StandaloneInputModuleEx;

        /// <summary>
        /// Pointer id -1 is the left mouse button's id in Unity's PointerInputModule.
        /// </summary>
        public static GameObject GetUIGameObjectUnderPointer() => GetInputModule().GetGameObjectUnderPointer(-1);

        /// <summary>
        /// Checks only the selected object's own InputField. The result is false when there is no
        /// event system, nothing is selected, or the field is not focused.
        /// </summary>
        public static bool IsInputFieldFocused()
        {
            var eventSystem = EventSystem.current;

            if (eventSystem != null && eventSystem.currentSelectedGameObject != null)
            {
                var inputField = eventSystem.currentSelectedGameObject.GetComponent<InputField>();

                return inputField != null && inputField.isFocused;
            }

            return false;
        }
    }
}
