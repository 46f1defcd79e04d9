// Stand-in for the Unity engine: Input driven by a host (HeadlessHost) instead of devices. The mouse is where the host
// puts it; a mouse button is down from the frame after the host presses it until the frame after it releases it, with
// GetMouseButtonDown and GetMouseButtonUp (and GetKeyDown/GetKeyUp of KeyCode.Mouse0..2) true for one frame each; the
// scroll wheel turns for one frame; the keys a host holds (several at once for a chord) are down for the one next frame
// and read up in the frame after. GetAxis gives "Mouse X" and "Mouse Y", the mouse's movement in the frame scaled by 0.1
// as in the engine's default input settings.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Exclaim = 33,
		DoubleQuote = 34,
		Hash = 35,
		Dollar = 36,
		Percent = 37,
		Ampersand = 38,
		Quote = 39,
		LeftParen = 40,
		RightParen = 41,
		Asterisk = 42,
		Plus = 43,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Colon = 58,
		Semicolon = 59,
		Less = 60,
		Equals = 61,
		Greater = 62,
		Question = 63,
		At = 64,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		Caret = 94,
		Underscore = 95,
		BackQuote = 96,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		LeftCurlyBracket = 123,
		Pipe = 124,
		RightCurlyBracket = 125,
		Tilde = 126,
		Delete = 127,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
		KeypadPeriod = 266,
		KeypadDivide = 267,
		KeypadMultiply = 268,
		KeypadMinus = 269,
		KeypadPlus = 270,
		KeypadEnter = 271,
		KeypadEquals = 272,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		F13 = 294,
		F14 = 295,
		F15 = 296,
		Numlock = 300,
		CapsLock = 301,
		ScrollLock = 302,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		RightCommand = 309,
		LeftCommand = 310,
		LeftWindows = 311,
		RightWindows = 312,
		AltGr = 313,
		Help = 315,
		Print = 316,
		SysReq = 317,
		Break = 318,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		Mouse3 = 326,
		Mouse4 = 327,
		Mouse5 = 328,
		Mouse6 = 329
	}

	public static class Input {
		// keys a host holds for the next frame, the keys down in this frame and those of the frame before
		static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Previous = new HashSet<KeyCode>();
		// mouse buttons (0 left, 1 right, 2 middle) the host holds, down in this frame, and in the frame before
		static readonly bool[] s_ButtonsHeld = new bool[3];
		static readonly bool[] s_Buttons = new bool[3];
		static readonly bool[] s_ButtonsBefore = new bool[3];
		static Vector3 s_MousePosition;
		static Vector3 s_MouseDelta;
		static Vector3 s_FramePosition;
		static float s_PendingScroll;
		static Vector2 s_Scroll;

		internal static void Hold(KeyCode key) { s_Pending.Add(key); }
		internal static void SetMousePosition(Vector3 position) { s_MousePosition = new Vector3(position.x, position.y, 0f); }
		internal static void SetMouseButton(int button, bool down) { s_ButtonsHeld[button] = down; }
		internal static void Scroll(float delta) { s_PendingScroll += delta; }

		// At a frame's start: the held keys go down (pressed this frame); those of the frame before are released.
		// Mouse buttons take the state the host holds, the wheel the turn it made since the last frame.
		internal static void BeginFrame() {
			s_Previous.Clear();
			s_Previous.UnionWith(s_Down);
			s_Down.Clear();
			s_Down.UnionWith(s_Pending);
			s_Pending.Clear();
			for (int i = 0; i < s_Buttons.Length; i++) {
				s_ButtonsBefore[i] = s_Buttons[i];
				s_Buttons[i] = s_ButtonsHeld[i];
			}
			s_Scroll = new Vector2(0f, s_PendingScroll);
			s_PendingScroll = 0f;
			s_MouseDelta = s_MousePosition - s_FramePosition;
			s_FramePosition = s_MousePosition;
		}

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static Vector2 mouseScrollDelta { get { return s_Scroll; } }
		public static bool anyKey { get { return s_Down.Count > 0 || s_Buttons[0] || s_Buttons[1] || s_Buttons[2]; } }

		// KeyCode.Mouse0..Mouse2 read the mouse buttons
		static bool IsButton(KeyCode key) { return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2; }

		public static bool GetKey(KeyCode key) { return IsButton(key) ? GetMouseButton(key - KeyCode.Mouse0) : s_Down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return IsButton(key) ? GetMouseButtonDown(key - KeyCode.Mouse0) : s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return IsButton(key) ? GetMouseButtonUp(key - KeyCode.Mouse0) : s_Previous.Contains(key) && !s_Down.Contains(key); }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !s_ButtonsBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_ButtonsBefore[button] && !s_Buttons[button]; }
		public static float GetAxis(string axisName) {
			switch (axisName) {
				case "Mouse X": return s_MouseDelta.x * 0.1f;
				case "Mouse Y": return s_MouseDelta.y * 0.1f;
				default: return 0f;
			}
		}
	}
}
