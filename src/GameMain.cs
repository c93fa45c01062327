/*
 * Runs the main game scene from the shared Data state. Start builds the display from that state:
 * the enemy, a one-time intro dialog, the music, any level-based ending or query, and the camera
 * zoom. Update hands each frame's input either to whichever dialog is open or to TouchEvent.
 * TouchEvent hit-tests the on-screen buttons when the touch is released, and raycasts the animals
 * while it is pressed or held. The flags TOUCH_RETRY, SHOW_FIRST_QUERY, SHOW_LAST_QUERY, the
 * dialog flags and book are shared between TouchEvent, the query coroutines and OnGUI, which draws
 * the HUD from the same flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameMain : GameAbstruct
{
	// for Game State.
	public bool running;
	
	public AlpakaManager alpaka_manager;
	
	public Manager m;
	
	public AudioClip clip_attack;
	public AudioClip clip_mix;
	
	public GameObject bgm;
	
	public Book book;
	
	public bool ENDING;
	public Ending ending;
	public bool ending_desc;
	
	/// <summary>
	/// Counts touches on a query's yes or no button; an answer takes effect only on the second
	/// touch, and the count goes back to zero when one does.
	/// </summary>
	public int touch_count;
	
	public bool TOUCH_RETRY;
	public bool SHOW_FIRST_QUERY;
	public bool SHOW_LAST_QUERY;
	/// <summary>
	/// True while a query's screen is darkening; it stops a second query from starting and blocks
	/// touches on the animals until the query can be answered.
	/// </summary>
	public bool query_wait;
	
	public GameObject back;
	
	public AudioClip bgm_2;
	
	public bool no_mix;
	
	public bool retry_touched;
	public bool review_desc;
	public int[] review_click_count = new int[3];
	public bool giraffe_touched;
	public bool giraffe_desc;
	/// <summary>
	/// Tapping the reward icon clears this flag and sets reward_prompt_enabled, so the icon stays
	/// hidden until this flag is set true again.
	/// </summary>
	public bool reward_icon_enabled;
	public bool reward_prompt_enabled;
	
	// Use this for initialization
	public virtual void Start () 
	{
		if(Data.enemy_enable == Data.YES)
		{
			Textures.StartEnemyAlpaka();
		}
		
		Resume(true);
		
		// The key reads zero until it is first saved, so the intro dialog is shown only once.
		if(PlayerPrefs.GetInt("GAME_FIRST") == 0)
		{
			Textures.GameFirst();
			
			GuiResources.game_desc.ShowDialog(12);
			
			PlayerPrefs.SetInt("GAME_FIRST", 9999);
			PlayerPrefs.Save();
		}
		
		WebMediator.Install();
		
		// Type 0 keeps the current music clip; any other type switches to bgm_2 before fading in.
		if(Data.alpaka_type == 0)
		{
			StartCoroutine(PlayBGM());
		}
		else
		{
			ChangeBGM();
		}
		
		// At level 6, while either of the first two endings is still locked, the current type's
		// ending is marked. Once both are unlocked, the last query is offered if this type's final
		// ending is already unlocked. Otherwise the enemy appears, provided its hp is not zero.
		if(Data.level == 6)
		{
			if(Data.alpaka_type == 0)
			{
				if((Data.ending_enabled[0] != Data.YES) || (Data.ending_enabled[1] != Data.YES))
				{
					Data.EndingNow();
					Data.EndingEnable(0);
				}
				else if(Data.ending_enabled[2] == Data.YES)
				{
					if((Data.ending_now == Data.NO) && (Data.enemy_enable == Data.NO))
					{
						StartCoroutine(ShowLastQuery());
					}
				}
				else if((Data.ending_now == Data.NO) && (Data.enemy_enable == Data.NO) && (Data.enemy_hp != 0))
				{
					Data.EnemyEnable();
					SetEnemyGauge();
					alpaka_manager.enemy.Appear();
				}
			}
			else if(Data.alpaka_type == 1)
			{
				if((Data.ending_enabled[0] != Data.YES) || (Data.ending_enabled[1] != Data.YES))
				{
					Data.EndingNow();
					Data.EndingEnable(1);
				}
				else if(Data.ending_enabled[3] == Data.YES)
				{
					if((Data.ending_now == Data.NO) && (Data.enemy_enable == Data.NO))
					{
						StartCoroutine(ShowLastQuery());
					}
				}
				else if((Data.ending_now == Data.NO) && (Data.enemy_enable == Data.NO) && (Data.enemy_hp != 0))
				{
					Data.EnemyEnable();
					SetEnemyGauge();
					alpaka_manager.enemy.Appear();
				}
			}
		}
		else if(Data.level == 7)
		{	
			if(Data.alpaka_type == 0)
			{
				Data.EndingNow();
				Data.EndingEnable(2);
			}
			else if(Data.alpaka_type == 1)
			{
				Data.EndingNow();
				Data.EndingEnable(3);	
			}
		}
		
		if(Data.ending_now == Data.YES)
		{
			no_mix = true;
		}
		
		// Type 1 zooms the orthographic camera out one unit per level above 4. For example, level
		// 6 runs i = 4 and 5 and adds 2; at level 4 or below nothing changes.
		if(Data.alpaka_type == 1)
		{
			for(int i = 4; i < Data.level; i++)
			{
				Camera.main.orthographicSize += 1;
			}
		}
	}
	
	/// <summary>
	/// With first set to true, this builds the HUD from Data: the energy gauge and number, and the
	/// gauges plus a running enemy if one is active; it then starts the alpacas. Every call clears
	/// book and sets running, so Update handles input again.
	/// </summary>
	public virtual void Resume(bool first)
	{
		if(first)
		{
			GuiResources.StartMain();
			
			GuiResources.SetEnergyGauge(Data.exp, Data.GetNextExp());
			GuiResources.energy_gauge.SetNextValue(Data.exp, false);
						
			GuiResources.energy_num.SetNumber(Data.exp, false);
						
			if(Data.enemy_enable == Data.YES)
			{
				SetEnemyGauge();
				Debug.Log(Data.enemy_hp);
				GuiResources.enemy_gauge.SetNextValue(Data.enemy_hp, true);
				GuiResources.power_gauge.SetNextValue(Data.power, true);
				alpaka_manager.enemy.Appear();
				alpaka_manager.enemy.Run();
			}
			
			alpaka_manager.Run();
			alpaka_manager.FoodAlpakaEnable(true);
		}

		// for Book
		book = null;
		
		// Game state.
		running = true;
	}
	
	public virtual void Update () 
	{
		// All input is ignored while running is false, for example while the book is open.
		if(!running)
		{
			return;
		}
		
		// Open dialogs take all input in this order: review, then giraffe, then the reward prompt;
		// TouchEvent runs only when none of them is open.
		if(review_desc)
		{
			TouchedReviewInfo();
			return;
		}
		
		if(giraffe_desc)
		{
			TouchedGiraffeInfo();
			return;
		}
		
		if(reward_prompt_enabled)
		{
			TouchedRewardPrompt();
			return;
		}
		
		// A new coroutine starts every frame; TouchEvent finishes in one frame unless it waits for
		// the share's screenshot or before the retry's quit.
		StartCoroutine(TouchEvent());
	}
	
	/// <summary>
	/// Loads the enemy textures and creates the power and enemy gauges at their current values out
	/// of their maximum values.
	/// </summary>
	public virtual void SetEnemyGauge()
	{
		Textures.StartEnemyAlpaka();
		Textures.StartEnemyFight();
				
		GuiResources.StartPowerGauge(Data.power, Data.POWER_MAX);
		GuiResources.power_gauge.SetNextValue(Data.power, false);
						
		GuiResources.StartEnemyGauge(Data.enemy_hp, Data.ENEMY_HP_MAX);
		GuiResources.enemy_gauge.SetNextValue(Data.enemy_hp, false);
	}

	public virtual IEnumerator TouchEvent() 
	{
		// No touches are handled while an ending plays; EndingReturn clears ENDING.
		if(ENDING)
		{
			yield break;
		}
	
		Vector3 pos;
	
		// Buttons react on release. GUI rects count y from the top while the mouse counts from the
		// bottom, so y is flipped here.
		if(Input.GetMouseButtonUp(0)) 
		{
			pos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

			if(GuiResources.icon_status.rect.Contains(pos))
			{
				// Setting book hides the top icons in OnGUI, and running stays false until Resume
				// is called.
				running = false;
				PlayClick();
				
				var book_obj = Instantiate(Resources.Load("prefab/Book")) as GameObject;
				book = book_obj.GetComponent(typeof(Book)) as Book;
				book.Open(this);
				
				yield break;
			}
			
			if(GuiResources.icon_retry.rect.Contains(pos))
			{
				// The retry query opens only after an ending has been reached, which is also the
				// only time OnGUI draws its icon.
				if(Data.ending_now == Data.YES)
				{
					PlayClick();
					
					Textures.StartRetryQuery();
					GuiResources.StartQuery();
					TOUCH_RETRY = true;
				}
				yield break;
			}
			
			if(GuiResources.tweet.rect.Contains(pos))
			{
				PlayClick();
				
				string file = "screenshot.png";
				
				Application.CaptureScreenshot(file);
				// The picture is written at the frame's end, so it is shared in the next frame.
				yield return null;
							
				string path = Application.persistentDataPath + "/" + file;
				
				Debug.Log("ALPACA2 : " + path);
				
				string tweet_str = Data.GetTweetStr();
				
				WebMediator.DoTweet(tweet_str, path);
				
				yield break;
			}
			
			if(GuiResources.icon_volume.rect.Contains(pos))
			{
				PlayClick();
				
				if(Data.ChangeVolume())  // mute
				{
					bgm.audio.Stop();
				}
				else
				{
					// Unmuting fades the music back in from half volume.
					StartCoroutine(PlayBGM());
				}
				yield break;
			}
			
			if(GuiResources.icon_review.rect.Contains(pos))
			{
				// The review icon responds only while CheckReview holds, matching when OnGUI draws
				// it.
				if(CheckReview() == true)
				{
					PlayClick();
					review_desc = true;
				}
				yield break;
			}
			
			// The icon must be inside the touch, a video reward must be available and the icon
			// must be enabled; tapping swaps the icon for the prompt.
			if(GuiResources.reward_icon.rect.Contains(pos) && alpaka_manager.ChkVideoReward() && reward_icon_enabled)
			{
				PlayClick();
				reward_prompt_enabled = true;
				reward_icon_enabled = false;
				yield break;
			}
			
			if(GuiResources.icon_giraffe.rect.Contains(pos))
			{
				PlayClick();
				giraffe_desc = true;
				yield break;
			}

			
			// Both yes and no add to the same touch_count, so one touch on each also reaches two.
			if(TOUCH_RETRY || SHOW_FIRST_QUERY || SHOW_LAST_QUERY)
			{
				if(GuiResources.query_yes.rect.Contains(pos))
				{
					touch_count++;
					
					if(touch_count >= 2)
					{
						PlayClick();
						if(TOUCH_RETRY)
						{
							// GameRetry runs at most once, guarded by retry_touched, and the app
							// quits after a half-second wait.
							TOUCH_RETRY = false;
							touch_count = 0;
						
							Textures.StopQuery();
							
							if(retry_touched == false)
							{
								retry_touched = true;
								Data.GameRetry();
							}
							
							yield return new WaitForSeconds(0.5f);
							Application.Quit();
						}
						else if(SHOW_FIRST_QUERY)
						{
							// Answering yes to the first query sets bgm_2 as the music clip and
							// changes to alpaka type 1. Both answers then update the experience.
							bgm.audio.clip = bgm_2;
							Data.ChangeAlpaka(1);
							touch_count = 0;
							SHOW_FIRST_QUERY = false;
							Textures.StopQuery();
							alpaka_manager.UpdateExp(true);
						}
						else if(SHOW_LAST_QUERY)
						{
							// Answering yes to the last query brings in the enemy with its gauges
							// and brightens the background that ShowLastQuery darkened.
							touch_count = 0;
							SHOW_LAST_QUERY = false;
							Data.EnemyEnable();
							Textures.StopQuery();
							SetEnemyGauge();
							StartCoroutine(LightUp());
							alpaka_manager.enemy.Appear();
						}
					}
				}
				else if(GuiResources.query_no.rect.Contains(pos))
				{
					if(SHOW_FIRST_QUERY || SHOW_LAST_QUERY)
					{
						touch_count++;
						
						if(touch_count >= 2)
						{
							PlayClick();
							if(SHOW_FIRST_QUERY)
							{
								touch_count = 0;
								SHOW_FIRST_QUERY = false;
								Textures.StopQuery();
								alpaka_manager.UpdateExp(true);
							}
							else if(SHOW_LAST_QUERY)
							{
								// Answering no to the last query goes to ending 0 or 1, depending
								// on the alpaka type.
								touch_count = 0;
								SHOW_LAST_QUERY = false;
								Textures.StopQuery();
								
								if(Data.alpaka_type == 0)
								{
									Ending(0);
								}
								else
								{
									Ending(1);
								}
							}
						}
					}
					else
					{
						// The retry query's no closes it on a single touch.
						PlayClick();
						touch_count = 0;
						TOUCH_RETRY = false;
					
						Textures.StopQuery();
					}
				}
			}
		}
		else if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
		{
			// Animal touches count only when no query is shown or pending. The raycast uses
			// unflipped screen coordinates, unlike the GUI rects.
			if((query_wait == false) && (TOUCH_RETRY == false) && (SHOW_FIRST_QUERY == false) && (SHOW_LAST_QUERY == false))
			{
				pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				
				GameObject obj = GetRaycastObj(Camera.main, pos);
				
				if(obj != null)
				{
					// Touches are accepted below the last level, except at level 7 with type 1.
					if(Data.level < (Data.LEVEL_MAX-1))
					{
						if(!((Data.level == 7) && (Data.alpaka_type == 1))) //ALPACA_1_COW
						{
							if(obj.name == "alpaka")
							{
								alpaka_manager.TouchFoodAlpaka(obj);
							}
							else if(obj.name == "enemy")
							{
								// The enemy can be touched only while it is enabled.
								if(Data.enemy_enable == Data.YES)
								{
									alpaka_manager.TouchFoodAlpaka(obj);
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Handles the review dialog on press. Yes opens the store page in Japanese, Spanish or
	/// Portuguese, or English otherwise. No closes the dialog. Refuse stores the refusal, so
	/// CheckReview turns false and the icon disappears.
	/// </summary>
	public virtual void TouchedReviewInfo()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 pos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if(GuiResources.review_yes.rect.Contains(pos))
			{
				PlayClick();
				
				review_desc = false;
				
				// Data.amazon chooses between two store link forms, each of which is also picked
				// by the device language.
				if(Data.amazon)
				{
					if(Application.systemLanguage == SystemLanguage.Japanese)
						Application.OpenURL("http://www.amazon.co.jp/gp/mas/dl/android?p=com.Renlevel.Alpaka2");
					else
						Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.Renlevel.Alpaka2");
				}
				else
				{
					if(Application.systemLanguage == SystemLanguage.Japanese)
						Application.OpenURL("market://details?id=com.Renlevel.Alpaka2&hl=ja");
					else if(Application.systemLanguage == SystemLanguage.Spanish)
						Application.OpenURL("market://details?id=com.Renlevel.Alpaka2&hl=es");
					else if(Application.systemLanguage == SystemLanguage.Portuguese)
						Application.OpenURL("market://details?id=com.Renlevel.Alpaka2&hl=pt");
					else
						Application.OpenURL("market://details?id=com.Renlevel.Alpaka2&hl=en");
				}
				
				Debug.Log("REVIEW");
			}
			else if(GuiResources.review_no.rect.Contains(pos))
			{
				PlayClick();
				
				review_desc = false;
			}
			else if(GuiResources.review_refuse.rect.Contains(pos))
			{
				if(CheckReview() == true)
				{
					PlayClick();
					
					Data.RefuseReview();
					review_desc = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Handles the giraffe dialog on press: back closes it, while tapping the description opens a
	/// store page, chosen the same way as the review links, and then closes it.
	/// </summary>
	public virtual void TouchedGiraffeInfo()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 pos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if(GuiResources.giraffe_info_back.rect.Contains(pos))
			{
				giraffe_desc = false;
			}
			else if(GuiResources.giraffe_desc.rect.Contains(pos))
			{
				if(Data.amazon)
				{
					if(Application.systemLanguage == SystemLanguage.Japanese)
						Application.OpenURL("http://www.amazon.co.jp/gp/mas/dl/android?p=com.Renlevel.Giraffe");
					else
						Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.Renlevel.Giraffe");
				}
				else
				{
					if(Application.systemLanguage == SystemLanguage.Japanese)
						Application.OpenURL("market://details?id=com.Renlevel.Giraffe&hl=ja");
					else if(Application.systemLanguage == SystemLanguage.Spanish)
						Application.OpenURL("market://details?id=com.Renlevel.Giraffe&hl=es");
					else if(Application.systemLanguage == SystemLanguage.Portuguese)
						Application.OpenURL("market://details?id=com.Renlevel.Giraffe&hl=pt");
					else
						Application.OpenURL("market://details?id=com.Renlevel.Giraffe&hl=en");
				}
				
				giraffe_desc = false;
			}
		}
	}
	
	/// <summary>
	/// Handles the reward prompt on release. Yes works only while a reward is available; it closes
	/// the prompt and plays a video. No closes the prompt, clears check_reward and calls
	/// ShowVideoReward.
	/// </summary>
	public virtual void TouchedRewardPrompt()
	{
		if(Input.GetMouseButtonUp(0))
		{
			Vector3 pos = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			
			if(GuiResources.reward_yes.rect.Contains(pos) && alpaka_manager.ChkVideoReward())
			{
				reward_prompt_enabled = false;
				
				WebMediator.ShowVideo();
			}
			else if(GuiResources.reward_no.rect.Contains(pos))
			{
				PlayClick();
				
				reward_prompt_enabled = false;
				
				alpaka_manager.check_reward = false;
				alpaka_manager.ShowVideoReward();
			}
		}
	}

	/// <summary>
	/// Always restarts the attack clip from the beginning, unless the volume is off.
	/// </summary>
	public virtual void PlayAttack()
	{
		if(Data.volume_off == Data.NO)
		{
			audio.Stop();
			audio.clip = clip_attack;
			audio.Play();
		}
	}
	
	/// <summary>
	/// If the mix clip is already loaded and playing, it is left to continue, so repeated calls do
	/// not restart it.
	/// </summary>
	public virtual void PlayMix()
	{
		if(Data.volume_off == Data.NO)
		{
			if(audio.clip == clip_mix)
			{
				if(!audio.isPlaying)
				{
					audio.Play();
				}
			}
			else
			{
				audio.Stop();
				audio.clip = clip_mix;
				audio.Play();
			}
		}
	}
	
	public virtual void PlayClick()
	{
		if(Data.volume_off == Data.NO)
		{
			// The click sound plays through the AudioSource on m.
			m.audio.Play();
		}
	}
	
	/// <summary>
	/// When the volume is on, fades the music in from 0.5 to 1.0 in steps of 0.1 every 0.1 s,
	/// taking about half a second.
	/// </summary>
	public virtual IEnumerator PlayBGM()
	{
		if(Data.volume_off == Data.NO)
		{
			bgm.audio.volume = 0.5f;
			bgm.audio.Play();
			yield return new WaitForSeconds(0.1f);
			bgm.audio.volume = 0.6f;
			yield return new WaitForSeconds(0.1f);
			bgm.audio.volume = 0.7f;
			yield return new WaitForSeconds(0.1f);
			bgm.audio.volume = 0.8f;
			yield return new WaitForSeconds(0.1f);
			bgm.audio.volume = 0.9f;
			yield return new WaitForSeconds(0.1f);
			bgm.audio.volume = 1.0f;
		}
	}
	
	/// <summary>
	/// Fades the music down to 0.5 over about half a second, stops it, then restores full volume
	/// for the next play.
	/// </summary>
	public virtual IEnumerator StopBGM()
	{
		bgm.audio.volume = 0.9f;
		yield return new WaitForSeconds(0.1f);
		bgm.audio.volume = 0.8f;
		yield return new WaitForSeconds(0.1f);
		bgm.audio.volume = 0.7f;
		yield return new WaitForSeconds(0.1f);
		bgm.audio.volume = 0.6f;
		yield return new WaitForSeconds(0.1f);
		bgm.audio.volume = 0.5f;
		yield return new WaitForSeconds(0.1f);
		bgm.audio.Stop();
		bgm.audio.volume = 1.0f;
	}
	
	public virtual void ChangeBGM()
	{
		bgm.audio.clip = bgm_2;
		StartCoroutine(PlayBGM());
	}
	
	/// <summary>
	/// After one second, brightens the background from 0.4 to full in three steps, reversing the
	/// darkening done by the query coroutines.
	/// </summary>
	public virtual IEnumerator LightUp()
	{
		yield return new WaitForSeconds(1);
		back.renderer.material.color = new Color(0.4f, 0.4f, 0.4f, 1);
		yield return new WaitForSeconds(0.1f);
		back.renderer.material.color = new Color(0.6f, 0.6f, 0.6f, 1);
		yield return new WaitForSeconds(0.1f);
		back.renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1);
		yield return new WaitForSeconds(0.1f);
		back.renderer.material.color = new Color(1, 1, 1, 1);
	}
	
	/// <summary>
	/// Shows the query at once, but answers are accepted only after about 3.2 s: a 1 s wait,
	/// darkening in two 0.1 s steps, then 2 s more. query_wait stops a second call from starting
	/// during that time.
	/// </summary>
	public virtual IEnumerator ShowFirstQuery()
	{
		if(!query_wait)
		{
			Textures.StartFirstQuery();
			GuiResources.StartQuery();
			
			query_wait = true;
			
			yield return new WaitForSeconds(1);
			back.renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1);
			yield return new WaitForSeconds(0.1f);
			back.renderer.material.color = new Color(0.6f, 0.6f, 0.6f, 1);
			yield return new WaitForSeconds(0.1f);
			back.renderer.material.color = new Color(0.4f, 0.4f, 0.4f, 1);
			
			yield return new WaitForSeconds(2);
			
			SHOW_FIRST_QUERY = true;
			
			query_wait = false;
		}
	}
	
	/// <summary>
	/// Works the same way as ShowFirstQuery, but for the last query.
	/// </summary>
	public virtual IEnumerator ShowLastQuery()
	{
		if(!query_wait)
		{
			Textures.StartLastQuery();
			GuiResources.StartQuery();
			
			query_wait = true;
			
			yield return new WaitForSeconds(1);
			back.renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1);
			yield return new WaitForSeconds(0.1f);
			back.renderer.material.color = new Color(0.6f, 0.6f, 0.6f, 1);
			yield return new WaitForSeconds(0.1f);
			back.renderer.material.color = new Color(0.4f, 0.4f, 0.4f, 1);
			
			yield return new WaitForSeconds(2);
			
			SHOW_LAST_QUERY = true;
			
			query_wait = false;
		}
	}
	
	public virtual void EventFirst()
	{
	}
	
	/// <summary>
	/// Runs only while ENDING is false, so a second call does nothing until EndingReturn clears it;
	/// it marks the ending in Data and starts the ending's coroutine.
	/// </summary>
	public virtual void Ending(int ending_type)
	{
		if(ENDING == false)
		{
			Data.EndingNow();
			
			ENDING = true;
			
			StartCoroutine(ending.EndingStart(ending_type));
		}
	}
	
	public virtual void EndingReturn()
	{
		if(ENDING == true)
		{
			no_mix = true;
			
			ENDING = false;
		}
	}
	
	/// <summary>
	/// For example, level 1 with game_turn 0 gives false, while level 2 gives true unless a refusal
	/// has been stored.
	/// </summary>
	public virtual bool CheckReview()
	{
		return ((Data.review_no == Data.NO) && ((Data.game_turn > 0) || (Data.level > 1)));
	}
	
	/// <summary>
	/// Draws the HUD on every GUI event. The top icons are hidden while the book is open. The enemy
	/// gauges are skipped while their GUI objects are null, and the power gauge is also skipped
	/// once the enemy's hp reaches zero.
	/// </summary>
	public virtual void OnGUI()
	{
		GuiResources.energy_str.Draw(Textures.energy_str);
		GuiResources.energy_gauge.Draw(false);
		GuiResources.energy_num.Draw(false);

		if(book == null)
		{
			GuiResources.icon_status.Draw(Textures.icon_status);
			GuiResources.tweet.Draw(Textures.tweet);
			GuiResources.icon_volume.Draw(Textures.icon_volume);
			if(alpaka_manager.ChkVideoReward())
			{
				if(reward_icon_enabled)
				{
					GuiResources.reward_icon.Draw(Textures.reward_icon);
				}
				else if(reward_prompt_enabled)
				{
					GuiResources.reward_prompt.Draw(Textures.reward_prompt);
				}
			}		
			if(Data.ending_now == Data.YES)
			{
				GuiResources.icon_retry.Draw(Textures.icon_retry);
			}
		}

		GuiResources.ending_per.DrawWithColor(new Color(1, 1, 1, 1), Textures.ending_per);
		GuiResources.ending_per_num.Draw(false);
		
		GuiResources.game_desc.Draw(Textures.game_desc, Time.deltaTime);

		if(Data.enemy_enable == Data.YES)
		{
			if((Data.enemy_hp > 0) && (GuiResources.power_str != null))
			{
				GuiResources.power_str.Draw(Textures.power_str);
				GuiResources.power_gauge.Draw(false);
			}
			
			if(GuiResources.enemy_str != null)
			{
				GuiResources.enemy_str.Draw(Textures.enemy_str);
				GuiResources.enemy_gauge.Draw(false);
			}
			
		}
		
		if(TOUCH_RETRY || SHOW_FIRST_QUERY || SHOW_LAST_QUERY)
		{
			GuiResources.query.Draw(Textures.query);
		}
		
		if((book == null) && CheckReview() == true)
		{
			GuiResources.icon_review.Draw(Textures.icon_review);
			if(review_desc == true)
			{
				GuiResources.review_desc.Draw(Textures.review_desc);
			}
		}
			
		if(book == null)
		{
			GuiResources.icon_giraffe.Draw(Textures.icon_giraffe);
			if(giraffe_desc == true)
			{
				GuiResources.giraffe_desc.Draw(Textures.giraffe_desc);
			}
		}
	}
}
