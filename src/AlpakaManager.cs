using System.Collections;
using UnityEngine;

/// <summary>
/// Feeds the animal, levels it up, runs the enemy fight and offers the reward video. The scene gives it
/// GameMain and the enemy.
/// </summary>
public class AlpakaManager : MonoBehaviour
{
	public GameMain game;
	public Enemy enemy;
	
	public bool food_enabled;
	
	// Set while a reward offer is open; cleared when it closes.
	public bool check_reward;
	
	public virtual void Run()
	{
		StartCoroutine(OfferReward());
	}
	
	/// <summary>
	/// After a while of play, with no offer open, opens one.
	/// </summary>
	public virtual IEnumerator OfferReward()
	{
		while(true)
		{
			yield return new WaitForSeconds(20);
			if(!check_reward)
			{
				check_reward = true;
				game.reward_icon_enabled = true;
			}
		}
	}
	
	public virtual void FoodAlpakaEnable(bool enabled)
	{
		food_enabled = enabled;
	}
	
	/// <summary>
	/// A press or hold on the animal, or on the enemy during a fight.
	/// </summary>
	public virtual void TouchFoodAlpaka(GameObject obj)
	{
		if(!food_enabled || game.no_mix)
		{
			return;
		}
		
		if((Data.enemy_enable == Data.YES) && (Data.enemy_hp > 0))
		{
			if(obj.name == "alpaka")
			{
				Data.power = System.Math.Min(Data.power + 1, Data.POWER_MAX);
				game.PlayMix();
			}
			else if((obj.name == "enemy") && (Data.power > 0))
			{
				Data.enemy_hp = System.Math.Max(Data.enemy_hp - Data.power, 0);
				Data.power = 0;
				game.PlayAttack();
			}
			Data.Save();
			GuiResources.power_gauge.SetNextValue(Data.power, true);
			GuiResources.enemy_gauge.SetNextValue(Data.enemy_hp, true);
		}
		else if(obj.name == "alpaka")
		{
			Data.exp++;
			game.PlayMix();
			UpdateExp(false);
		}
	}
	
	/// <summary>
	/// The energy gauge and number follow exp; a full level asks the first query at level 3 of type 0
	/// until it is answered, else it gives the next level and loads the scene again.
	/// </summary>
	public virtual void UpdateExp(bool answered)
	{
		GuiResources.energy_gauge.SetNextValue(Data.exp, true);
		GuiResources.energy_num.SetNumber(Data.exp, true);
		
		if(Data.exp < Data.GetNextExp())
		{
			Data.Save();
		}
		else if((Data.level == 3) && (Data.alpaka_type == 0) && !answered)
		{
			game.StartCoroutine(game.ShowFirstQuery());
		}
		else
		{
			Data.level++;
			Data.exp = 0;
			Data.Save();
			Application.LoadLevel("Main");
		}
	}
	
	/// <summary>
	/// True while an offer is open and the animal can still be fed.
	/// </summary>
	public virtual bool ChkVideoReward()
	{
		return check_reward && food_enabled && !game.no_mix && (Data.level < Data.LEVEL_MAX - 1);
	}
	
	/// <summary>
	/// Closes the offer; when check_reward is still set, the video was watched and its reward is given:
	/// half a level's exp, up to the next level.
	/// </summary>
	public virtual void ShowVideoReward()
	{
		game.reward_icon_enabled = false;
		if(check_reward)
		{
			check_reward = false;
			Data.exp = System.Math.Min(Data.exp + Data.GetNextExp() / 2, Data.GetNextExp());
			UpdateExp(false);
		}
	}
}
