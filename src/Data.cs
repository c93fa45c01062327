using UnityEngine;

/// <summary>
/// The saved game: loaded from PlayerPrefs when first used, saved on every change.
/// </summary>
public class Data
{
	public const int YES = 1;
	public const int NO = 0;
	public const int LEVEL_MAX = 8;
	public const int POWER_MAX = 50;
	public const int ENEMY_HP_MAX = 100;
	
	// A build setting: false opens the market:// store pages.
	public static bool amazon = false;
	
	public static int level = PlayerPrefs.GetInt("LEVEL", 1);
	public static int exp = PlayerPrefs.GetInt("EXP");
	public static int alpaka_type = PlayerPrefs.GetInt("ALPAKA_TYPE");
	public static int power = PlayerPrefs.GetInt("POWER");
	public static int enemy_hp = PlayerPrefs.GetInt("ENEMY_HP", ENEMY_HP_MAX);
	public static int enemy_enable = PlayerPrefs.GetInt("ENEMY_ENABLE");
	public static int ending_now = PlayerPrefs.GetInt("ENDING_NOW");
	public static int[] ending_enabled = { PlayerPrefs.GetInt("ENDING_0"), PlayerPrefs.GetInt("ENDING_1"), PlayerPrefs.GetInt("ENDING_2"), PlayerPrefs.GetInt("ENDING_3") };
	public static int volume_off = PlayerPrefs.GetInt("VOLUME_OFF");
	public static int review_no = PlayerPrefs.GetInt("REVIEW_NO");
	public static int game_turn = PlayerPrefs.GetInt("GAME_TURN");
	
	public static void Save()
	{
		PlayerPrefs.SetInt("LEVEL", level);
		PlayerPrefs.SetInt("EXP", exp);
		PlayerPrefs.SetInt("ALPAKA_TYPE", alpaka_type);
		PlayerPrefs.SetInt("POWER", power);
		PlayerPrefs.SetInt("ENEMY_HP", enemy_hp);
		PlayerPrefs.SetInt("ENEMY_ENABLE", enemy_enable);
		PlayerPrefs.SetInt("ENDING_NOW", ending_now);
		for(int i = 0; i < ending_enabled.Length; i++)
		{
			PlayerPrefs.SetInt("ENDING_" + i, ending_enabled[i]);
		}
		PlayerPrefs.SetInt("VOLUME_OFF", volume_off);
		PlayerPrefs.SetInt("REVIEW_NO", review_no);
		PlayerPrefs.SetInt("GAME_TURN", game_turn);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The exp that fills the current level.
	/// </summary>
	public static int GetNextExp()
	{
		return level * 50;
	}
	
	public static void EndingNow()
	{
		ending_now = YES;
		Save();
	}
	
	public static void EndingEnable(int n)
	{
		ending_enabled[n] = YES;
		Save();
		GuiResources.ending_per_num.SetNumber(GetEndingPer(), false);
	}
	
	public static void ChangeAlpaka(int type)
	{
		alpaka_type = type;
		Save();
	}
	
	public static void RefuseReview()
	{
		review_no = YES;
		Save();
	}
	
	public static void EnemyEnable()
	{
		enemy_enable = YES;
		enemy_hp = ENEMY_HP_MAX;
		power = 0;
		Save();
	}
	
	/// <summary>
	/// Returns true when the game is now muted.
	/// </summary>
	public static bool ChangeVolume()
	{
		volume_off = (volume_off == YES) ? NO : YES;
		Save();
		return volume_off == YES;
	}
	
	/// <summary>
	/// A new game; the endings seen, the volume and the review answer stay.
	/// </summary>
	public static void GameRetry()
	{
		level = 1;
		exp = 0;
		alpaka_type = 0;
		power = 0;
		enemy_enable = NO;
		enemy_hp = ENEMY_HP_MAX;
		ending_now = NO;
		game_turn++;
		Save();
	}
	
	/// <summary>
	/// The share of the endings seen, in percent.
	/// </summary>
	public static int GetEndingPer()
	{
		return System.Array.FindAll(ending_enabled, e => e == YES).Length * 100 / ending_enabled.Length;
	}
	
	public static string GetTweetStr()
	{
		return "My alpaca is level " + level + " and I have seen " + GetEndingPer() + "% of the endings!";
	}
}
