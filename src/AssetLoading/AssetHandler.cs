/*
 * Reads and writes asset JSON files through one shared Newtonsoft configuration. LoadData builds a
 * file path from an AssetInfo and, only in play mode, fetches that asset's patch. LoadDataAtPath
 * then parses the file into a JObject, applies the patch commands to the tree and converts it to
 * T, rejecting null results. Debug flags can rewrite the source file through T before reading, or
 * dump the patched JSON beside it. Meta data lives in a sibling file named after the asset file
 * with ".meta" appended.
 */
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuateRel.AssetLoading.Patching;
using Exception = System.Exception;

namespace QuateRel.AssetLoading;

public abstract class AssetHandler
{
	private static readonly JsonSerializer _serializer;

	private static readonly JsonSerializerSettings _settings;

	public abstract string Extension { get; }

	/// <summary>
	/// Both fields come from the same settings, so loading through _serializer and saving through
	/// _settings use one configuration.
	/// </summary>
	static AssetHandler()
	{
		_settings = JsonHelper.GetDefaultSettings();
		_serializer = JsonSerializer.Create(_settings);
	}

	protected internal abstract object Import(AssetInfo assetInfo);

	public static T LoadData<T>(AssetInfo assetInfo, string name = null, string extension = null)
	{
		// Outside play mode the patch is null and the file loads unpatched.
		AssetPatch patch = (UnityEngine.Application.isPlaying ? Manager<AssetPatchingManager>.Current.GetPatch(assetInfo.Id) : null);
		return LoadDataAtPath<T>(GetAssetPath(assetInfo, name, extension), patch);
	}

	/// <summary>
	/// canBeNull only covers a missing file; a file that exists must still deserialize to a
	/// non-null T.
	/// </summary>
	public static T LoadDataAtPath<T>(string path, AssetPatch patch, bool canBeNull = false)
	{
		if (!File.Exists(path))
		{
			if (canBeNull)
				return default;
			throw new AssetMalformedException($"Trying to load non-existent asset data: {path}.");
		}

		// Round-trips the file through T and writes it back, so it is re-serialized with the
		// current settings before it is parsed below.
		if (UnityEngine.Application.isPlaying && DebugSettings.OverwriteAssets && Helper.IsPathInsideContentDirectory(path))
			OverwriteAsset<T>(path);

		// Parsing into a JObject first lets patch commands edit the raw tree before it is
		// converted to T.
		JObject asset = JObject.Parse(File.ReadAllText(path));
		TryPatch(asset, patch, path);
		T deserializedObject = asset.ToObject<T>(_serializer);
		ThrowIfDeserializedObjectIsNull(deserializedObject, path);
		return deserializedObject;
	}

	public static T LoadDataAtPath<T>(string path, bool canBeNull = false)
	{
		return LoadDataAtPath<T>(path, null, canBeNull);
	}

	public static void OverwriteAsset<T>(string path)
	{
		var obj = JsonConvert.DeserializeObject<T>(File.ReadAllText(path), _settings);
		ThrowIfDeserializedObjectIsNull(obj, path);
		SaveDataToPath(path, obj);
	}

	public static void SaveData(object data, AssetInfo assetInfo, string name = null, string extension = null)
	{
		SaveDataToPath(GetAssetPath(assetInfo, name, extension), data);
	}

	public static void SaveDataToPath(string path, object data)
	{
		File.WriteAllText(path, SerializeData(data));
	}

	public static void SaveMeta(object data, AssetInfo assetInfo)
	{
		SaveDataToPath(assetInfo.FilePath + ".meta", data);
	}

	public static string SerializeData(object data)
	{
		return JsonConvert.SerializeObject(data, _settings);
	}

	public static T TryLoadMeta<T>(AssetInfo assetInfo)
	{
		return LoadDataAtPath<T>(assetInfo.FilePath + ".meta", canBeNull: true);
	}

	protected static string GetAssetPath(AssetInfo assetInfo, string name = null, string extension = null)
	{
		// For Name "Sword" and Extension "json" with no overrides, this gives DirectoryPath joined
		// with "Sword.json".
		return Path.Combine(assetInfo.DirectoryPath, (name ?? assetInfo.Name) + "." + (extension ?? assetInfo.Extension));
	}

	private static void ThrowIfDeserializedObjectIsNull<T>(T deserializedObject, string path)
	{
		if (deserializedObject == null)
		{
			throw new AssetMalformedException("Asset contents can't be null, should be empty object instead: " + path + ".");
		}
	}

	private static void TryPatch(JObject asset, AssetPatch patch, string path)
	{
		// An empty patch returns here, so no ".patched.json" dump is written for it.
		if (patch == null || patch.Commands.Count == 0)
			return;

		// Commands run in list order on the same tree, so each one sees earlier edits; the first
		// failure stops the loop.
		foreach (var command in patch.Commands)
		{
			try
			{
				command.Apply(asset);
			}
			catch (Exception exception)
			{
				// The error is attributed to the asset and line info of the failing command, while
				// the message names the target asset's URI.
				AssetInfo assetInfo = Manager<AssetLibrary>.Current.GetAssetInfo(command.AssetId);
				string assetUri = Manager<AssetLibrary>.Current.GetAssetUri(patch.TargetAssetId);
				string message = $"Failed to patch {StringHelper.Boldify(assetUri)}:\n{exception.Message}";
				throw new AssetLoadException(assetInfo, new Exception(message), command.LineInfo);
			}
		}

		if (UnityEngine.Application.isPlaying && DebugSettings.WritePatchedAssets)
		{
			// Written only after every command succeeds, e.g. "a.json" produces
			// "a.json.patched.json".
			SaveDataToPath(path + ".patched.json", asset);
		}
	}
}
