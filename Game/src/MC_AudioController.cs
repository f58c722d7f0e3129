/*
 * Turns game audio events into AudioController playback and applies the music and SFX settings.
 * While the component is enabled it listens to CT_Event. Setting changes update category volumes,
 * game audio events start a music track or a one-shot effect, and voice-over events load a clip
 * from Resources and play it on CustomAudio. LastMusicName remembers the most recent track so that
 * turning music back on can restart it.
 */
using System;
using UnityEngine;

public class MC_AudioController : MonoBehaviour
{
	public AudioSource CustomAudio;

	public float vol_music;
	public float vol_sfx;

	public string LastMusicName;
	/// <summary>
	/// Only the gameplay and main menu tracks count here; the editor and result tracks are ignored.
	/// </summary>
	public bool IsMusicPlaying { get { 
			return AudioController.IsPlaying ("MadTaxi") || AudioController.IsPlaying("MainMenu");
		} }


	private bool isSfx = false;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable stops the static events from calling a
	/// disabled or destroyed controller.
	/// </summary>
	void OnEnable () {
		CT_Event.OnChangeSetting_Music_E  += EnableMusic;
		CT_Event.OnChangeSetting_SFX_E += EnableSFX;

		CT_Event.OnGameAudioE += CT_Event_OnGameAudioE;
		CT_Event.OnVoiceOverE += CT_Event_OnVoiceOverE;
	}

	void OnDisable () {
		CT_Event.OnChangeSetting_Music_E -= EnableMusic;
		CT_Event.OnChangeSetting_SFX_E -= EnableSFX;

		CT_Event.OnGameAudioE -= CT_Event_OnGameAudioE;
		CT_Event.OnVoiceOverE -= CT_Event_OnVoiceOverE;
	}

	void Start () {
		// Cleared so that EnableMusic does not try to restart a track before any music event has
		// arrived.
		LastMusicName = null;
	}

	void EnableMusic (bool value)
	{
		if (value) {
			vol_music = 1f;
		} else {
			vol_music = 0f;
		}
		AudioController.SetCategoryVolume ("Music", vol_music);
		// The remembered track is restarted whenever it is not playing, even when music is being
		// switched off; the zero category volume is what keeps it silent then.
		if (!string.IsNullOrEmpty (LastMusicName) && !AudioController.IsPlaying (LastMusicName)) {
			AudioController.PlayMusic (LastMusicName);
		}
	}

	void EnableSFX (bool value)
	{
		if (value) {
			vol_sfx = 1f;
		} else {
			vol_sfx = 0f;
		}
		// CustomAudio is not set through the SFX category, so this flag is what silences
		// voice-overs.
		isSfx = value;
		AudioController.SetCategoryVolume ("SFX", vol_sfx);
	}

	void CT_Event_OnVoiceOverE (VO_CAST cast, VO_GAME_STATE state, string dialog_content)
	{
		// isSfx starts false, so no voice-over plays until an SFX setting event arrives with true.
		if (isSfx) {
            
            // The path is built from the enum names and the dialog string, as "Voice
            // Over/<cast>/<state>/<dialog>". If nothing is found there, the as-cast gives null and
            // the source ends up with no clip.
            AudioClip voiceOver = Resources.Load("Voice Over/" + cast + "/" + state + "/" + dialog_content) as AudioClip;
			CustomAudio.Stop ();
			CustomAudio.clip = voiceOver;
			CustomAudio.Play ();
		}
	}

	void OldVoiceSound (string vo_type, string pic_name, PASSENGER_EMOTION emotion)
	{
		AudioObject audioObject = AudioController.Play (vo_type);

		string my_message = "audio_msg";

		try {
			my_message = audioObject.name;
			my_message = my_message.Replace ("AudioObject:vo_", string.Empty);
			my_message = my_message.Replace ("_", " ");
			my_message = my_message.ToLowerInvariant ();
		} catch (Exception) {
		}
	}

	void CT_Event_OnGameAudioE (GameAudioTypes audio_type)
	{
		switch (audio_type) {
		case GameAudioTypes.MUSIC_EDITOR:
			LastMusicName = "BuildMode";
			AudioController.PlayMusic (LastMusicName);
			break;
		case GameAudioTypes.MUSIC_MAIN_MENU:
			// The menu, gameplay and result tracks return early when already playing, so repeated
			// events do not call PlayMusic again. The editor case above calls it every time.
			if (AudioController.IsPlaying ("MainMenu"))
				return;
			LastMusicName = "MainMenu";
			AudioController.PlayMusic (LastMusicName);
			break;
		case GameAudioTypes.MUSIC_GAMEPLAY:
			if (AudioController.IsPlaying ("MadTaxi"))
				return;
			LastMusicName = "MadTaxi";
			AudioController.PlayMusic (LastMusicName);
			break;
		case GameAudioTypes.MUSIC_RESULT:
			if (AudioController.IsPlaying ("ResultScreen"))
				return;
			LastMusicName = "ResultScreen";
			AudioController.PlayMusic (LastMusicName);
			break;
		case GameAudioTypes.SFX_COUNT_DOWN:
			AudioController.Play ("CountDown");
			break;
		case GameAudioTypes.SFX_COUNT_GO:
			AudioController.Play ("CountGo");
			break;
		case GameAudioTypes.SFX_SPLASH_FENTAZA:
			AudioController.Play ("SplashFentaza");
			break;
		// A near miss plays its own effect and also the money pickup sound.
		case GameAudioTypes.SFX_NEAR_MISS:
			AudioController.Play ("NearMiss");
			AudioController.Play ("GetMoney");
			break;
		case GameAudioTypes.SFX_COLLIDE_CAR:
			AudioController.Play ("Collide_Car");
			break;
		case GameAudioTypes.SFX_COLLIDE_BUILDING:
			AudioController.Play ("Collide_Building");
			break;
		// Trees reuse the building collision sound, and gold below reuses the money sound.
		case GameAudioTypes.SFX_COLLIDE_TREE:
			AudioController.Play ("Collide_Building");
			break;
		case GameAudioTypes.SFX_GET_MONEY:
			AudioController.Play ("GetMoney");
			break;
		case GameAudioTypes.SFX_GET_GOLD:
			AudioController.Play ("GetMoney");
			break;
		case GameAudioTypes.SFX_FIRST_ACCEL:
			AudioController.Play ("FirstAccel");
			break;
		case GameAudioTypes.SFX_NOS:
			AudioController.Play ("NOS");
			break;
		case GameAudioTypes.SFX_BUTTON_01:
			AudioController.Play ("ButtonClick01");
			break;
		case GameAudioTypes.SFX_BUTTON_02:
			AudioController.Play ("ButtonClick02");
			break;
		default:
			break;
		}
	}
}
