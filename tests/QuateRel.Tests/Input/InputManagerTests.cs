/*
 * Tests how InputManager matches hotkeys against keys a headless host holds. GetKeyDown needs the
 * exact modifiers, GetKey needs at least them, and a handler that returns true hides the press
 * from GetKeyDown but not from GetKey. Reset is called after each handler change so the checks
 * read fresh state. A second test turns captured key lists into HotkeyValues and text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Input {
	[Collection("Engine")]
	public class InputManagerTests {
		private class Handler : IInputHandler {
			public List<HotkeyValue> Seen { get; } = new List<HotkeyValue>();

			public bool HandleInput(HotkeyValue hotkeyValue) {
				Seen.Add(hotkeyValue);
				// Claims only presses of 1, so returning true is what hides Ctrl+1 below.
				return hotkeyValue.Code == KeyCode.Alpha1;
			}
		}

		[Fact]
		public void PressesNeedExactModifiersHoldsAtLeastThemAndHandledPressesAreHidden() {
			var input = LazyManager<InputManager>.Current;
			HeadlessHost.HoldKey(KeyCode.LeftControl);
			HeadlessHost.HoldKey(KeyCode.Alpha1);
			HeadlessHost.RunFrame(1f / 60f);
			input.Reset();

			var ctrl1 = new Hotkey(KeyCode.Alpha1, KeyModifier.Control);
			Assert.True(input.GetKeyDown(ctrl1));
			// A Hotkey whose first value is null still matches through its second value.
			Assert.True(input.GetKeyDown(new Hotkey(null, new HotkeyValue(KeyCode.Alpha1, KeyModifier.Control))));
			// Plain 1 fails because Ctrl is also held; the next line passes because holding extra
			// modifiers is allowed.
			Assert.False(input.GetKeyDown(new Hotkey(KeyCode.Alpha1)));
			Assert.True(input.GetKey(new Hotkey(KeyCode.Alpha1)));
			Assert.False(input.GetKey(new Hotkey(KeyCode.Alpha1, KeyModifier.Shift)));
			// A modifier key bound alone still reads while it is the one held.
			Assert.True(input.GetKeyDown(new Hotkey(KeyCode.LeftControl)));

			var handler = new Handler();
			input.PushInputHandler(handler);
			input.Reset();
			Assert.Contains(new HotkeyValue(KeyCode.Alpha1, KeyModifier.Control), handler.Seen);
			Assert.False(input.GetKeyDown(ctrl1));
			Assert.True(input.GetKey(ctrl1));
			input.PopInputHandler(handler);
			input.Reset();
			Assert.True(input.GetKeyDown(ctrl1));

			// Enabled is restored so later tests that share the Current manager see input again.
			input.Enabled = false;
			Assert.False(input.GetKey(ctrl1));
			input.Enabled = true;
		}

		[Fact]
		public void ACapturedChordBindsItsLastPlainKeyWithTheOtherModifiers() {
			var input = LazyManager<InputManager>.Current;
			// A is the last plain key, so it becomes the key, and both Shift and the right-hand
			// Ctrl become modifiers.
			Assert.Equal(new HotkeyValue(KeyCode.A, KeyModifier.Control | KeyModifier.Shift),
				input.ToHotkeyValue(new[] { KeyCode.LeftShift, KeyCode.A, KeyCode.RightControl }));
			// With no plain key in the chord, the last key, LeftAlt, becomes the key.
			Assert.Equal(new HotkeyValue(KeyCode.LeftAlt, KeyModifier.Shift),
				input.ToHotkeyValue(new[] { KeyCode.LeftShift, KeyCode.LeftAlt }));
			Assert.Null(input.ToHotkeyValue(new KeyCode[0]));
			// Ctrl is written before Shift, whatever order the flags were combined in.
			Assert.Equal("Ctrl+Shift+1", input.ToString(new HotkeyValue(KeyCode.Alpha1, KeyModifier.Shift | KeyModifier.Control)));
		}
	}
}
