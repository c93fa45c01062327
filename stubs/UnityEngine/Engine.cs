// Stand-in for the Unity engine, not the engine: the objects, components and frame loop that the game
// calls, driven by the host in example/. Nothing is rendered or heard: what a person would see or hear is
// printed, and Engine.Show lists what the last frame drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		
		// A copy of a GameObject with copies of its components; it begins in the next frame.
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			foreach(Component c in source.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
		
		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add((GameObject)obj);
		}
	}
	
	public class GameObject : Object
	{
		public bool active = true;
		public List<Component> components = new List<Component>();
		
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}
		
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		
		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}
		
		public void SetActive(bool value)
		{
			active = value;
		}
		
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.active && o.name == name);
		}
		
		public void SendMessage(string method)
		{
			foreach(Component c in components.ToArray())
			{
				Engine.Call(c, method);
			}
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject;
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
	}
	
	public class MonoBehaviour : Component
	{
		internal bool started;
		
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(routine);
		}
	}
	
	public class WaitForSeconds(float seconds)
	{
		public float seconds = seconds;
	}
	
	// The engine's frame, run by the host: Start before a component's first Update, then Update,
	// the coroutines whose wait is over, and OnGUI; a screenshot, Destroy and LoadLevel take effect at its end.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<GameObject> destroyed = new List<GameObject>();
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static List<string> drawn = new List<string>();
		public static string level_to_load, screenshot;
		public static bool quit;
		static int frame;
		static List<KeyValuePair<float, IEnumerator>> routines = new List<KeyValuePair<float, IEnumerator>>();
		
		// Runs a coroutine up to its next yield and keeps it until the time it waits for.
		public static void Resume(IEnumerator routine)
		{
			if(routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				float wake = Time.time + (wait == null ? Time.deltaTime : wait.seconds) - Time.deltaTime / 2;
				routines.Add(new KeyValuePair<float, IEnumerator>(wake, routine));
			}
		}
		
		// Calls a method of the component by name, and logs what it throws as the engine does.
		public static void Call(Component c, string method)
		{
			try
			{
				c.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(c, null);
			}
			catch(TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}
		
		public static void Frame()
		{
			Time.time = ++frame * Time.deltaTime;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach(GameObject o in objects.ToArray())
			{
				if(o.active)
				{
					live.AddRange(o.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
				}
			}
			foreach(MonoBehaviour b in live.FindAll(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			live.ForEach(b => Call(b, "Update"));
			foreach(var r in routines.FindAll(r => r.Key <= Time.time))
			{
				routines.Remove(r);
				Resume(r.Value);
			}
			drawn.Clear();
			live.ForEach(b => Call(b, "OnGUI"));
			if(screenshot != null)
			{
				System.IO.File.WriteAllLines(screenshot, drawn);
				screenshot = null;
			}
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			if(level_to_load != null)
			{
				objects.Clear();
				routines.Clear();
				levels[level_to_load]();
				level_to_load = null;
			}
		}
		
		// Prints what the last frame drew, then each object: its box in screen points, its colour and
		// picture, its sound and its camera size.
		public static void Show()
		{
			drawn.ForEach(d => Console.WriteLine("draw " + d));
			float unit = Screen.height / (2 * Camera.main.orthographicSize);
			foreach(GameObject o in objects)
			{
				string line = "object " + o.name + (o.active ? "" : " (hidden)");
				foreach(Component c in o.components)
				{
					if(c is Collider b)
					{
						line += " at " + new Rect(Screen.width / 2 + (b.center.x - b.size.x / 2) * unit, Screen.height / 2 - (b.center.y + b.size.y / 2) * unit, b.size.x * unit, b.size.y * unit);
					}
					if(c is Renderer r)
					{
						line += " color " + r.material.color + " " + r.material.mainTexture?.name;
					}
					if(c is AudioSource a && a.clip != null)
					{
						line += " sound " + a.clip.name + (a.isPlaying ? " playing" : "") + " volume " + a.volume;
					}
					if(c is Camera cam)
					{
						line += " size " + cam.orthographicSize;
					}
				}
				Console.WriteLine(line);
			}
		}
	}
}
