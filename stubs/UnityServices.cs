// Stand-in for Unity's time, screen, input, application, quality and PlayerPrefs (Unity is a host these
// machines lack). The host sets the screen, the input of a frame and where data is kept.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale => 1;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended }
	public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host sets for the next frame; the touches and keys last that frame only.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode[] keysDown = new KeyCode[0];
		public static DeviceOrientation deviceOrientation;

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");

		/// <summary>Raised by Quit, for the host to end the program.</summary>
		public static event Action quitting;

		public static void Quit() => quitting?.Invoke();
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
		public static int GetQualityLevel() => level;
	}

	public static class PlayerPrefs
	{
		static readonly PrefsFile file = new("PlayerPrefs.txt");
		public static int GetInt(string key, int defaultValue) => file.GetInt(key, defaultValue);
		public static void SetInt(string key, int value) => file.SetInt(key, value);
		public static void Save() => file.Save();
	}
}

/// <summary>Values kept by key in one file under Application.persistentDataPath; read again when that path changes.</summary>
class PrefsFile
{
	readonly string fileName;
	string path;
	Dictionary<string, string> values;

	public PrefsFile(string fileName) => this.fileName = fileName;

	public Dictionary<string, string> Values
	{
		get
		{
			var current = Path.Combine(UnityEngine.Application.persistentDataPath, fileName);
			if (current != path)
			{
				path = current;
				values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new();
			}
			return values;
		}
	}

	public int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;
	public void SetInt(string key, int value) => Values[key] = value.ToString();

	public void Save()
	{
		var lines = Values.Select(p => p.Key + "\t" + p.Value);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllLines(path, lines);
	}
}
