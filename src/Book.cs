using UnityEngine;

/// <summary>
/// The status book, made from the prefab "prefab/Book"; a tap closes it and play goes on.
/// </summary>
public class Book : MonoBehaviour
{
	public GameMain game;
	public Texture2D page = Textures.Load("book");
	
	public virtual void Open(GameMain game)
	{
		this.game = game;
	}
	
	public virtual void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			Destroy(gameObject);
			game.Resume(false);
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.DrawTexture(GuiResources.At(4, 10, 40, 60), page);
		GUI.Label(GuiResources.At(8, 14, 32, 5), "LEVEL " + Data.level);
		GUI.Label(GuiResources.At(8, 20, 32, 5), "EXP " + Data.exp + " / " + Data.GetNextExp());
		GUI.Label(GuiResources.At(8, 26, 32, 5), "TYPE " + Data.alpaka_type);
		for(int i = 0; i < Data.ending_enabled.Length; i++)
		{
			GUI.Label(GuiResources.At(8, 32 + 6 * i, 32, 5), "ENDING " + (i + 1) + ((Data.ending_enabled[i] == Data.YES) ? " SEEN" : " NOT SEEN"));
		}
	}
}
