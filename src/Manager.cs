using UnityEngine;

/// <summary>
/// The scene's manager object; its AudioSource is the click sound.
/// </summary>
public class Manager : MonoBehaviour
{
}
