/*
 * Static fields hold the game's pictures, each fetched by Load under "texture/". The main screen's
 * pictures load when the class is first used. The rest stay null until their Start call runs, so
 * Enemy.Appear needs StartEnemyAlpaka first. query holds one of three pictures at a time, and
 * StopQuery clears it.
 */
using UnityEngine;

/// <summary>
/// The game's pictures; the main screen's are loaded with the class, the others by their Start calls.
/// </summary>
public class Textures
{
	public static Texture2D energy_str = Load("energy_str");
	public static Texture2D icon_status = Load("icon_status");
	public static Texture2D tweet = Load("tweet");
	public static Texture2D icon_volume = Load("icon_volume");
	public static Texture2D reward_icon = Load("reward_icon");
	public static Texture2D reward_prompt = Load("reward_prompt");
	public static Texture2D icon_retry = Load("icon_retry");
	public static Texture2D ending_per = Load("ending_per");
	public static Texture2D icon_review = Load("icon_review");
	public static Texture2D review_desc = Load("review_desc");
	public static Texture2D icon_giraffe = Load("icon_giraffe");
	public static Texture2D giraffe_desc = Load("giraffe_desc");
	public static Texture2D game_desc, power_str, enemy_str, query;
	public static Texture2D[] enemy_alpaka;
	
	public static Texture2D Load(string name)
	{
		// The as cast yields null when the path gives something other than a Texture2D, such as a
		// registered prefab.
		return Resources.Load("texture/" + name) as Texture2D;
	}
	
	public static void GameFirst()
	{
		game_desc = Load("game_desc");
	}
	
	public static void StartEnemyFight()
	{
		power_str = Load("power_str");
		enemy_str = Load("enemy_str");
	}
	
	/// <summary>
	/// The enemy's animation frames.
	/// </summary>
	public static void StartEnemyAlpaka()
	{
		// Enemy cycles through these two frames in order, wrapping with the array's length.
		enemy_alpaka = new Texture2D[] { Load("enemy_0"), Load("enemy_1") };
	}
	
	public static void StartRetryQuery()
	{
		query = Load("query_retry");
	}
	
	public static void StartFirstQuery()
	{
		query = Load("query_first");
	}
	
	public static void StartLastQuery()
	{
		query = Load("query_last");
	}
	
	public static void StopQuery()
	{
		query = null;
	}
}
