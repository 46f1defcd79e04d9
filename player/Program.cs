using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using QuateRel.AssetEditing;
using QuateRel.Game;
using QuateRel.MainMenu;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.Player
{
	/// <summary>
	/// Does the Unity player's part headless: registers the game's scenes, loads the first one and runs
	/// frames at a fixed step, applying commands read from standard input between frames.
	/// Usage: QuateRel.Player [--data DIR] [--frames N]
	/// </summary>
	public static class Program
	{
		private const float FrameStep = 1f / 60f;

		/// <summary>
		/// The build's version, as Unity's build settings would give it: saves whose version reads
		/// below 0.85 count as obsolete (ExtendedSaveMetadata).
		/// </summary>
		public const string Version = "0.85.0";

		private static int _framesLeft = -1;

		public static int Main(string[] args)
		{
			string dataPath = Environment.GetEnvironmentVariable("QUATEREL_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".quaterel");
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--data")
				{
					dataPath = args[++i];
				}
				else if (args[i] == "--frames")
				{
					_framesLeft = int.Parse(args[++i]);
				}
			}
			Directory.SetCurrentDirectory(FindGameFolder());
			HeadlessHost.SetPersistentDataPath(Path.GetFullPath(dataPath));
			RegisterScenes();
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);

			var commands = new BlockingCollection<string>();
			var reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
				{
					commands.Add(line);
				}
				commands.CompleteAdding();
			}) { IsBackground = true };
			reader.Start();

			while (!HeadlessHost.QuitRequested && _framesLeft != 0)
			{
				if (commands.TryTake(out string command))
				{
					Apply(command.Trim());
				}
				else if (commands.IsCompleted && _framesLeft < 0)
				{
					break;
				}
				else
				{
					RunFrames(1);
				}
			}
			return HeadlessHost.ExitCode;
		}

		/// <summary>
		/// The player's build settings: the version and the scenes. Scenes are not written: each is
		/// its root object holding the scene controller, whose
		/// Bootstrap spawns everything else; the main menu also has its camera and EventSystem,
		/// which its controller does not spawn.
		/// </summary>
		public static void RegisterScenes()
		{
			HeadlessHost.SetVersion(Version);
			HeadlessHost.AddScene("MainMenu", () =>
			{
				// The menu scene's own objects besides its controller: the camera the UI renders
				// from (Camera.main) and the EventSystem that takes the pointer.
				new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
				UnityEngine.Object.Instantiate(QuateRel.R.Prefabs.EventSystem).name = "EventSystem";
				new GameObject("MainMenuController").AddComponent<MainMenuController>();
			});
			HeadlessHost.AddScene("GameScene", () => new GameObject("GameController").AddComponent<GameController>());
			HeadlessHost.AddScene("ModelEditorScene", () =>
			{
				// The editor scene's own objects besides its controller: the main camera
				// (CameraController), the light its LegacyLightingManager drives, and the EventSystem.
				UnityEngine.Object.Instantiate(QuateRel.R.Prefabs.Camera).gameObject.tag = "MainCamera";
				GameObject light = new GameObject("Directional Light");
				light.AddComponent<Light>();
				light.AddComponent<LegacyLightingManager>();
				UnityEngine.Object.Instantiate(QuateRel.R.Prefabs.EventSystem).name = "EventSystem";
				new GameObject("ModelEditorController").AddComponent<ModelEditorController>();
			});
		}

		/// <summary>The folder holding Content/, from the working folder or this program's folder upwards.</summary>
		private static string FindGameFolder()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					if (Directory.Exists(Path.Combine(dir.FullName, "Content", "base")))
					{
						return dir.FullName;
					}
					if (Directory.Exists(Path.Combine(dir.FullName, "src", "Content", "base")))
					{
						return Path.Combine(dir.FullName, "src");
					}
				}
			}
			return Directory.GetCurrentDirectory();
		}

		private static void RunFrames(int count)
		{
			for (int i = 0; i < count && !HeadlessHost.QuitRequested && _framesLeft != 0; i++)
			{
				HeadlessHost.RunFrame(FrameStep);
				if (_framesLeft > 0)
				{
					_framesLeft--;
				}
			}
		}

		private static void Apply(string command)
		{
			int space = command.IndexOf(' ');
			string verb = space < 0 ? command : command.Substring(0, space);
			string argument = space < 0 ? "" : command.Substring(space + 1).Trim();
			switch (verb)
			{
				case "":
					break;
				case "frames":
					RunFrames(int.Parse(argument));
					break;
				case "click":
					// "TEXT >": the last element taking clicks around the label (an up/down item's more button)
					bool last = argument.EndsWith(" >", StringComparison.Ordinal);
					argument = last ? argument.Substring(0, argument.Length - 2).TrimEnd() : argument;
					Click(argument, last);
					break;
				case "type":
					TypeText(argument);
					break;
				case "key":
					// a chord such as LeftControl+Alpha1: all its keys down in the same frame
					string[] names = argument.Split('+');
					KeyCode[] keys = names.Select(x => Enum.TryParse(x.Trim(), true, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key) ? key : KeyCode.None).ToArray();
					if (keys.Contains(KeyCode.None))
					{
						Console.WriteLine("key: no key named '" + names[Array.IndexOf(keys, KeyCode.None)].Trim() + "'");
						break;
					}
					foreach (KeyCode key in keys)
					{
						HeadlessHost.HoldKey(key);
					}
					RunFrames(1);
					break;
				case "point" when argument.StartsWith("ui ", StringComparison.Ordinal):
					PointUI(argument.Substring(3));
					break;
				case "point":
					Point(argument);
					break;
				case "mouse":
					// down or up, then the button (left when not given); the change reads in the next frame
					string[] words = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					int button = words.Length < 2 ? 0 : Array.IndexOf(new[] { "left", "right", "middle" }, words[1].ToLowerInvariant());
					if (words.Length == 0 || words.Length > 2 || (words[0] != "down" && words[0] != "up") || button < 0)
					{
						Console.WriteLine("mouse: use 'mouse down|up [left|right|middle]'");
						break;
					}
					HeadlessHost.SetMouseButton(button, words[0] == "down");
					RunFrames(1);
					break;
				case "scroll":
					if (!float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float scroll))
					{
						Console.WriteLine("scroll: use 'scroll N' (N positive away from you)");
						break;
					}
					HeadlessHost.Scroll(scroll);
					RunFrames(1);
					break;
				case "screen":
					Console.Write(Screen());
					break;
				case "camera":
					// where the game's camera is and how it looks, as nothing is drawn
					Camera main = CameraController.Current != null ? CameraController.Current.Camera : Camera.main;
					if (main == null)
					{
						Console.WriteLine("camera: no main camera");
						break;
					}
					Vector3 p = main.transform.position, r = main.transform.eulerAngles;
					Console.WriteLine(FormattableString.Invariant($"camera: {CameraController.Current?.View?.GetType().Name ?? "no view"} at ({p.x:F1}, {p.y:F1}, {p.z:F1}), rotation ({r.x:F1}, {r.y:F1}, {r.z:F1}), ") +
						(main.orthographic ? FormattableString.Invariant($"orthographic size {main.orthographicSize:F1}") : FormattableString.Invariant($"field of view {main.fieldOfView:F1}")));
					break;
				case "objects":
					Console.Write(Objects(argument));
					break;
				case "subscribe":
					// the Workshop item page's Subscribe button, which the local Steam client stands in for
					if (!ulong.TryParse(argument, out ulong item))
					{
						Console.WriteLine("subscribe: use 'subscribe ID' (a Workshop item's id)");
						break;
					}
					Steamworks.SteamUGC.SubscribeItem(new Steamworks.PublishedFileId_t(item));
					break;
				case "testmods":
					// the mod check a developer starts from the main menu: every subscribed pack, or those with a DLL
					try
					{
						if (argument == "scripts")
						{
							QuateRel.Tests.TestMods.TestScriptMods();
						}
						else
						{
							QuateRel.Tests.TestMods.TestAllMods();
						}
					}
					catch (InvalidOperationException ex)
					{
						Console.WriteLine("testmods: " + ex.Message);
					}
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("unknown command: " + command);
					break;
			}
		}

		/// <summary>
		/// point ui TEXT FX FY: puts the mouse on the element click TEXT reaches, FX of its width from its left and FY of
		/// its height from its bottom, runs a frame and tells the UI element under the mouse.
		/// </summary>
		private static void PointUI(string argument)
		{
			string[] parts = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] at = parts.Skip(parts.Length - 2).Select(x => float.TryParse(x, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value) ? value : float.NaN).ToArray();
			if (parts.Length < 3 || at.Any(float.IsNaN))
			{
				Console.WriteLine("point: use 'point ui TEXT FX FY' (FX, FY: fractions of its width and height)");
				return;
			}
			string text = string.Join(" ", parts.Take(parts.Length - 2));
			RectTransform rect = FindElement(text, false, out _)?.GetComponent<RectTransform>();
			if (rect == null)
			{
				Console.WriteLine("point: nothing to point at reads '" + text + "'");
				return;
			}
			Rect r = rect.rect;
			Vector3 world = rect.TransformPoint(new Vector3(r.xMin + at[0] * r.width, r.yMin + at[1] * r.height));
			Vector2 screen = RectTransformUtility.WorldToScreenPoint(rect.GetComponentInParent<GraphicRaycaster>()?.eventCamera, world);
			HeadlessHost.SetMousePosition(screen);
			RunFrames(1);
			Console.WriteLine("point: mouse on " + text + " at " + (int) screen.x + ", " + (int) screen.y + "; over the UI (" + InputHelper.GetUIGameObjectUnderPointer()?.name + ")");
		}

		/// <summary>
		/// Puts the mouse where the centre of the top face of voxel X Y Z (the game's voxel coordinates: the voxel
		/// fills X..X+1, Y..Y+1, Z..Z+1, as VoxelRaycaster steps through them; its top face is what shows of the
		/// ground; an X or Z with a fraction is that spot of the face) shows through the main camera, runs a frame,
		/// and tells the ground voxel the game's raycast finds there and the UI element under the mouse, which takes
		/// its clicks; not when that is behind the camera or off the screen.
		/// </summary>
		private static void Point(string argument)
		{
			string[] parts = argument.Split(new[] { ' ', ',', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
			float[] xyz = parts.Select(x => float.TryParse(x, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value) ? value : (float?) null).Where(x => x.HasValue).Select(x => x.Value).ToArray();
			if (parts.Length != 3 || xyz.Length != 3 || xyz[1] != Mathf.Floor(xyz[1]))
			{
				Console.WriteLine("point: use 'point X Y Z' (voxel coordinates)");
				return;
			}
			Camera camera = Camera.main;
			if (camera == null)
			{
				Console.WriteLine("point: no main camera");
				return;
			}
			// a whole X or Z is the voxel's middle; one with a fraction is that spot of its top face (X 31.2: 0.2 into voxel 31)
			Vector3 screen = camera.WorldToScreenPoint(new Vector3(xyz[0] == Mathf.Floor(xyz[0]) ? xyz[0] + 0.5f : xyz[0], xyz[1] + 1f, xyz[2] == Mathf.Floor(xyz[2]) ? xyz[2] + 0.5f : xyz[2]));
			string spot = "(" + string.Join(", ", parts) + ")";
			if (screen.z <= 0f)
			{
				Console.WriteLine("point: " + spot + " is behind the camera");
			}
			else if (screen.x < 0f || screen.y < 0f || screen.x >= UnityEngine.Screen.width || screen.y >= UnityEngine.Screen.height)
			{
				Console.WriteLine("point: " + spot + " is off the screen");
			}
			else
			{
				HeadlessHost.SetMousePosition(screen);
				RunFrames(1);
				// in a world, the ground voxel the game's own raycast finds under the mouse; the UI there takes clicks
				string ground = "";
				if (CameraController.Current != null && Manager<WorldManager>.Current != null)
				{
					Xyz? hit = VoxelRaycaster.TryGetVoxelPosition(screen);
					ground = hit.HasValue ? "; ground there: " + hit.Value : "; no ground there";
				}
				if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
				{
					ground += "; over the UI (" + InputHelper.GetUIGameObjectUnderPointer()?.name + ")";
				}
				Console.WriteLine("point: mouse on " + spot + " at " + (int) screen.x + ", " + (int) screen.y + ground);
			}
		}

		/// <summary>
		/// The active objects whose name begins with prefix, as nothing is drawn: where each is (not for a UI element),
		/// its children, and what it shows: a line's points (a UI line's with its colour and dashes), a renderer's colour
		/// (and its children's), an image's texture.
		/// </summary>
		private static string Objects(string prefix)
		{
			var lines = new List<string>();
			foreach (Transform t in Roots().SelectMany(x => x.GetComponentsInChildren<Transform>()).Where(x => x.name.StartsWith(prefix, StringComparison.Ordinal)))
			{
				string line = t.name + (t is RectTransform ? "" : " at " + Format(t.position)) + ", " + t.childCount + " children";
				LineRenderer wire = t.GetComponent<LineRenderer>();
				if (wire != null)
				{
					line += wire.positionCount == 0 ? ", no line" : ", line of " + wire.positionCount + " points from " + Format(wire.GetPosition(0)) + " to " + Format(wire.GetPosition(wire.positionCount - 1));
				}
				Line link = t.GetComponent<Line>();
				if (link != null && link.isActiveAndEnabled)
				{
					line += ", line from " + Format(link.Point1.Position) + " to " + Format(link.Point2.Position) + ", colour " + Hex(link.Point1.Color) + (link.AnimationSpeed == 0f ? ", dashes still" : ", dashes moving");
				}
				string colour = ColourOf(t);
				if (colour != null)
				{
					line += ", colour " + colour;
				}
				string[] colours = Enumerable.Range(0, t.childCount).Select(i => ColourOf(t.GetChild(i))).Where(x => x != null).ToArray();
				if (colours.Length > 0)
				{
					line += ", children's colours " + string.Join(" ", colours.Take(6)) + (colours.Length > 6 ? " …" : "");
				}
				MeshFilter filter = t.GetComponent<MeshFilter>();
				if (filter != null && filter.sharedMesh != null && filter.sharedMesh.vertices.Length > 0)
				{
					Bounds bounds = filter.sharedMesh.bounds;
					line += ", mesh of " + filter.sharedMesh.vertices.Length + " vertices from " + Format(bounds.min) + " to " + Format(bounds.max);
				}
				RawImage image = t.GetComponent<RawImage>();
				if (image != null && image.texture != null)
				{
					line += ", texture " + image.texture.name;
				}
				lines.Add(line);
			}
			// alike objects one after another are told once, with their count
			var builder = new StringBuilder();
			for (int i = 0, n; i < lines.Count; i += n)
			{
				for (n = 1; i + n < lines.Count && lines[i + n] == lines[i]; n++)
				{
				}
				builder.AppendLine(lines[i] + (n > 1 ? " (" + n + " of them)" : ""));
			}
			return builder.ToString();
		}

		/// <summary>The colour of an active object's renderer (its material's), else of its UI graphic, as hex RGB; null when it has neither.</summary>
		private static string ColourOf(Transform t)
		{
			Renderer renderer = t.gameObject.activeInHierarchy ? t.GetComponent<Renderer>() : null;
			Graphic graphic = t.gameObject.activeInHierarchy ? t.GetComponent<Graphic>() : null;
			if ((renderer == null || renderer.sharedMaterial == null) && graphic == null)
			{
				return null;
			}
			return Hex(renderer != null && renderer.sharedMaterial != null ? renderer.sharedMaterial.color : graphic.color);
		}

		private static string Hex(Color c)
		{
			return string.Concat(new[] { c.r, c.g, c.b }.Select(x => Mathf.RoundToInt(Mathf.Clamp01(x) * 255f).ToString("x2")));
		}

		private static string Format(Vector3 v)
		{
			return FormattableString.Invariant($"({v.x:F2}, {v.y:F2}, {v.z:F2})");
		}

		/// <summary>What a tooltip reads, without rich-text tags: its title, else its text (null when neither).</summary>
		private static string TooltipText(TooltipTarget tooltip)
		{
			string text = tooltip.DynamicTitle?.Invoke() ?? tooltip.Title ?? tooltip.DynamicText?.Invoke() ?? tooltip.Text;
			return text == null ? null : Plain(text);
		}

		/// <summary>Text as it reads, without its rich-text tags (a coloured label, a tooltip).</summary>
		private static string Plain(string text)
		{
			return System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "").Trim();
		}

		/// <summary>
		/// Clicks the element text names, as a pointer at its place would. The elements that match, in order: those whose
		/// label reads text exactly, ignoring case (the game shows some labels upper-case), then without rich-text tags;
		/// else those whose tooltip (or its first line) reads it; else those named so in their view. Of them, the first
		/// one that no other frame covers at its centre (a modal window's button, not the one under its overlay); another
		/// element of its own frame on top of it doesn't count, as the stand-in's views don't all carry their layout (a
		/// list's rows may lie over each other). Where each one is covered, the first.
		/// </summary>
		private static void Click(string text, bool last)
		{
			GameObject target = FindElement(text, last, out bool byName);
			if (target == null || !HeadlessPointer.Click(target) && (!byName || ExecuteEvents.GetEventHandler<IPointerDownHandler>(target) == null))
			{
				Console.WriteLine("click: nothing to click reads '" + text + "'");
			}
		}

		/// <summary>The element click TEXT clicks (with last, the last one by its label); byName when found by its object's name.</summary>
		private static GameObject FindElement(string text, bool last, out bool byName)
		{
			Text[] labels = ActiveLabels().ToArray();
			GameObject[] targets = labels.Where(x => x.text.Trim() == text)
				.Concat(labels.Where(x => string.Equals(x.text.Trim(), text, StringComparison.OrdinalIgnoreCase)))
				.Concat(labels.Where(x => Plain(x.text) == text))
				.Select(x => ClickTarget(x.transform, last)).Where(x => x != null).Distinct().ToArray();
			byName = false;
			if (targets.Length == 0)
			{
				targets = FindByTooltip(text).Select(x => ClickTarget(x.transform, last)).Where(x => x != null).Distinct().ToArray();
			}
			if (targets.Length == 0)
			{
				// an element with neither by its object's name in its view (a unit's checkbox group), which may take only the press
				targets = FindByName(text).ToArray();
				byName = true;
			}
			// the first one no other frame covers at its place, else the first
			return targets.FirstOrDefault(x => !Covered(x)) ?? targets.FirstOrDefault();
		}

		/// <summary>Whether the topmost raycast target at the centre of target, what a pointer there reaches, is in another frame (a window or a modal overlay over it).</summary>
		private static bool Covered(GameObject target)
		{
			GameObject over = HeadlessPointer.RaycastAtCenter(target);
			return over != null && over.GetComponentInParent<Frame>() != target.GetComponentInParent<Frame>();
		}

		/// <summary>The active elements whose tooltip reads text (or its first line), exactly first, then ignoring case.</summary>
		private static IEnumerable<TooltipTarget> FindByTooltip(string text)
		{
			TooltipTarget[] tooltips = Roots().SelectMany(x => x.GetComponentsInChildren<TooltipTarget>()).Where(x => x.isActiveAndEnabled).ToArray();
			string[] read = tooltips.Select(TooltipText).ToArray();
			string[] firstLines = read.Select(x => x?.Split('\n')[0].Trim()).ToArray();
			foreach (StringComparison comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
			{
				for (int i = 0; i < tooltips.Length; i++)
				{
					if (string.Equals(read[i], text, comparison) || string.Equals(firstLines[i], text, comparison))
					{
						yield return tooltips[i];
					}
				}
			}
			// else one that reads text and then its value (a slider's "Smoothness 128")
			foreach (TooltipTarget tooltip in tooltips.Where((x, i) => firstLines[i] != null && firstLines[i].StartsWith(text + " ", StringComparison.Ordinal)
				&& double.TryParse(firstLines[i].Substring(text.Length + 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _)))
			{
				yield return tooltip;
			}
		}

		/// <summary>The active UI elements whose object is named name, as their view names them (a copy's "(Clone)" left off).</summary>
		private static IEnumerable<GameObject> FindByName(string name)
		{
			return Roots().SelectMany(x => x.GetComponentsInChildren<RectTransform>())
				.Where(x => x.gameObject.activeInHierarchy && (x.name == name || x.name == name + "(Clone)")).Select(x => x.gameObject);
		}

		/// <summary>
		/// The element a label names: from the label upwards, the first object that itself or a child
		/// of it takes clicks (a label may sit beside its button, not in it); with last, the last such one.
		/// </summary>
		private static GameObject ClickTarget(Transform label, bool last = false)
		{
			for (Transform t = label; t != null; t = t.parent)
			{
				IEnumerable<MonoBehaviour> handlers = t.GetComponentsInChildren<MonoBehaviour>().Where(x => x is IPointerClickHandler && x.isActiveAndEnabled);
				MonoBehaviour handler = last ? handlers.LastOrDefault() : handlers.FirstOrDefault();
				if (handler != null)
				{
					return handler.gameObject;
				}
			}
			return null;
		}

		/// <summary>Sets the text of the focused input field, or of the only active one, and ends the edit.</summary>
		private static void TypeText(string text)
		{
			GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
			InputField field = selected != null ? selected.GetComponent<InputField>() : null;
			if (field == null)
			{
				InputField[] fields = UnityEngine.Object.FindObjectsOfType<InputField>().Where(x => x.isActiveAndEnabled).ToArray();
				field = fields.Length == 1 ? fields[0] : null;
			}
			if (field == null)
			{
				Console.WriteLine("type: no focused or single active input field");
				return;
			}
			field.ActivateInputField();
			field.text = text;
			field.DeactivateInputField();
		}

		private static IEnumerable<Transform> Roots()
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>().Where(x => x.parent == null);
		}

		private static IEnumerable<Text> ActiveLabels()
		{
			return Roots().SelectMany(x => x.GetComponentsInChildren<Text>()).Where(x => x.isActiveAndEnabled && !string.IsNullOrWhiteSpace(x.text));
		}

		/// <summary>Whether the UI's layer mask leaves out a frame holding t (the UI hidden by its hotkey draws none of it).</summary>
		private static bool Hidden(Transform t)
		{
			for (; t != null && UIManager.Current != null; t = t.parent)
			{
				Frame frame = t.GetComponent<Frame>();
				if (frame != null && !UIManager.Current.CheckLayerMask(frame.UILayer))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// t and its active descendants in hierarchy order, but a list view's rows top to bottom as it places them
		/// (sorted again, a list moves its rows' objects, not their order in the hierarchy).
		/// </summary>
		private static IEnumerable<Transform> Shown(Transform t)
		{
			IEnumerable<Transform> children = t.Cast<Transform>().Where(x => x.gameObject.activeSelf);
			if (t.GetComponents<MonoBehaviour>().Any(x => IsListView(x.GetType())))
			{
				children = children.OrderBy(x => -((RectTransform)x).anchoredPosition.y).ThenBy(x => ((RectTransform)x).anchoredPosition.x);
			}
			return new[] { t }.Concat(children.SelectMany(Shown));
		}

		private static bool IsListView(Type type)
		{
			return type != null && (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(QuateRel.UI.Controls.ListView<,>) || IsListView(type.BaseType));
		}

		/// <summary>
		/// Each active frame and its visible labels, in hierarchy order (a list view's rows as placed), since nothing is drawn; an element whose
		/// labels read no word (an icon) shows as "(tooltip: TEXT)", the first line its tooltip reads.
		/// </summary>
		public static string Screen()
		{
			var builder = new StringBuilder();
			foreach (Transform root in Roots())
			{
				foreach (Frame frame in root.GetComponentsInChildren<Frame>())
				{
					// the frames the UI's layer mask leaves out (the UI hidden by its hotkey) are not drawn
					if (Hidden(frame.transform))
					{
						continue;
					}
					builder.AppendLine("[" + frame.name + "]");
					foreach (Transform t in Shown(frame.transform))
					{
						if (t.GetComponentInParent<Frame>() != frame || Faded(t))
						{
							continue;
						}
						TooltipTarget tooltip = t.GetComponent<TooltipTarget>();
						string tip = tooltip != null && tooltip.isActiveAndEnabled ? TooltipText(tooltip) : null;
						if (!string.IsNullOrEmpty(tip) && !t.GetComponentsInChildren<Text>().Any(x => x.isActiveAndEnabled && x.text.Any(char.IsLetterOrDigit)))
						{
							builder.AppendLine("  (tooltip: " + tip.Split('\n')[0].Trim() + ")");
						}
						Text label = t.GetComponent<Text>();
						if (label != null && label.isActiveAndEnabled && !string.IsNullOrWhiteSpace(label.text) && !ScrolledOut(label))
						{
							builder.AppendLine("  " + label.text.Trim());
						}
					}
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Scrolled out of sight, so not to be seen: in a scroll view's content and wholly outside both its viewport
		/// and the screen.
		/// </summary>
		private static bool ScrolledOut(Text label)
		{
			ScrollRect scroll = label.GetComponentInParent<ScrollRect>();
			RectTransform view = scroll == null ? null : scroll.viewport != null ? scroll.viewport : scroll.transform as RectTransform;
			Canvas canvas = label.canvas != null ? label.canvas.rootCanvas : null;
			if (view == null || !label.transform.IsChildOf(view) || canvas == null || canvas.renderMode == RenderMode.WorldSpace)
			{
				return false;
			}
			Vector3[] corners = new Vector3[4];
			label.rectTransform.GetWorldCorners(corners);
			Vector3 min = view.InverseTransformPoint(corners[0]), max = view.InverseTransformPoint(corners[2]);
			Camera camera = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
			Vector2 screenMin = RectTransformUtility.WorldToScreenPoint(camera, corners[0]), screenMax = RectTransformUtility.WorldToScreenPoint(camera, corners[2]);
			return !view.rect.Overlaps(Rect.MinMaxRect(min.x, min.y, max.x, max.y))
				&& !new Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height).Overlaps(Rect.MinMaxRect(screenMin.x, screenMin.y, screenMax.x, screenMax.y));
		}

		/// <summary>Under a canvas group faded out (a tab hidden by its alpha), so not to be seen.</summary>
		private static bool Faded(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.alpha == 0f)
				{
					return true;
				}
			}
			return false;
		}
	}
}
