using System.Collections;
using UnityEngine;

/// <summary>
/// The enemy on the "enemy" object, hidden until its fight.
/// </summary>
public class Enemy : MonoBehaviour
{
	public int frame;
	
	/// <summary>
	/// Shows the enemy with its first frame, so it draws and can be touched.
	/// </summary>
	public virtual void Appear()
	{
		frame = 0;
		renderer.material.mainTexture = Textures.enemy_alpaka[frame];
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Steps the enemy through its frames while it shows.
	/// </summary>
	public virtual void Run()
	{
		StartCoroutine(Animate());
	}
	
	public virtual IEnumerator Animate()
	{
		while(gameObject.active)
		{
			yield return new WaitForSeconds(0.5f);
			frame = (frame + 1) % Textures.enemy_alpaka.Length;
			renderer.material.mainTexture = Textures.enemy_alpaka[frame];
		}
	}
}
