/*
 * Holds the PlayerPrefs key names shared by the game's scripts, so that every reader and writer of
 * a setting uses the same string.
 */
using UnityEngine;

public  class DatasProfile
{
	/// <summary>
	/// Both are read as ints where 0 means on; an unset key reads 0, so both default to on.
	/// </summary>
	public static readonly string SOUND_MUTE = "sound_mute";
	public static readonly string MUSIC_MUTE = "music_mute";
	
	/// <summary>
	/// Each mode has best, current and last-write keys. GUIGameOver shows the current running or
	/// roof distance together with the current splatter count.
	/// </summary>
	public static readonly string RUNNING_DISTANCE_BEST = "running_distance_best";
	public static readonly string RUNNING_DISTANCE_CURENT = "running_distance_curent";
	public static readonly string RUNNING_DISTANCE_LAST_WRITE = "running_distance_last_write";
	
	public static readonly string SPLATTE_COUNT_BEST = "splatte_count_best";
	public static readonly string SPLATTE_COUNT_CURENT = "splatte_count_curent";
	public static readonly string SPLATTE_COUNT_LAST_WRITE = "splatte_count_last_write";

	public static readonly string ROOF_DISTANCE_BEST = "roof_distance_best";
	public static readonly string ROOF_DISTANCE_CURENT = "roof_distance_curent";
	public static readonly string ROOF_DISTANCE_LAST_WRITE = "roof_distance_last_write";
	
	/// <summary>
	/// 0 shows the normal joystick texture, 1 the flipped one.
	/// </summary>
	public static readonly string FLIP_VIRTUAL_CONTROL = "flip_virtual_control";
	
	public static readonly string USER_NAME = "user_name";
	public static readonly string LAST_LIST_SELECTED = "last_list_selected";
	
	/// <summary>
	/// Keys for accumulated play statistics per mode.
	/// </summary>
	public static readonly string STAT_TIME_PLAY_RUNNER = "stat_time_play_runner";
	public static readonly string STAT_TIME_PLAY_SPLATER = "stat_time_play_splater";
	public static readonly string STAT_YOU_KILL_COUNT = "stat_you_kill_count";
	public static readonly string STAT_RUNNER_DISTANCE = "stat_runner_distance";
	public static readonly string STAT_SPLATER_KILL = "stat_splater_kill";
	public static readonly string STAT_ROOF_DISTANCE = "stat_roof_distance";
}
