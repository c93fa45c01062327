using UnityEngine;

/// <summary>
/// The screen's elements. Rects are in units of a 48th of the screen's width: the icons stand in two rows
/// at the bottom, the gauges at the top, the panels in the middle and the animals between.
/// </summary>
public class GuiResources
{
	public static GuiTexture energy_str, icon_status, tweet, icon_volume, icon_retry, icon_review, review_desc, review_yes, review_no, review_refuse;
	public static GuiTexture icon_giraffe, giraffe_desc, giraffe_info_back, reward_icon, reward_prompt, reward_yes, reward_no, ending_per;
	public static GuiTexture power_str, enemy_str, query, query_yes, query_no;
	public static GuiGauge energy_gauge, power_gauge, enemy_gauge;
	public static GuiNumber energy_num, ending_per_num;
	public static GuiDialog game_desc;
	
	public static Rect At(float x, float y, float w, float h)
	{
		float u = Screen.width / 48f;
		return new Rect(x * u, y * u, w * u, h * u);
	}
	
	// The screen's height and middle, in units.
	static float Bottom { get { return Screen.height * 48f / Screen.width; } }
	static float Middle { get { return Bottom / 2; } }
	
	static Rect Panel { get { return At(4, Middle - 15, 40, 30); } }
	
	// A button in a panel's lower row: 0 left, 1 centre, 2 right.
	static GuiTexture Button(int column)
	{
		return new GuiTexture(At(6 + 13 * column, Middle + 8, 10, 5));
	}
	
	// An icon in the bottom row (0) or the one above (1).
	static GuiTexture Icon(int column, int row)
	{
		return new GuiTexture(At(1 + 9 * column, Bottom - 9 - 9 * row, 8, 8));
	}
	
	public static void StartMain()
	{
		energy_str = new GuiTexture(At(1, 1, 12, 4));
		energy_gauge = Gauge(1, 0, 1);
		energy_num = new GuiNumber(At(36, 1, 11, 4));
		ending_per = new GuiTexture(At(1, 6, 12, 4));
		ending_per_num = new GuiNumber(At(14, 6, 10, 4));
		ending_per_num.SetNumber(Data.GetEndingPer(), false);
		
		icon_status = Icon(0, 0);
		tweet = Icon(1, 0);
		icon_volume = Icon(2, 0);
		icon_retry = Icon(3, 0);
		icon_review = Icon(4, 0);
		icon_giraffe = Icon(0, 1);
		reward_icon = Icon(4, 1);
		
		review_desc = new GuiTexture(Panel);
		review_yes = Button(0);
		review_no = Button(1);
		review_refuse = Button(2);
		giraffe_desc = new GuiTexture(Panel);
		giraffe_info_back = Button(2);
		reward_prompt = new GuiTexture(Panel);
		reward_yes = Button(0);
		reward_no = Button(2);
		game_desc = new GuiDialog(Panel);
		
		power_str = null;
		enemy_str = null;
	}
	
	// A gauge in the top rows, at y units from the top.
	static GuiGauge Gauge(float y, int value, int max)
	{
		GuiGauge gauge = new GuiGauge(At(14, y, 20, 4));
		gauge.max = max;
		gauge.SetNextValue(value, false);
		return gauge;
	}
	
	public static void SetEnergyGauge(int value, int max)
	{
		energy_gauge = Gauge(1, value, max);
	}
	
	public static void StartPowerGauge(int value, int max)
	{
		power_str = new GuiTexture(At(1, 11, 12, 4));
		power_gauge = Gauge(11, value, max);
	}
	
	public static void StartEnemyGauge(int value, int max)
	{
		enemy_str = new GuiTexture(At(1, 16, 12, 4));
		enemy_gauge = Gauge(16, value, max);
	}
	
	public static void StartQuery()
	{
		query = new GuiTexture(Panel);
		query_yes = Button(0);
		query_no = Button(2);
	}
}

/// <summary>
/// A picture in its rect.
/// </summary>
public class GuiTexture
{
	public Rect rect;
	
	public GuiTexture(Rect rect)
	{
		this.rect = rect;
	}
	
	public virtual void Draw(Texture2D texture)
	{
		GUI.DrawTexture(rect, texture);
	}
	
	public virtual void DrawWithColor(Color color, Texture2D texture)
	{
		GUI.color = color;
		Draw(texture);
		GUI.color = new Color(1, 1, 1, 1);
	}
}

/// <summary>
/// A bar filled to value/max. With anim the shown value moves a step toward the new one each draw.
/// </summary>
public class GuiGauge : GuiTexture
{
	public static Texture2D bar = Textures.Load("gauge");
	public float value, next_value, max = 1;
	
	public GuiGauge(Rect rect) : base(rect)
	{
	}
	
	public virtual void SetNextValue(float next, bool anim)
	{
		next_value = next;
		if(!anim)
		{
			value = next;
		}
	}
	
	public virtual void Draw(bool pause)
	{
		if(!pause)
		{
			value += System.Math.Clamp(next_value - value, -1, 1);
		}
		Show();
	}
	
	public virtual void Show()
	{
		GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width * value / max, rect.height), bar);
	}
}

/// <summary>
/// A number shown as a label, moving like a gauge's value.
/// </summary>
public class GuiNumber : GuiGauge
{
	public GuiNumber(Rect rect) : base(rect)
	{
	}
	
	public virtual void SetNumber(int number, bool anim)
	{
		SetNextValue(number, anim);
	}
	
	public override void Show()
	{
		GUI.Label(rect, ((int)value).ToString());
	}
}

/// <summary>
/// The intro dialog: drawn while its time lasts.
/// </summary>
public class GuiDialog : GuiTexture
{
	public float time;
	
	public GuiDialog(Rect rect) : base(rect)
	{
	}
	
	public virtual void ShowDialog(float seconds)
	{
		time = seconds;
	}
	
	public virtual void Draw(Texture2D texture, float delta_time)
	{
		if(time > 0)
		{
			time -= delta_time;
			Draw(texture);
		}
	}
}
