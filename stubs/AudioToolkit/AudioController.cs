// Stands in for the Audio Toolkit's AudioController (sound output is a device): it keeps which music plays and the category
// volumes, and prints each sound it plays. As in the game's setup, music plays in category "Music", other sounds in "SFX".
using System.Collections.Generic;
using UnityEngine;

public class AudioController
{
	static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	static AudioController() { EnginePlayer.Resetting += Clear; }

	// The music track playing now, or null.
	public static string MusicPlaying { get; private set; }

	public static float GetCategoryVolume(string category)
	{
		return categoryVolumes.TryGetValue(category, out float volume) ? volume : 1f;
	}

	public static void SetCategoryVolume(string category, float volume)
	{
		categoryVolumes[category] = volume;
	}

	// A one-shot sound: printed, and over at once.
	public static AudioObject Play(string audioID)
	{
		Debug.Log("[Audio] play " + audioID + " (SFX volume " + GetCategoryVolume("SFX") + ")");
		return new AudioObject(audioID);
	}

	// Replaces the music playing; it keeps playing (also at volume 0) until other music starts.
	public static AudioObject PlayMusic(string audioID)
	{
		MusicPlaying = audioID;
		Debug.Log("[Audio] music " + audioID + " (Music volume " + GetCategoryVolume("Music") + ")");
		return new AudioObject(audioID);
	}

	public static bool IsPlaying(string audioID)
	{
		return audioID != null && audioID == MusicPlaying;
	}

	// A program restart: no music, default volumes.
	static void Clear()
	{
		MusicPlaying = null;
		categoryVolumes.Clear();
	}
}
