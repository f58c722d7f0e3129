/*
 * Holds game-wide static settings that other scripts read. These include tag strings used with
 * CompareTag, store page paths, random share texts, and tuning numbers for driving, collisions,
 * traffic spawning, engine audio and NOS. They are plain static fields, so a change made at
 * runtime by any script is seen by every reader. GetKadoPoinAchievementID maps a fixed set of
 * point thresholds to achievement identifiers.
 */
using System;
using UnityEngine;

public class GameParam : MonoBehaviour
{
	public static string GAME_VERSION = "Version : 0.1.54 Bundle 11  ";

	public static string TAG_EDITOR = "EditorOnly";
	/// <summary>
	/// GetRandomNearGridPost rejects any ground hit whose collider carries this tag, so random
	/// positions never land on buildings.
	/// </summary>
	public static string TAG_BUILDING = "Tag_Building";

	public static string TAG_PLAYER = "Player";
	public static string TAG_CHASER = "Tag_Chaser";
	/// <summary>
	/// Building holders load their mesh when a collider with this tag enters and pool it when that
	/// collider leaves. Items hide themselves when it leaves.
	/// </summary>
	public static string TAG_MAP_SCANNER = "Tag_Scanner";
	public static string TAG_TRAFFIC = "Tag_Traffic";
	public static string TAG_OBSTACLE = "Tag_Obstacle";

	public static string Android_Store_Path = "https://play.google.com/store/apps/details?id=com.example.madtaxi";
	public static string IOS_Store_Path = "https://itunes.apple.com/us/app/mad-taxi/id0000000000?ls=1&mt=8";
	public static string MoreGames_Android_Path = "https://play.google.com/store/apps/developer?id=ExampleStudio";
	public static string MoreGames_IOS_Path = "https://itunes.apple.com/us/developer/example-studio/id000000000";

	/// <summary>
	/// Returns the Android path on every platform; nothing shown reads the iOS path.
	/// </summary>
	public static string MoreGamesUrl { get { return MoreGames_Android_Path; } }

	public static string[] TitleList = new string[4] {
		"Another day in the city",
		"Traffic is not the reason for late",
		"Crazy taxi driver save the day",
		"New flavour for transportation"
	};
	/// <summary>
	/// The integer Random.Range excludes the upper bound, so four titles give an index from 0 to 3.
	/// </summary>
	public static string Bullshot_RandomTitle {
		get {
			int index = UnityEngine.Random.Range (0, TitleList.Length);
			return TitleList [index];
		}
	}

	public static string[] CommentList = new string[7] {
		"Crazy as hell, but I arrive on time",
		"Arrived just in seconds",
		"I can't belive this mad driver!!",
		"Wheeereee am I....?",
		"This guy master the art of driving!",
		"WHAT A RIIIDEEEE~",
		"Please guuys, if you meet this driver... GOOD LUCK!!"
	};
	/// <summary>
	/// Same picking rule as the title: seven comments give an index from 0 to 6.
	/// </summary>
	public static string Bullshot_RandomComment {
		get {
			int index = UnityEngine.Random.Range (0, CommentList.Length);
			return CommentList [index];
		}
	}

	public static float CAR_GROUND_RAY_RANGE = 1f;

	/// <summary>
	/// BACK WARD WHEN BUMP INTO BUILDING/OBSTACLE
	/// </summary>
	public static float MIN_SPEED_TO_BACKWARD = 2f;
	public static float BACKWARD_DURATION = 1f;
	public static float BACKWARD_DISTANCE = 1f;

	/// <summary>
	/// GAME PLAY
	/// </summary>
	public static float TIME_CONSTANT = 0.4f;
	public static float FARE_CONSTANT = 0.1f;

	/// <summary>
	/// ENGINE
	/// </summary>
	public static float MAX_ENGINE_VOLUME = 0.4f;

	/// <summary>
	/// Only the exact threshold values listed below match. Any other value, for example 30 or 0,
	/// falls through the switch and returns string.Empty, so callers must treat an empty result as
	/// no achievement.
	/// </summary>
	public static string GetKadoPoinAchievementID (int value)
	{
		string achID = string.Empty;
		switch (value) {
		case 10:
			achID = "57a7f914d7b851ea779acf56";
			break;
		case 15:
			achID = "57a7fac3d7b851ea779acf59";
			break;
		case 20:
			achID = "57a7fc17d7b851ea779acf5d";
			break;
		case 25:
			achID = "57a7fc53d7b851ea779acf60";
			break;
		case 35:
			achID = "57a7fc7ed7b851ea779acf64";
			break;
		case 50:
			achID = "57a7fd4cd7b851ea779acf67";
			break;
		case 75:
			achID = "57a7fd82d7b851ea779acf6a";
			break;
		case 100:
			achID = "57e4d92dae539a872b3f4b13";
			break;
		case 150:
			achID = "57e4d993ae539a872b3f4b16";
			break;
		case 200:
			achID = "57e4d9f8ae539a872b3f4b19";
			break;
		case 250:
			achID = "57e4da28ae539a872b3f4b1c";
			break;
		case 500:
			achID = "57e4da4aae539a872b3f4b1f";
			break;
		}
		return achID;
	}


	public static float TRAFFIC_SWPAN_MIN_DISTANCE_TO_PLAYER = 10f;
	public static float TRAFFIC_SWPAN_MAX_DISTANCE_TO_PLAYER = 30f;

	public static float UNIVERSAL_MIN_SPEED = 5f;
	public static float UNIVERSAL_MAX_SPEED = 20f;

	public static float MIN_HIT_FORCE = 50f;
	public static float MAX_HIT_FORCE = 300f;
	public static float MIN_HIT_TORQUE = 50f;
	public static float MAX_HIT_TORQUE = 200f;

	/// <summary>
	/// Color32 channels are bytes from 0 to 255, and both colors are fully opaque.
	/// </summary>
	public static Color32 COLOR_ORANGE = new Color32 (255, 164, 0, 255);
	public static Color32 COLOR_DARK_GREY = new Color32 (88, 88, 88, 255);

	/// <summary>
	/// NOS parameter
	/// </summary>
	public static float NOS_DURATION = 1f;
	public static float NOS_CD_TIME = 15f;
}
