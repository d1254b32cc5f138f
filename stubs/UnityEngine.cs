// Stand-in for the game engine (namespace UnityEngine), which is not on these machines: only the
// members that src/ uses, run the way the engine runs them, and the host's part (Engine) that
// builds a scene, steps frames and reports contacts. There is no renderer and no physics solver:
// the pointer is set through Input and the contacts are named by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ForceMode2D { Force, Impulse }
	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		/// <summary>
		/// Only a GameObject can be passed here. A component throws InvalidCastException, whereas
		/// Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }
		/// <summary>
		/// Likewise only a GameObject is accepted, whereas Unity also takes a component and keeps
		/// its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
		internal Object Clone() => (Object)MemberwiseClone();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal bool kept, gone;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = Add(new Transform());
			Engine.objects.Add(this);
		}
		public bool activeInHierarchy => activeSelf && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!value)
				Engine.Sleep(this);
		}
		/// <summary>The host's AddComponent: attaches a component it has set up.</summary>
		public T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Heard(Engine.Send(this, methodName, value), methodName, options);
		}
		public void BroadcastMessage(string methodName)
		{
			bool heard = false;
			foreach (GameObject o in Engine.Subtree(this).ToList())
				heard |= Engine.Send(o, methodName, null);
			Heard(heard, methodName, SendMessageOptions.RequireReceiver);
		}
		void Heard(bool heard, string methodName, SendMessageOptions options)
		{
			if (!heard && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws; Example's
		/// Named passes any word here.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, live, started;
		public void Invoke(string methodName, float time) { Engine.invokes.Add((Time.time + time, this, methodName)); }
	}

	/// <summary>2D: the world position is the parent's plus localPosition, and the turn is eulerAngles.z.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
		public Vector3 position
		{
			// A parent's rotation and scale do not affect its children's positions here, whereas
			// Unity turns and scales the child's offset by them.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Quaternion rotation
		{
			get => new Quaternion { angle = eulerAngles.z };
			set => eulerAngles = new Vector3(0, 0, value.angle);
		}
		public Vector3 up => new Vector3((float)-Math.Sin(eulerAngles.z * Math.PI / 180), (float)Math.Cos(eulerAngles.z * Math.PI / 180), 0);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	/// <summary>2D: a turn of angle degrees about z.</summary>
	public struct Quaternion
	{
		public float angle;
		public static Quaternion identity => new Quaternion();
		/// <summary>
		/// Only the axis's z is used, as a factor on the angle, whereas Unity turns about any axis.
		/// </summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion { angle = angle * axis.z };
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public const float Infinity = float.PositiveInfinity;
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 800 by 480, whereas Unity reports the real display.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	/// <summary>Mouse button 0, which is also how a touch is reported; the host sets the pointer and held.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool held;
		internal static bool wasHeld;
		/// <summary>
		/// The button number is ignored: every button reads the one held flag.
		/// </summary>
		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => !held && wasHeld;
	}

	/// <summary>Orthographic, looking along +z; WorldToScreenPoint is the host's inverse.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 10;
		float Unit => 2 * orthographicSize / Screen.height;
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2f) * Unit, (p.y - Screen.height / 2f) * Unit, p.z);
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / Unit + Screen.width / 2f, d.y / Unit + Screen.height / 2f, d.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
	}

	public static class Physics
	{
		/// <summary>Hits the nearest active BoxCollider on a layer of the mask whose x/y box holds the ray (cast along +z).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject o in Engine.objects)
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				Vector3 p = o.transform.position;
				float distance = p.z - ray.origin.z;
				if (box == null || !o.activeInHierarchy || (1 << o.layer & layerMask) == 0 || distance < 0 || distance > maxDistance
					|| Math.Abs(ray.origin.x - p.x) > box.size.x / 2 || Math.Abs(ray.origin.y - p.y) > box.size.y / 2)
					continue;
				maxDistance = distance;
				hitInfo.transform = o.transform;
			}
			return hitInfo.transform != null;
		}
	}

	public class BoxCollider : Component { public Vector3 size; }
	public class Collider2D : Component { }
	public class Collision2D { public GameObject gameObject; }
	public class HingeJoint2D : Behaviour { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class GUIStyle { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Nothing is played: the clip's name is printed and volumeScale is ignored.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound: " + clip.name); }
	}

	/// <summary>AddForce changes the velocity, and each frame moves the transform by it; no gravity.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			float scale = (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass;
			velocity = new Vector2(velocity.x + force.x * scale, velocity.y + force.y * scale);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are kept in memory only and cleared by Engine.Reset, whereas Unity keeps them
		/// between runs.
		/// </summary>
		static Dictionary<string, object> keys = new Dictionary<string, object>();
		public static string GetString(string key) => keys.TryGetValue(key, out object value) ? value as string ?? "" : "";
		public static int GetInt(string key) => keys.TryGetValue(key, out object value) && value is int i ? i : 0;
		public static void SetString(string key, string value) { keys[key] = value; }
		public static void SetInt(string key, int value) { keys[key] = value; }
		public static void DeleteAll() { keys.Clear(); }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit()
		{
			foreach (GameObject o in Engine.objects.ToList())
				Engine.Send(o, "OnApplicationQuit", null);
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>The host's part: the scene, the frames, the messages and the contacts.</summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>Builds the scene of that name, for LoadLevel.</summary>
		public static Action<string> build;
		public static string level, nextLevel;
		public static bool quit;
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		static GameObject dragged;

		public static void Reset()
		{
			foreach (GameObject o in objects.ToList())
				Remove(o);
			invokes.Clear();
			doomed.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Input.held = Input.wasHeld = quit = false;
			level = nextLevel = null;
		}

		/// <summary>Keeps the DontDestroyOnLoad objects, removes the rest and builds the scene.</summary>
		public static void Load(string name)
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
				Remove(o);
			level = name;
			nextLevel = null;
			build(name);
			Wake();
		}

		/// <summary>Takes an object the host made, with its children, out of the scene to serve as a prefab.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			foreach (GameObject o in Subtree(prefab))
				objects.Remove(o);
			return prefab;
		}

		/// <summary>The physics reports that a and b touch: OnCollisionEnter2D, OnCollisionStay2D, OnTriggerEnter2D or OnTriggerStay2D.</summary>
		public static void Contact(string message, GameObject a, GameObject b)
		{
			Send(a, message, Other(message, b));
			Send(b, message, Other(message, a));
		}

		static object Other(string message, GameObject o) => message.StartsWith("OnTrigger") ? new Collider2D { gameObject = o } : new Collision2D { gameObject = o };

		/// <summary>
		/// Bodies move once per Step, between Start and Update, whereas Unity moves them on a fixed
		/// timestep. OnMouseDrag comes after Update here, whereas Unity sends mouse events before
		/// Update.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Wake();
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all.Where(b => b.live && !b.started))
				if (Runs(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (GameObject o in objects.Where(o => o.activeInHierarchy && o.GetComponent<Rigidbody2D>() != null).ToList())
			{
				Vector2 v = o.GetComponent<Rigidbody2D>().velocity;
				o.transform.position = o.transform.position + new Vector3(v.x * deltaTime, v.y * deltaTime, 0);
			}
			foreach (MonoBehaviour b in all)
				if (b.started && Runs(b))
					Call(b, "Update", null);
			Camera cam = Camera.main;
			if (Input.GetMouseButtonDown(0) && cam != null)
				dragged = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.MaxValue) ? hit.transform.gameObject : null;
			if (Input.held && dragged != null)
				Send(dragged, "OnMouseDrag", null);
			foreach (var call in invokes.Where(c => c.time <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(call);
				if (!call.target.gameObject.gone)
					Call(call.target, call.method, null);
			}
			foreach (GameObject o in doomed.ToList())
				Remove(o);
			doomed.Clear();
			Input.wasHeld = Input.held;
			if (nextLevel != null)
				Load(nextLevel);
		}

		/// <summary>Awake and OnEnable for what has come into the scene or been switched on.</summary>
		static void Wake()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => Runs(b) && !b.live))
			{
				if (!b.awake)
					Call(b, "Awake", null);
				b.awake = b.live = true;
				Call(b, "OnEnable", null);
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

		static void Disable(MonoBehaviour b)
		{
			b.live = false;
			Call(b, "OnDisable", null);
		}

		/// <summary>OnDisable for what was running below an object that is switched off or removed.</summary>
		internal static void Sleep(GameObject gameObject)
		{
			foreach (MonoBehaviour b in Subtree(gameObject).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList())
				Disable(b);
		}

		static void Remove(GameObject gameObject)
		{
			Sleep(gameObject);
			foreach (GameObject o in Subtree(gameObject).ToList())
			{
				objects.Remove(o);
				o.gone = true;
			}
		}

		internal static IEnumerable<GameObject> Subtree(GameObject o) => new[] { o }.Concat(o.transform.children.SelectMany(c => Subtree(c.gameObject)));

		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + (parent == null ? "(Clone)" : ""));
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			copy.transform.localScale = original.transform.localScale;
			// MemberwiseClone copies fields shallowly, so a copy's references and lists still
			// point at the original's. Unity instead points references inside the copied hierarchy
			// at the copies.
			foreach (Component c in original.components.Skip(1))
				copy.Add((Component)c.Clone());
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		internal static bool Send(GameObject o, string method, object value)
		{
			bool heard = false;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				heard |= Call(b, method, value);
			return heard;
		}

		static bool Call(MonoBehaviour b, string method, object value)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			// A callback's exception leaves the Step and skips the remaining callbacks of that
			// frame, whereas Unity logs it and moves on to the next callback.
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}
}
