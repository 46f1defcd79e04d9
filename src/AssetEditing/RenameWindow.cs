/*
 * Replaces one text with another under the Content folder in three passes: first in file contents,
 * then in file and folder paths, then by removing folders left empty. Each failure is caught per
 * item and logged in red, and the log is shown as rich text when the run ends. ShowUnique reuses
 * an open window or creates one at the center.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.AssetEditing
{
    public class RenameWindow : LegacyRichWindow
    {
        private InputField _oldValueInputField;
        private InputField _newValueInputField;
        private Button _runButton;
        private Text _logText;

        /// <summary>
        /// Controls are found by child path in the content prefab, and the run button calls Rename.
        /// </summary>
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Title = "Rename files and content";
            // A new RectOffset has all four sides at zero.
            ContentPadding = new RectOffset();

            var content = Instantiate(R.AssetEditing.RenameWindowContent, ContentContainer).transform;
            _oldValueInputField = content.Find<InputField>("OldValue");
            _newValueInputField = content.Find<InputField>("NewValue");
            _runButton = content.Find<Button>("RunButton");
            _runButton.onClick.AddListener(Rename);
            _logText = content.Find<Text>("ScrollView/Viewport/Content/Log");
            _logText.text = string.Empty;
        }

        protected override void Prepare()
        {
            base.Prepare();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }

        private void Rename()
        {
            var oldValue = _oldValueInputField.text;
            var newValue = _newValueInputField.text;

            // Only a blank old value stops the run. An empty new value is allowed and deletes each
            // match.
            if (string.IsNullOrWhiteSpace(oldValue))
            {
                return;
            }

            // A relative path, resolved against the process working directory.
            var folder = "Content";
            var log = new StringBuilder();
            log.AppendLine($"Renaming <b>{oldValue}</b> to <b>{newValue}</b>");
            // These extensions only skip content replacement; their paths are still renamed below.
            // The set compares case-sensitively.
            var excludedExtensions = new HashSet<string> { ".png", ".ogg", ".wav", ".obj" };
            // Listed once and reused by the rename pass, so that pass sees the original paths.
            var files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);

            foreach (var file in files)
            {
                if (!excludedExtensions.Contains(Path.GetExtension(file)))
                {
                    string contents;
                    try
                    {
                        contents = File.ReadAllText(file);
                    }
                    catch
                    {
                        log.AppendLine(Red($"Can't read {Bold(file)}"));
                        continue;
                    }
                    // Contains and Replace are ordinal, and files without a match are not
                    // rewritten.
                    if (contents.Contains(oldValue))
                    {
                        try
                        {
                            File.WriteAllText(file, contents.Replace(oldValue, newValue));
                            log.AppendLine($"Edited {Bold(file)}");
                        }
                        catch
                        {
                            log.AppendLine(Red($"Can't edit {Bold(file)}"));
                        }
                    }
                }
            }

            foreach (var file in files)
            {
                // The match covers the whole relative path, folders included. With old bus and new
                // tram, Content/bus/bus_red.json moves to Content/tram/tram_red.json, and
                // Content/tram is created first.
                if (file.Contains(oldValue))
                {
                    var newFileName = file.Replace(oldValue, newValue);

                    try
                    {
                        var newFileDirName = Path.GetDirectoryName(newFileName);
                        if (!Directory.Exists(newFileDirName))
                        {
                            Directory.CreateDirectory(newFileDirName);
                        }

                        // File.Move throws when the target exists, so that file is logged and
                        // stays where it is.
                        File.Move(file, newFileName);
                        log.AppendLine($"Moved {Bold(file)} to {Bold(newFileName)}");
                    }
                    catch
                    {
                        log.AppendLine(Red($"Can't move {Bold(file)} to {Bold(newFileName)}"));
                    }
                }
            }
            // OrderByDescending to ensure we do not attempt to delete nested child first, then fail to delete it parent (since at that time, the child is not yet deleted)
            var directories = Directory.GetDirectories(folder, "*", SearchOption.AllDirectories).OrderByDescending(x => x).ToList();
            foreach (var dir in directories)
            {
                // Emptiness is checked as each folder comes up, so parents emptied by the
                // deletions before them are removed too. Content itself is not in the list.
                if (Directory.GetDirectories(dir).Length == 0 && Directory.GetFiles(dir).Length == 0)
                {
                    try
                    {
                        Directory.Delete(dir);
                        log.AppendLine($"Empty folder deleted {Bold(dir)}");
                    }
                    catch
                    {
                        log.AppendLine(Red($"Can't delete empty folder {Bold(dir)}"));
                    }
                }
            }

            // Trim drops the newline left by the last AppendLine.
            _logText.text = log.ToString().Trim();
        }

        /// <summary>
        /// Bold and Red wrap text in Unity rich-text tags for the log Text.
        /// </summary>
        private string Bold(string s)
        {
            return $"<b>{s}</b>";
        }

        private string Red(string s)
        {
            return $"<color=#ff0000>{s}</color>";
        }

        /// <summary>
        /// Looks up an open RenameWindow through UIManager and shows or highlights it; otherwise it
        /// creates one anchored at the center and shows it.
        /// </summary>
        public static void ShowUnique()
        {
            var window = UIManager.Current.FindWindow<RenameWindow>();
            if (window != null)
            {
                window.ShowOrHighlight();
            }
            else
            {
                window = UIManager.Current.CreateFrame<RenameWindow>(Anchoring.Center);
                window.Show();
            }
        }
    }
}
