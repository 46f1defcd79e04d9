/*
 * Keeps a user-edited list of presets, each a name, a color and five byte channels. The list is
 * saved as JSON in Unity's persistent data folder and shown as cloned UI items. Awake moves a
 * legacy file if needed, seeds default presets when no file exists, then loads and adds each
 * preset. Adding, renaming and removing keep the list, the child items and the file in step,
 * rewriting the whole file after each change. Item clicks are forwarded through OnPresetSelected.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.JsonConverters;
using QuateRel.Localization;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.AssetEditing
{
    public class PresetPicker : MonoBehaviour
    {
        private const string LegacyDataPath = "Demo/presets.json";

        /// <summary>
        /// Recomputed on each access; unlike the legacy path, it does not depend on the working
        /// directory.
        /// </summary>
        private string DataPath => Application.persistentDataPath + "/AssetEditorPresets.json";

        /// <summary>
        /// Kept in the same order as the item children: list index i is child i + 1.
        /// </summary>
        private readonly List<Preset> _presets = new List<Preset>();
        private Transform _addButton;
        private Transform _itemTemplate;

        public Func<Preset> OnAddPresetRequested { get; set; }

        public Action<Preset> OnPresetSelected { get; set; }

        /// <summary>
        /// Adds, saves, then opens the rename dialog, so OnAddPresetRequested must be set first. If
        /// an equal preset is already listed, no item is added, yet the file is still saved and the
        /// dialog renames the first equal entry.
        /// </summary>
        public void RequestAddPreset()
        {
            var preset = OnAddPresetRequested();
            AddPreset(preset);

            AssetHandler.SaveDataToPath(DataPath, _presets);

            RenamePreset(preset);
        }

        private void AddPreset(Preset preset)
        {
            // Preset is a struct, so Contains compares every field, and a preset equal to a listed
            // one is skipped.
            if (_presets.Contains(preset))
            {
                return;
            }

            var item = Instantiate(_itemTemplate, transform).GetComponent<PresetItem>();
            // Instantiate appends the clone as last child, and moving it to childCount - 2 keeps
            // one trailing child after the items. With one leading and one trailing child, the
            // first clone moves from index 2 to 1.
            item.transform.SetSiblingIndex(transform.childCount - 2);
            item.SetPreset(preset, OnPresetSelectedCallback);
            item.gameObject.SetActive(true);

            // The lambdas read item.Preset when an entry is chosen, so they act on the preset last
            // set on the item.
            QuateRel.UI.ContextMenu.For(item, menu =>
            {
                menu.AddItem(S.ContextMenuRename, () => RenamePreset(item.Preset));
                menu.AddItem(S.Remove, () => RemovePreset(item.Preset));
            });

            _presets.Add(preset);
        }

        private void Awake()
        {
            _itemTemplate = transform.Find("Template");
            // The move only happens when no file exists at the new path, so a file already saved
            // there is kept.
            if (File.Exists(LegacyDataPath) && !File.Exists(DataPath))
            {
                File.Move(LegacyDataPath, DataPath);
            }

            if (!File.Exists(DataPath))
            {
                var defaults = GetDefaultPresets();
                AssetHandler.SaveDataToPath(DataPath, defaults);
            }

            // Adding here does not save, since the list matches what was just read.
            var presets = JsonConvert.DeserializeObject<Preset[]>(File.ReadAllText(DataPath), JsonHelper.GetDefaultSettings());

            foreach (var item in presets)
            {
                AddPreset(item);
            }
        }

        private List<Preset> GetDefaultPresets()
        {
            return new List<Preset>
            {
                new Preset
                {
                    Name = "building windows",

                    Color = ColorHelper.FromHexString("272727"),

                    Glassiness = byte.MaxValue,
                    Specular = 0,
                    Smoothness = 0,
                    Emission = 0,
                },
                new Preset
                {
                    Name = "night building windows",

                    Color = ColorHelper.FromHexString("aa9d68"),

                    Glassiness = 0,
                    Specular = 0,
                    Smoothness = 0,
                    Emission = byte.MaxValue,
                },
                new Preset
                {
                    Name = "snow",

                    Color = ColorHelper.FromHexString("cecece"),

                    Glassiness = 0,
                    Specular = 0,
                    Smoothness = 0,
                    Emission = 0,
                },
                new Preset
                {
                    Name = "vehicle windows",

                    Color = ColorHelper.FromHexString("303030"),

                    Glassiness = byte.MaxValue,
                    Specular = 0,
                    Smoothness = 0,
                    Emission = 0,
                },
                new Preset
                {
                    Name = "vehicle lights",

                    Color = ColorHelper.FromHexString("eabe85"),

                    Glassiness = 0,
                    Specular = 0,
                    Smoothness = 0,
                    Emission = byte.MaxValue,
                },
            };
        }

        private PresetItem GetPresetItemByPresetIndex(int index)
        {
            return transform.GetChild(index + 1).GetComponent<PresetItem>();
        }

        private void OnPresetSelectedCallback(Preset preset)
        {
            OnPresetSelected?.Invoke(preset);
        }

        private void RemovePreset(Preset preset)
        {
            var index = _presets.IndexOf(preset);
            _presets.RemoveAt(index);
            // Removing from the list leaves the children in place, so index + 1 still finds this
            // preset's item.
            Destroy(GetPresetItemByPresetIndex(index).gameObject);

            AssetHandler.SaveDataToPath(DataPath, _presets);
        }

        private void RenamePreset(Preset preset)
        {
            InputDialog.ShowFor(
                S.ChooseName,
                preset.Name,
                name =>
                {
                    // A blank or whitespace-only name leaves the preset and the file unchanged.
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        return;
                    }

                    // The lookup runs before the name changes and finds the first equal entry.
                    // Because preset is a copy, the new value must be written back to the list and
                    // to its item.
                    var index = _presets.IndexOf(preset);
                    preset.Name = name;
                    _presets[index] = preset;
                    var presetItem = GetPresetItemByPresetIndex(index);
                    presetItem.SetPreset(preset, OnPresetSelectedCallback);

                    AssetHandler.SaveDataToPath(DataPath, _presets);
                });
        }

        public struct Preset
        {
            public Color32 Color { get; set; }

            /// <summary>
            /// Each byte channel goes through FloatToByteConverter when read from or written to
            /// JSON.
            /// </summary>
            [JsonConverter(typeof(FloatToByteConverter))]
            public byte CompanyTint { get; set; }

            [JsonConverter(typeof(FloatToByteConverter))]
            public byte Emission { get; set; }

            [JsonConverter(typeof(FloatToByteConverter))]
            public byte Glassiness { get; set; }

            public string Name { get; set; }

            [JsonConverter(typeof(FloatToByteConverter))]
            public byte Smoothness { get; set; }

            [JsonConverter(typeof(FloatToByteConverter))]
            public byte Specular { get; set; }
        }
    }
}
