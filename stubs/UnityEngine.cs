// Stand-in for the Unity engine (a host these machines lack): objects, components, the scene, the
// frame loop and Resources, with only the members that the scene's scripts, the start and the tests call.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj) => (obj as GameObject)?.Remove();

		public static Object Instantiate(Object original) => Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new();
		internal readonly List<Component> components = new();
		bool destroyed;

		/// <summary>Joins the scene; a RectTransform among the types replaces the Transform.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			var transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name) => scene.Find(g => g.name == name && g.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			if (activeInHierarchy)
				Enable();
		}

		void Enable()
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Wake();
			foreach (var child in transform.children.ToList())
				if (child.gameObject.activeSelf)
					child.gameObject.Enable();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			if (component is MonoBehaviour)
				foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (field.FieldType == typeof(string) && field.GetValue(component) == null)
						field.SetValue(component, "");
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
				behaviour.Wake();
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : class =>
			!activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		internal void Remove()
		{
			destroyed = true;
			scene.Remove(this);
			foreach (var child in transform.children.ToList())
				child.gameObject.Remove();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		bool awake;
		internal bool started;

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				EngineHost.Call(this, "Awake");
			}
			if (enabled)
				EngineHost.Call(this, "OnEnable");
		}

		/// <summary>Runs the routine up to its first yield; the frame loop resumes it each later frame.</summary>
		public void StartCoroutine(IEnumerator routine) => EngineHost.Step(this, routine);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new();
		Vector3 localPosition, localAngles;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Vector3 localEulerAngles { get => Wrap(localAngles); set => localAngles = value; }

		public Vector3 eulerAngles
		{
			get => Wrap(parentTransform == null ? localAngles : parentTransform.eulerAngles + localAngles);
			set => localAngles = parentTransform == null ? value : value - parentTransform.eulerAngles;
		}

		/// <summary>Children follow their parent's position; a new parent keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);

		/// <summary>Turns to face the target: yaw about y, then pitch about x (positive looks down).</summary>
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			eulerAngles = new Vector3(-Degrees(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0);
		}

		static float Degrees(double radians) => (float)(radians * 180 / Math.PI);
		static float Wrap(float angle) => (angle % 360 + 360) % 360;
		static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, pivot, anchoredPosition;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new();

		/// <summary>Loads Resources/path.* beside the program: a .prefab as a GameObject outside the scene,
		/// a .txt as a TextAsset, any other file as a Texture; null where there is none.</summary>
		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out var asset))
				return asset;
			var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null)
			{
				var name = Path.GetFileNameWithoutExtension(file);
				asset = Path.GetExtension(file) switch
				{
					".prefab" => new GameObject(name),
					".txt" => new TextAsset { text = File.ReadAllText(file) },
					_ => new Texture(),
				};
				asset.name = name;
				GameObject.scene.Remove(asset as GameObject);
			}
			return assets[path] = asset;
		}
	}

	/// <summary>What Unity does as the host: a new scene, and one frame at a time.</summary>
	public static class EngineHost
	{
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new();
		static int frame;

		/// <summary>Empties the scene, as a new run of the program starts with none.</summary>
		public static void NewScene()
		{
			foreach (var gameObject in GameObject.scene.ToList())
				gameObject.Remove();
			coroutines.Clear();
			DeviceChange.OnOrientationChange = null;
		}

		/// <summary>Start for the components that have not started, Update for the active enabled ones,
		/// then the coroutines that were waiting; the input set for this frame is then cleared.</summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			frame++;
			var behaviours = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours)
				if (!behaviour.started && Runs(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (var behaviour in behaviours)
				if (Runs(behaviour))
					Call(behaviour, "Update");
			foreach (var coroutine in coroutines.ToList())
				if (coroutine.frame < frame)
				{
					coroutines.Remove(coroutine);
					if (Runs(coroutine.owner))
						Step(coroutine.owner, coroutine.routine);
				}
			Input.touches = new Touch[0];
			Input.keysDown = new KeyCode[0];
		}

		static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					coroutines.Add((owner, routine, frame));
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
		}

		internal static void Call(MonoBehaviour behaviour, string message)
		{
			try
			{
				behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
