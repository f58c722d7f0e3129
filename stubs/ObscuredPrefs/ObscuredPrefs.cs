// Stands in for Anti-Cheat Toolkit's ObscuredPrefs (encrypted player prefs): plain strings kept as JSON in
// Path.Combine(EnginePlayer.DataPath, "prefs.json"), written on every change; re-read when the folder or the file changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// This stub offers only string values; Anti-Cheat Toolkit's ObscuredPrefs also stores ints,
	/// floats, bools and other types, and encrypts them into PlayerPrefs rather than keeping them
	/// in a file of its own.
	/// </summary>
	public static class ObscuredPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static bool loaded;
		static string loadedPath;
		static DateTime loadedStamp;
		static long loadedLength;

		static ObscuredPrefs() { EnginePlayer.Resetting += Reload; }

		public static void SetString(string key, string value)
		{
			Sync();
			values[key] = value;
			Write();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			Sync();
			return values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			Sync();
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Sync();
			values.Clear();
			Write();
		}

		public static void Save()
		{
			Sync();
			Write();
		}

		// A program restart: the next call reads the file again.
		static void Reload() { loaded = false; }

		// No data folder set: the values live in memory only.
		static string FilePath
		{
			get { return string.IsNullOrEmpty(EnginePlayer.DataPath) ? null : Path.Combine(EnginePlayer.DataPath, "prefs.json"); }
		}

		static void Stamp(string path, out DateTime stamp, out long length)
		{
			FileInfo info = path == null ? null : new FileInfo(path);
			stamp = info != null && info.Exists ? info.LastWriteTimeUtc : DateTime.MinValue;
			length = info != null && info.Exists ? info.Length : -1;
		}

		static void Sync()
		{
			string path = FilePath;
			Stamp(path, out DateTime stamp, out long length);
			if (loaded && path == loadedPath && stamp == loadedStamp && length == loadedLength) return;
			values = new Dictionary<string, string>();
			if (length >= 0) {
				try {
					values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? values;
				} catch (JsonException e) {
					Debug.LogWarning("ObscuredPrefs: " + path + " could not be read, starting empty: " + e.Message);
				}
			}
			loaded = true;
			loadedPath = path;
			loadedStamp = stamp;
			loadedLength = length;
		}

		static void Write()
		{
			string path = FilePath;
			if (path == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			string temp = path + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(values));
			File.Move(temp, path, true);
			Stamp(path, out loadedStamp, out loadedLength);
			loadedPath = path;
		}
	}
}
