using System.Collections;
using UnityEngine;

/// <summary>
/// The ending sequence: the music fades out and the ending's picture shows over the screen.
/// </summary>
public class Ending : MonoBehaviour
{
	public GameMain game;
	public Texture2D picture;
	
	public virtual IEnumerator EndingStart(int ending_type)
	{
		game.StartCoroutine(game.StopBGM());
		yield return new WaitForSeconds(0.5f);
		picture = Textures.Load("ending_" + ending_type);
		yield return new WaitForSeconds(5);
		picture = null;
		game.EndingReturn();
	}
	
	public virtual void OnGUI()
	{
		if(picture != null)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), picture);
		}
	}
}
