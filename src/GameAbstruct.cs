/*
 * Base behaviour whose raycast turns a screen point into the nearest hit collider's game object,
 * or null when nothing is hit.
 */
using UnityEngine;

[System.Serializable]
public class GameAbstruct : MonoBehaviour
{
	public virtual GameObject GetRaycastObj(Camera c, Vector2 pos)
	{
		RaycastHit hit;
		
		Ray ray = c.ScreenPointToRay(new Vector3(pos.x, pos.y));
		
		if(Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		else
		{
			return null;
		}
	}
}
