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
			string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".quaterel");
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
					// exact first, else ignoring case: the game shows some labels upper-case
					Text label = ActiveLabels().FirstOrDefault(x => x.text.Trim() == argument)
						?? ActiveLabels().FirstOrDefault(x => string.Equals(x.text.Trim(), argument, StringComparison.OrdinalIgnoreCase));
					GameObject target = label != null ? ClickTarget(label.transform) : null;
					if (target == null || !HeadlessPointer.Click(target))
					{
						Console.WriteLine("click: nothing to click reads '" + argument + "'");
					}
					break;
				case "type":
					TypeText(argument);
					break;
				case "key":
					HeadlessHost.HoldKey((KeyCode) Enum.Parse(typeof(KeyCode), argument, true));
					RunFrames(1);
					break;
				case "screen":
					Console.Write(Screen());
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
		/// The element a label names: from the label upwards, the first object that itself or a child
		/// of it takes clicks (a label may sit beside its button, not in it).
		/// </summary>
		private static GameObject ClickTarget(Transform label)
		{
			for (Transform t = label; t != null; t = t.parent)
			{
				MonoBehaviour handler = t.GetComponentsInChildren<MonoBehaviour>().FirstOrDefault(x => x is IPointerClickHandler && x.isActiveAndEnabled);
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

		/// <summary>Each active frame and its visible labels, in hierarchy order, since nothing is drawn.</summary>
		public static string Screen()
		{
			var builder = new StringBuilder();
			foreach (Transform root in Roots())
			{
				foreach (Frame frame in root.GetComponentsInChildren<Frame>())
				{
					builder.AppendLine("[" + frame.name + "]");
					foreach (Text label in frame.GetComponentsInChildren<Text>())
					{
						if (label.isActiveAndEnabled && !string.IsNullOrWhiteSpace(label.text) && label.GetComponentInParent<Frame>() == frame)
						{
							builder.AppendLine("  " + label.text.Trim());
						}
					}
				}
			}
			return builder.ToString();
		}
	}
}
