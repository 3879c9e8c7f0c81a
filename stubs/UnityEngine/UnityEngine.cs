// Stand-in for the Unity engine (not Unity itself): only what the game's scripts call, plus the
// few members that the host's side needs, marked "hospedeiro". Engine.Step does Unity's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		// Mola criticamente amortecida, resolvida exatamente sobre Time.deltaTime
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float omega = 2f / smoothTime;
			float e = (float)Math.Exp(-omega * Time.deltaTime);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * e;
			return target + (change + temp) * e;
		}

		// hospedeiro: impressão do estado
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public class GameObject
	{
		public string name;
		public string tag;
		public Transform transform { get; private set; }
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake and Start wait for the next Engine.Step here, unlike Unity, which calls Awake
			// inside AddComponent.
			if(component is MonoBehaviour) Engine.added.Add(component as MonoBehaviour);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object has gives an empty array here, unlike Unity, which throws for a
			// tag missing from its tag list.
			return Engine.objects.Where(o => o.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		readonly List<Transform> children = new List<Transform>();

		public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
		/// <summary>
		/// Only records the child: its position stays a world position that does not follow the
		/// parent, and it is not removed from an earlier parent, unlike Unity, where children move
		/// with their parent.
		/// </summary>
		public void SetParent(Transform parent) { parent.children.Add(this); }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Roda o IEnumerator do próprio script até o primeiro yield; o resto segue nos quadros
		public void StartCoroutine(string methodName)
		{
			Engine.Resume(new Engine.Routine { body = (IEnumerator)Engine.Call(this, methodName) });
		}
	}

	// hospedeiro: o laço de quadros da Unity
	public static class Engine
	{
		internal class Routine
		{
			public IEnumerator body;
			public float wake;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static float clock;
		static int frame;

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			MonoBehaviour[] fresh = added.ToArray();
			added.Clear();
			scripts.AddRange(fresh);
			foreach(MonoBehaviour s in fresh) Call(s, "Awake");
			// Start runs here even for a script whose enabled is false, unlike Unity, which calls
			// Start only on an enabled script.
			foreach(MonoBehaviour s in fresh) Call(s, "Start");
			foreach(MonoBehaviour s in scripts.ToArray()) if(s.enabled) Call(s, "Update");
			foreach(Routine r in routines.ToArray())
			{
				if(r.frame >= frame || clock < r.wake) continue;
				routines.Remove(r);
				Resume(r);
			}
			clock += deltaTime;
			frame++;
		}

		// Cena nova: esquece objetos, scripts, corrotinas e eixos seguros
		public static void Clear()
		{
			objects.Clear();
			added.Clear();
			scripts.Clear();
			routines.Clear();
			Input.axes.Clear();
			clock = 0;
			frame = 0;
		}

		internal static void Resume(Routine r)
		{
			if(!r.body.MoveNext()) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = clock + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			routines.Add(r);
		}

		// Método do próprio script, privado também; nada quando não existe
		internal static object Call(MonoBehaviour script, string name)
		{
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(script, null);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		// hospedeiro: o teclado
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class Collider : Component
	{
		public Bounds bounds;
	}

	public class Collider2D : Component
	{
		public Bounds bounds;
	}

	public static class Physics
	{
		// Caixa mais próxima que o raio encontra; a que contém a origem é ignorada
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			Vector3 d = direction * (1 / Vector3.Distance(direction, Vector3.zero));
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach(GameObject o in Engine.objects)
			{
				Collider c = o.GetComponent<Collider>();
				if(c == null) continue;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				if(Slab(origin.x, d.x, c.bounds.min.x, c.bounds.max.x, ref near, ref far)
					&& Slab(origin.y, d.y, c.bounds.min.y, c.bounds.max.y, ref near, ref far)
					&& Slab(origin.z, d.z, c.bounds.min.z, c.bounds.max.z, ref near, ref far)
					&& near >= 0 && near <= far && near < hitInfo.distance) hitInfo.distance = near;
			}
			return hitInfo.distance < float.PositiveInfinity;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if(d == 0) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return true;
		}
	}

	public class SpriteRenderer : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		// hospedeiro: o último gatilho
		public string lastTrigger { get; private set; }

		public void SetTrigger(string name) { lastTrigger = name; }
	}

	// Ortográfica, em torno do próprio transform
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Aspect is fixed at 16:9 here, unlike Unity, which takes it from the screen.
		/// </summary>
		public float aspect = 16f / 9f;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Só importado pelo GameManager
	public static class SceneManager
	{
	}
}
