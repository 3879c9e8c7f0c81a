// Faz a parte do hospedeiro (a Unity): monta a cena em código e roda os quadros a partir da entrada digitada
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Scene
{
	/// <summary>
	/// Seconds per frame that Main and the tests pass to Engine.Step, so 20 frames make one second
	/// of game time.
	/// </summary>
	public const float Step = 0.05f;
	/// <summary>
	/// The axes Main zeroes before each input line, so an axis that a line does not name reads 0
	/// during that line's frames.
	/// </summary>
	static readonly string[] Axes = { "Horizontal1", "Vertical1", "Fire1", "Horizontal2", "Vertical2", "Fire2" };

	public GameObject Player1, Base1, Player2, Base2;
	public List<Collectable> Itens = new List<Collectable>();
	public SmoothCamera Camera;
	public GameManager Manager;

	// Uma cena nova a cada chamada
	public static Scene Build()
	{
		// Engine keeps objects, scripts, coroutines and axes in static lists, and GameManager.Data
		// is static too, so both are reset here or an earlier scene would still be found and
		// updated.
		Engine.Clear();
		GameManager.Data = null;
		Scene scene = new Scene();

		GameObject background = new GameObject("Background");
		background.tag = "Background";
		// The arena is 20 by 12 around the origin, x from -10 to 10 and y from -6 to 6; the walls
		// sit just outside it, e.g. the left one spans x -11 to -10.
		background.AddComponent<Collider2D>().bounds = new Bounds(Vector3.zero, new Vector3(20, 12, 0));
		Wall(-10.5f, 0, 1, 14);
		Wall(10.5f, 0, 1, 14);
		Wall(0, 6.5f, 22, 1);
		Wall(0, -6.5f, 22, 1);
		// Two candidate base placements, p1 at x -8 and p2 at x 8: (-8, 4) with (8, -4), and (-8,
		// -4) with (8, 4).
		NewLocation(4, -4);
		NewLocation(-4, 4);

		// Each base is built before its player because NewPlayer reads its Base component and
		// PlayerTag.
		scene.Base1 = NewBase("Base1", PlayerTag.Player1);
		scene.Player1 = NewPlayer("Player1", scene.Base1, "1");
		scene.Base2 = NewBase("Base2", PlayerTag.Player2);
		scene.Player2 = NewPlayer("Player2", scene.Base2, "2");

		for(int i = 0; i < 6; i++)
		{
			GameObject item = new GameObject("Item" + i);
			item.tag = "collectable";
			item.AddComponent<SpriteRenderer>();
			Collectable c = item.AddComponent<Collectable>();
			// Even indices belong to Player1 and odd ones to Player2, three items each.
			c.PlayerTag = i % 2 == 0 ? PlayerTag.Player1 : PlayerTag.Player2;
			c.Type = CollectableType.Ritual;
			scene.Itens.Add(c);
		}

		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		scene.Camera = camera.AddComponent<SmoothCamera>();
		scene.Camera.camera = camera.AddComponent<Camera>();
		scene.Camera.target = scene.Player1.transform;

		// Added last, so in the first Engine.Step its Awake and Start run after those of every
		// other script.
		scene.Manager = new GameObject("GameManager").AddComponent<GameManager>();
		scene.Manager.Player1 = scene.Player1;
		scene.Manager.Base1 = scene.Base1;
		scene.Manager.Player2 = scene.Player2;
		scene.Manager.Base2 = scene.Base2;
		return scene;
	}

	static void Wall(float x, float y, float width, float height)
	{
		new GameObject("Wall").AddComponent<Collider>().bounds = new Bounds(new Vector3(x, y, 0), new Vector3(width, height, 2));
	}

	static Transform NewPoint(string name, float x, float y, Transform parent)
	{
		GameObject point = new GameObject(name);
		point.transform.position = new Vector3(x, y, 0);
		point.transform.SetParent(parent);
		return point.transform;
	}

	static void NewLocation(float y1, float y2)
	{
		GameObject location = new GameObject("BaseLocation");
		location.tag = "BaseLocation";
		BaseLocation b = location.AddComponent<BaseLocation>();
		b.p1Position = NewPoint("p1", -8, y1, location.transform);
		b.p2Position = NewPoint("p2", 8, y2, location.transform);
	}

	static GameObject NewBase(string name, PlayerTag tag)
	{
		GameObject b = new GameObject(name);
		b.AddComponent<Base>().PlayerTag = tag;
		Collector collector = b.AddComponent<Collector>();
		collector.Input = "";
		collector.PlayerTag = tag;
		collector.Capacity = 3;
		collector.Range = 2;
		return b;
	}

	static GameObject NewPlayer(string name, GameObject b, string n)
	{
		GameObject p = new GameObject(name);
		p.AddComponent<Player>().Base = b.GetComponent<Base>();
		p.AddComponent<Entity>();
		Mover mover = p.AddComponent<Mover>();
		mover.Horizontal = "Horizontal" + n;
		mover.Vertical = "Vertical" + n;
		mover.Speed = 1.8f;	// menos de 0.1 por quadro: não entra na parede
		Collector collector = p.AddComponent<Collector>();
		collector.Input = "Fire" + n;
		collector.PlayerTag = b.GetComponent<Base>().PlayerTag;
		collector.Capacity = 2;
		collector.Range = 1;
		collector.Delay = 0.5f;
		// Print and the tests reach the Animator through this child's name, sprite.
		NewPoint("sprite", 0, 0, p.transform).gameObject.AddComponent<Animator>();
		return p;
	}

	static string Names(GameObject o)
	{
		return string.Join(", ", o.GetComponent<Collector>().Itens.Select(c => c.gameObject.name));
	}

	void Print()
	{
		foreach(GameObject p in new[] { Player1, Player2 })
		{
			Console.WriteLine("{0} {1} direction {2} {3} itens [{4}] hp {5:0.#}", p.name, p.transform.position, p.GetComponent<Mover>().myDirection,
				p.transform.FindChild("sprite").GetComponent<Animator>().lastTrigger, Names(p), p.GetComponent<Entity>().HitPoints);
		}
		foreach(GameObject b in new[] { Base1, Base2 }) Console.WriteLine("{0} {1} itens [{2}]", b.name, b.transform.position, Names(b));
		Console.WriteLine("Camera {0}", Camera.transform.position);
		foreach(Collectable c in Itens) Console.WriteLine("{0} {1} {2} {3}", c.gameObject.name, c.transform.position, c.PlayerTag, c.HasParent ? "carried" : "free");
		Console.WriteLine();
	}

	// dotnet run --project example [seed]; cada linha: <quadros> [<eixo>=<valor> ...]
	public static void Main(string[] args)
	{
		// Invariant culture makes float.Parse read 0.5 and the output print a dot, whatever the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if(args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
		Scene scene = Build();
		// A zero-length first frame runs every Awake and Start, and one Update, before the first
		// print, without advancing the clock.
		Engine.Step(0);
		scene.Print();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) continue;
			// Each line states the whole input: the six axes are cleared first, so a held key must
			// be repeated on every line.
			foreach(string axis in Axes) Input.SetAxis(axis, 0);
			// Fire1=0.5 sets Fire1 to 0.5; a word without = gives Split one part, and the indexing
			// throws.
			foreach(string word in words.Skip(1)) Input.SetAxis(word.Split('=')[0], float.Parse(word.Split('=')[1]));
			// E.g. 20 Horizontal1=1 holds Player1 right for one second; a count of 0 or less still
			// prints.
			for(int i = int.Parse(words[0]); i > 0; i--) Engine.Step(Step);
			scene.Print();
		}
	}
}
