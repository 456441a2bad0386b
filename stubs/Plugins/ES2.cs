// Stand-in for Easy Save 2: each settings file name is one JSON file in the data folder holding a tag -> value map (no encryption).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

public class ES2Settings
{
	public enum ES2FileMode { AppFolder, PersistentDataPath }

	public string filename;
	/// <summary>
	/// encrypt, encryptionPassword and fileMode are never read here: every file is plain JSON under
	/// Engine.DataFolder, whereas Easy Save 2 encrypts the saved data when encrypt is set.
	/// </summary>
	public bool encrypt;
	public string encryptionPassword = "";
	public ES2FileMode fileMode = ES2FileMode.AppFolder;

	public ES2Settings(string filename) { this.filename = filename; }
}

public static class ES2
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new Vector3Json() } };

	public static void Save<T>(T value, string tag, ES2Settings settings) { Write(value, value == null ? typeof(T) : value.GetType(), tag, settings); }
	public static void Save<T>(List<T> value, string tag, ES2Settings settings) { Write(value, typeof(List<T>), tag, settings); }
	public static void Save<K, V>(Dictionary<K, V> value, string tag, ES2Settings settings) { Write(value, typeof(Dictionary<K, V>), tag, settings); }

	/// <summary>Throws when the file or the tag is missing.</summary>
	public static T Load<T>(string tag, ES2Settings settings)
	{
		JsonNode node;
		if (!Read(settings).TryGetPropertyValue(tag, out node)) throw new Exception("ES2: no tag '" + tag + "' in " + PathOf(settings));
		return node.Deserialize<T>(options);
	}
	public static List<T> LoadList<T>(string tag, ES2Settings settings) { return Load<List<T>>(tag, settings); }
	public static Dictionary<K, V> LoadDictionary<K, V>(string tag, ES2Settings settings) { return Load<Dictionary<K, V>>(tag, settings); }

	static string PathOf(ES2Settings settings) { return Path.Combine(StandIn.Engine.DataFolder, settings.filename); }

	static JsonObject Read(ES2Settings settings)
	{
		string path = PathOf(settings);
		if (!File.Exists(path)) throw new FileNotFoundException("ES2: no file " + path);
		return JsonNode.Parse(File.ReadAllText(path)).AsObject();
	}

	static void Write(object value, Type type, string tag, ES2Settings settings)
	{
		string path = PathOf(settings);
		JsonObject all = File.Exists(path) ? Read(settings) : new JsonObject();
		all[tag] = JsonSerializer.SerializeToNode(value, type, options);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, all.ToJsonString());
	}

	class Vector3Json : JsonConverter<Vector3>
	{
		public override Vector3 Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o)
		{
			JsonElement e = JsonDocument.ParseValue(ref r).RootElement;
			return new Vector3(e.GetProperty("x").GetSingle(), e.GetProperty("y").GetSingle(), e.GetProperty("z").GetSingle());
		}
		public override void Write(Utf8JsonWriter w, Vector3 v, JsonSerializerOptions o)
		{
			w.WriteStartObject(); w.WriteNumber("x", v.x); w.WriteNumber("y", v.y); w.WriteNumber("z", v.z); w.WriteEndObject();
		}
	}
}
