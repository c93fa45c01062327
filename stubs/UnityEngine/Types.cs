// Stand-in for the Unity engine, not the engine: the values, services and components that the game calls.
// Sounds, URLs, quitting and logs are printed; pictures are blank placeholders named after their path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);
	
	public record struct Vector3(float x, float y, float z = 0)
	{
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}
	
	public record struct Rect(float x, float y, float width, float height)
	{
		public bool Contains(Vector2 p)
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}
		
		public override string ToString() { return x + "," + y + " " + width + "x" + height; }
	}
	
	public record struct Color(float r, float g, float b, float a)
	{
		public override string ToString() { return r + "," + g + "," + b; }
	}
	
	public record struct Ray(Vector3 origin);
	
	public record struct RaycastHit(Collider collider);
	
	// A box around center, in world units.
	public class Collider : Component
	{
		public Vector3 center, size;
	}
	
	// An orthographic camera at the world's origin.
	public class Camera : Component
	{
		public float orthographicSize = 5;
		
		public static Camera main { get { return GameObject.Find("Main Camera").GetComponent(typeof(Camera)) as Camera; } }
		
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return new Ray(new Vector3((pos.x - Screen.width / 2) * unit, (pos.y - Screen.height / 2) * unit));
		}
	}
	
	public static class Physics
	{
		// Hits the first active object whose box holds the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach(GameObject o in Engine.objects)
			{
				Collider c = o.GetComponent(typeof(Collider)) as Collider;
				if(o.active && c != null && Math.Abs(ray.origin.x - c.center.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - c.center.y) <= c.size.y / 2)
				{
					hit.collider = c;
					return true;
				}
			}
			return false;
		}
	}
	
	public class Texture2D : Object
	{
	}
	
	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture2D mainTexture;
	}
	
	public class Renderer : Component
	{
		public Material material = new Material();
	}
	
	public class AudioClip : Object
	{
		public float length;
		
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}	
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float started_at = -1;
		
		public bool isPlaying { get { return started_at >= 0 && (loop || Time.time < started_at + clip.length); } }
		
		public void Play()
		{
			started_at = Time.time;
			Console.WriteLine("sound " + clip.name + " volume " + volume);
		}
		
		public void Stop()
		{
			started_at = -1;
		}
	}
	
	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		
		public static void DrawTexture(Rect rect, Texture2D texture)
		{
			Engine.drawn.Add(texture.name + " " + rect);
		}
		
		public static void Label(Rect rect, string text)
		{
			Engine.drawn.Add("\"" + text + "\" " + rect);
		}
	}
	
	// Mouse button 0 and its position, set by the host each frame.
	public static class Input
	{
		public static bool down, held, up;
		public static Vector3 mousePosition;
		
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return up; }
	}
	
	// A phone in portrait.
	public static class Screen
	{
		public static int width = 480, height = 800;
	}
	
	public static class Time
	{
		public static float deltaTime = 1 / 30f, time;
	}
	
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
	
	// Ints in save/prefs.txt, one KEY=VALUE a line: read at first use, written by Save.
	public static class PlayerPrefs
	{
		static string file = Path.Combine(Application.persistentDataPath, "prefs.txt");
		static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadLines(file).Where(l => l.Contains('=')).Select(l => l.Split('=')).ToDictionary(kv => kv[0].Trim(), kv => int.Parse(kv[1])) : new Dictionary<string, int>();
		
		public static int GetInt(string key, int default_value = 0)
		{
			return prefs.TryGetValue(key, out int value) ? value : default_value;
		}
		
		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}
		
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
	
	public enum SystemLanguage { English, Japanese, Spanish, Portuguese }
	
	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Environment.CurrentDirectory, "save");
		public static SystemLanguage systemLanguage = (Environment.GetEnvironmentVariable("LANG") + "  ").Substring(0, 2) switch
		{
			"ja" => SystemLanguage.Japanese,
			"es" => SystemLanguage.Spanish,
			"pt" => SystemLanguage.Portuguese,
			_ => SystemLanguage.English
		};
		
		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
		
		// Written at the frame's end, as the engine does; nothing is rendered, so it holds what that frame drew, as text.
		public static void CaptureScreenshot(string file)
		{
			Directory.CreateDirectory(persistentDataPath);
			Engine.screenshot = Path.Combine(persistentDataPath, file);
		}
		
		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
		
		public static void LoadLevel(string name)
		{
			Engine.level_to_load = name;
		}
	}
	
	public static class Resources
	{
		// A prefab the scene registered, else a blank placeholder picture named after the path.
		public static Object Load(string path)
		{
			return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : new Texture2D { name = path };
		}
	}
}
