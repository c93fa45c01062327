// The start: the host's part. It builds the main scene as the engine would load it, registers it for
// LoadLevel and the Book prefab for Resources.Load, and runs frames on typed commands.
using System;
using System.Globalization;
using UnityEngine;

// Builds the game's main scene, then feeds typed commands to the engine as mouse input and frames.
// The mouse flags in Input and Engine.quit are shared by Press, Frames and Step. The invariant
// culture makes float.Parse read "1.5" with a dot whatever the machine's locale is.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Engine.levels["Main"] = BuildScene;
GameObject book = new GameObject("Book");
book.AddComponent<Book>();
// The Book object is taken off the live list, so it never gets Start, Update or OnGUI itself. It
// stays only as the source that Resources.Load("prefab/Book") returns for copying.
Engine.objects.Remove(book);
Engine.prefabs["prefab/Book"] = book;
BuildScene();
string help = "commands: tap X Y, hold X Y SECONDS, wait SECONDS, screen, quit (X, Y: screen points, from the top left)";
Console.WriteLine(help);
// This first frame runs Start on the scene's components before any command arrives.
Engine.Frame();

string line;
while(!Engine.quit && (line = Console.ReadLine()) != null)
{
	// An empty line leaves a empty, so a[0] throws IndexOutOfRangeException, which is caught below
	// and prints the help.
	string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		switch(a[0])
		{
			case "tap":
				Press(float.Parse(a[1]), float.Parse(a[2]), 0);
				break;
			case "hold":
				Press(float.Parse(a[1]), float.Parse(a[2]), float.Parse(a[3]));
				break;
			case "wait":
				Frames(float.Parse(a[1]), false);
				break;
			case "screen":
				Engine.Show();
				break;
			case "quit":
				return;
			default:
				Console.WriteLine(help);
				break;
		}
	}
	catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException)
	{
		Console.WriteLine(help);
	}
}

// A press at a point, held for the seconds, then released.
static void Press(float x, float y, float seconds)
{
	// Commands count y from the top, but Input counts from the bottom: y 100 on an 800-point
	// screen becomes 700.
	Input.mousePosition = new Vector3(x, Screen.height - y);
	Input.down = true;
	Frames(seconds, true);
	Input.down = false;
	Input.held = false;
	Input.up = true;
	// One frame with only the up flag set, after which it is cleared again.
	Step();
	Input.up = false;
}

static void Frames(float seconds, bool held)
{
	Input.held = held;
	// The down flag lasts one frame only. The loop then adds frames until seconds are covered: 1
	// second at 1/30 gives 29 more, 30 in all, and 0 seconds gives just this one.
	Step();
	Input.down = false;
	for(int i = 1; i < seconds / Time.deltaTime; i++)
	{
		Step();
	}
}

static void Step()
{
	// Frames stop once Application.Quit has set the flag.
	if(!Engine.quit)
	{
		Engine.Frame();
	}
}

static void BuildScene()
{
	// Engine.levels calls this again on each LoadLevel("Main"), after the engine has cleared all
	// objects.
	new GameObject("Main Camera").AddComponent<Camera>();
	GameObject back = new GameObject("back");
	back.AddComponent<Renderer>().material.mainTexture = Textures.Load("back");
	GameObject bgm = new GameObject("bgm");
	AudioSource music = bgm.AddComponent<AudioSource>();
	music.clip = new AudioClip("bgm_1", 60);
	music.loop = true;
	GameObject manager = new GameObject("Manager");
	Manager m = manager.AddComponent<Manager>();
	manager.AddComponent<AudioSource>().clip = new AudioClip("click", 0.2f);
	Animal("alpaka", -1.5f);
	GameObject enemy = Animal("enemy", 1.5f);
	enemy.SetActive(false);
	
	GameObject main = new GameObject("GameMain");
	main.AddComponent<AudioSource>();
	GameMain game = main.AddComponent<GameMain>();
	game.m = m;
	game.bgm = bgm;
	game.back = back;
	game.clip_mix = new AudioClip("mix", 0.5f);
	game.clip_attack = new AudioClip("attack", 0.5f);
	game.bgm_2 = new AudioClip("bgm_2", 60);
	
	game.alpaka_manager = new GameObject("AlpakaManager").AddComponent<AlpakaManager>();
	game.alpaka_manager.game = game;
	game.alpaka_manager.enemy = enemy.AddComponent<Enemy>();
	game.ending = new GameObject("Ending").AddComponent<Ending>();
	game.ending.game = game;
}

// An animal with its box, in world units from the screen's centre.
static GameObject Animal(string name, float y)
{
	GameObject o = new GameObject(name);
	Collider box = o.AddComponent<Collider>();
	box.center = new Vector3(0, y);
	// A 2×2 box at the default camera size 5 on 800 points measures 160×160 points.
	box.size = new Vector3(2, 2);
	o.AddComponent<Renderer>().material.mainTexture = Textures.Load(name);
	return o;
}
