using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>One run of the wallpaper: the scene as Unity loads it, the activity, and the events it sends.</summary>
public class Session
{
	const string ActivityClass = "ru.eldenex.tellanor.nlw3dapp.UnityPlayerActivity";
	public readonly Activity activity = new();
	public readonly StartScript start;
	bool quit;

	public Session(string persistentDataPath = null)
	{
		// A null path leaves Application's own data folder in place.
		if (persistentDataPath != null)
			Application.persistentDataPath = persistentDataPath;
		EngineHost.NewScene();
		Turn("portrait");
		// This is registered before BuildScene, because AddComponent wakes behaviours at once and
		// the first Frame runs their Start, so the scene's scripts can find the activity from
		// either point.
		new AndroidJavaClass(ActivityClass).SetStatic<AndroidJavaObject>("instance", activity);
		// Step returns this flag negated, so the line that triggers quitting is the last one
		// played.
		Application.quitting += () => quit = true;
		start = BuildScene();
		// Start runs for every active component here, before any line of the file is played.
		Frame();
	}

	/// <summary>
	/// Thirty frames make one simulated second; the wait command counts frames at this same rate.
	/// </summary>
	public static void Frame() => EngineHost.RunFrame(1 / 30f);

	/// <summary>Does one line of a session file, then runs a frame; false once the program has quit.</summary>
	public bool Step(string line)
	{
		// Text after # is a comment, and a line left blank runs no frame at all.
		line = line.Split('#')[0].Trim();
		if (line == "")
			return true;
		var words = line.Split(' ');
		var fields = new AndroidJavaObject();
		// Each value runs lazily up to the next " word=" or the end of the line, so it may hold
		// spaces. For example, "location city=New York lat=1" gives city "New York" and lat "1".
		// Values stay strings, and AndroidJavaObject.Get converts them.
		foreach (Match m in Regex.Matches(line, @"(\w+)=(.*?)(?= \w+=|$)"))
			fields.Set(m.Groups[1].Value, m.Groups[2].Value);
		// An unknown or missing button name leaves tap null, so the "tap" case is skipped and the
		// line is reported as unknown.
		Action tap = words.Length < 2 ? null : words[1] switch
		{
			"settings" => start.showSettings,
			"wallpaper" => start.showLwp,
			"forward" => start.forwardScroll,
			"back" => start.getBack,
			_ => null,
		};
		switch (words[0])
		{
			case "prefs": Send("preferencesLoaded", fields); break;
			// The second word goes along as an extra argument after the fields.
			case "pref": Send("preferencesUpdated", fields, words[1]); break;
			case "location": Send("locationUpdated", fields); break;
			// The second word must parse as an integer, or the parse throws.
			case "weather": Send("weatherUpdated", fields, int.Parse(words[1])); break;
			// Any word other than "left" swipes to the right.
			case "swipe": Swipe(words[1] == "left" ? -1 : 1); break;
			case "tap" when tap != null: tap(); break;
			case "turn": Turn(words[1]); break;
			case "wait":
				// Parsing with the invariant culture always takes a point as the decimal mark.
				// "wait 0.5" runs 15 frames here, plus the frame that ends every line.
				for (int i = 0; i < float.Parse(words[1], CultureInfo.InvariantCulture) * 30; i++)
					Frame();
				break;
			// The key lasts a single frame, because RunFrame clears keysDown after the frame at
			// the end of Step.
			case "key": Input.keysDown = new[] { KeyCode.Escape }; break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown line skipped: " + line); break;
		}
		// This frame lets each event or tap take effect before the next line is read.
		Frame();
		return !quit;
	}

	/// <summary>
	/// The proxy runs its own method of that name, private ones included.
	/// </summary>
	void Send(string method, params object[] args) => activity.bridge.Invoke(method, args);

	/// <summary>A finger across the middle of the screen over three frames; -1 moves it to the left.</summary>
	void Swipe(int direction)
	{
		for (int i = 0; i < 3; i++)
		{
			// Phases are cast from 0 and 1 for the first two frames, then Ended. The x position is
			// width*(0.5 + direction*(0.3i - 0.3)). With direction -1 in portrait that gives 864,
			// 540 and 216, a 648 px drag, far beyond TouchKit's 50 minimum.
			Input.touches = new[] { new Touch { phase = i == 2 ? TouchPhase.Ended : (TouchPhase)i, position = new Vector2(Screen.width * (0.5f + direction * (0.3f * i - 0.3f)), Screen.height / 2f) } };
			Frame();
		}
	}

	static void Turn(string to)
	{
		bool portrait = to == "portrait";
		// DeviceChange notices the new orientation on its next Update and raises
		// OnOrientationChange. The constructor's call comes before DeviceChange exists, so its
		// Start records portrait.
		Screen.SetResolution(portrait ? 1080 : 1920, portrait ? 1920 : 1080, true);
		Input.deviceOrientation = portrait ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft;
	}

	/// <summary>The scene's objects and the references that the inspector sets in them.</summary>
	static StartScript BuildScene()
	{
		// Names matter: Show finds MapleTree_D, RockMesh, FPS and SwipeHint by name, and Rates
		// looks for the RainSheet and SnowSheets children.
		var sky = new GameObject("SkyDome");
		var canvas = new GameObject("Canvas", typeof(RectTransform));
		var gui = new GameObject("GUI").AddComponent<GUI_script>();
		gui.combinedPanel = Panel("CombinedPanel", canvas);
		gui.tempPanel = Panel("TempPanel", canvas);
		gui.weatherPanel = Panel("WeatherPanel", canvas);
		gui.tempTextPanel = Panel("TempTextPanel", gui.tempPanel);
		gui.minMaxTempTextPanel = Panel("MinMaxTempTextPanel", gui.tempPanel);
		gui.tempText = Label("TempText", gui.tempTextPanel);
		gui.minMaxTempText = Label("MinMaxTempText", gui.minMaxTempTextPanel);
		gui.descriptionText = Label("DescriptionText", gui.weatherPanel);
		gui.humidityText = Label("HumidityText", gui.weatherPanel);
		gui.windText = Label("WindText", gui.weatherPanel);
		gui.pressureText = Label("PressureText", gui.weatherPanel);
		gui.cityText = Label("CityText", gui.weatherPanel);

		var weather = new GameObject("WeatherAnimation").AddComponent<WeatherAnimation>();
		weather.todSky = sky.AddComponent<TOD_Sky>();
		weather.todAnimation = sky.AddComponent<TOD_Animation>();
		// Every effect starts inactive, so nothing on it wakes until the scene activates it.
		weather.lightRain = Effect("LightRain", true);
		weather.mediumRain = Effect("MediumRain", true, "RainSheet");
		weather.heavyRain = Effect("HeavyRain", true, "RainSheet");
		weather.lightSnow = Effect("LightSnow", true);
		weather.mediumSnow = Effect("MediumSnow", true, "SnowSheets");
		weather.heavySnow = Effect("HeavySnow", true, "SnowSheets");
		weather.lightWind = Effect("LightWind", false);
		weather.mediumWind = Effect("MediumWind", false);
		weather.heavyWind = Effect("HeavyWind", false);
		weather.tornado = Effect("Tornado", false);
		weather.tornadoClouds = Effect("TornadoClouds", false);
		weather.lightning = Effect("Lightning", false);
		weather.fog = Effect("Fog", true);
		weather.hail = Effect("Hail", true);
		weather.windZone = Effect("WindZone", false);
		weather.dropletsLight = Droplets("DropletsLight");
		weather.dropletsMedium = Droplets("DropletsMedium");
		weather.dropletsHeavy = Droplets("DropletsHeavy");

		// Show reads the colour of the second material, the one carrying the MapleLeaves texture.
		new GameObject("MapleTree_D").AddComponent<Renderer>().materials = new[] { new Material(), new Material { mainTexture = new Texture { name = "MapleLeaves" } } };
		new GameObject("RockMesh").AddComponent<Renderer>();
		new GameObject("RockMeshSmall").AddComponent<Renderer>();
		new GameObject("Terrain").AddComponent<Terrain>();
		Label("FPS", null).gameObject.AddComponent<HUDFPS>();
		var hint = new GameObject("SwipeHint");
		hint.AddComponent<SwipeDestroyScript>();
		new GameObject("Dispatcher").AddComponent<UnityMainThreadDispatcher>();
		new GameObject("DeviceChange").AddComponent<DeviceChange>();

		// StartScript is added last. Its Awake and OnEnable run inside AddComponent, before the
		// references below are set, so only its Start on the first frame sees them filled.
		var start = new GameObject("Main").AddComponent<StartScript>();
		start.guiScript = gui;
		start.weatherAnimation = weather;
		start.skyDome = sky;
		start.sun = Place("Sun", 0, 50, 100);
		start.empty = Place("Empty", 0, 2, 0);
		start.left = Place("Left", -20, 2, -10);
		start.right = Place("Right", 20, 2, 10);
		start.cam = Place("Camera", 0, 2, 0);
		start.todRays = start.cam.AddComponent<TOD_Rays>();
		start.todShadows = start.cam.AddComponent<TOD_Shadows>();
		start.todScattering = start.cam.AddComponent<TOD_Scattering>();
		start.tonemapping = start.cam.AddComponent<Tonemapping>();
		start.colorCorrectionCurves = start.cam.AddComponent<ColorCorrectionCurves>();
		start.antialiasing = start.cam.AddComponent<Antialiasing>();
		start.bloom = start.cam.AddComponent<BloomOptimized>();
		start.lwpText = Label("LwpText", null);
		start.settingsText = Label("SettingsText", null);
		start.leftSwipeArrow = Label("LeftSwipeArrow", hint);
		start.leftSwipeText = Label("LeftSwipeText", hint);
		start.rightSwipeArrow = Label("RightSwipeArrow", hint);
		start.rightSwipeText = Label("RightSwipeText", hint);
		return start;
	}

	static GameObject Panel(string name, GameObject parent)
	{
		var panel = new GameObject(name, typeof(RectTransform));
		// Panel needs a non-null parent; setting parent keeps the world position.
		panel.transform.parent = parent.transform;
		return panel;
	}

	static Text Label(string name, GameObject parent)
	{
		var label = new GameObject(name);
		// A null parent leaves the label at the root of the scene.
		label.transform.parent = parent?.transform;
		return label.AddComponent<Text>();
	}

	static GameObject Place(string name, float x, float y, float z)
	{
		var place = new GameObject(name);
		place.transform.position = new Vector3(x, y, z);
		return place;
	}

	/// <summary>An effect, off at first, with its particles and a child of its own for the sheets.</summary>
	static GameObject Effect(string name, bool particles, string sheet = null)
	{
		var effect = new GameObject(name);
		if (particles)
			effect.AddComponent<ParticleSystem>();
		if (sheet != null)
			Place(sheet, 0, 0, 0).AddComponent<ParticleSystem>().transform.parent = effect.transform;
		effect.SetActive(false);
		return effect;
	}

	static GameObject Droplets(string name)
	{
		var droplets = Effect(name, false);
		// Droplets get no particle system, and RainStarter is handed this object's controller,
		// whose timesPlayed Rates reports.
		droplets.AddComponent<RainStarter>().controller = droplets.AddComponent<RainCameraController>();
		return droplets;
	}

	/// <summary>Prints what is on screen and in the scene.</summary>
	public void Show()
	{
		var gui = start.guiScript;
		// The "(not shown)" tag covers a text that is inactive itself or that has an inactive
		// ancestor.
		foreach (var text in new[] { gui.tempText, gui.minMaxTempText, gui.descriptionText, gui.humidityText, gui.windText, gui.pressureText, gui.cityText })
			Console.WriteLine($"  {text.name}: \"{text.text}\"{(text.gameObject.activeInHierarchy ? "" : " (not shown)")}");
		foreach (var panel in new[] { gui.tempPanel, gui.weatherPanel, gui.combinedPanel, gui.tempTextPanel, gui.minMaxTempTextPanel })
		{
			var rect = panel.GetComponent<RectTransform>();
			// Every one of the five panels was parented in BuildScene, so rect.parent is set.
			Console.WriteLine($"  {panel.name}: {(panel.activeInHierarchy ? "shown" : "not shown")} under {rect.parent.gameObject.name}, anchor {rect.anchorMin}, pivot {rect.pivot}, at {rect.anchoredPosition}");
		}
		Console.WriteLine($"  text colour {gui.tempText.color}, sizes {gui.tempText.fontSize}/{gui.minMaxTempText.fontSize}/{gui.descriptionText.fontSize}/{gui.cityText.fontSize}");
		Console.WriteLine("  effects: " + Effects());
		var sky = start.skyDome.GetComponent<TOD_Sky>();
		var wind = start.skyDome.GetComponent<TOD_Animation>();
		Console.WriteLine($"  sky: hour {sky.Cycle.Hour:0.##}, date {sky.Cycle.Day}.{sky.Cycle.Month}.{sky.Cycle.Year}, latitude {sky.World.Latitude}, longitude {sky.World.Longitude}, UTC {sky.World.UTC}"
			+ $", clouds {sky.Clouds.Coverage:0.##}/{sky.Clouds.Sharpness:0.##}/{sky.Clouds.Brightness:0.##}, shadows {sky.Day.ShadowStrength:0.##}/{sky.Night.ShadowStrength:0.###}, wind {wind.WindDegrees} deg {wind.WindSpeed:0.##}");
		// A season counts only when an active clone exists, named with the "(Clone)" suffix that
		// Instantiate gives.
		var season = new[] { "Summer", "Clovers", "Autumn", "Winter", "SnowCap", "Snow_capSmall", "SnowMan", "Spring", "Dandelions" }.Where(n => GameObject.Find(n + "(Clone)") != null);
		Console.WriteLine($"  season: {string.Join(", ", season)}; leaves {GameObject.Find("MapleTree_D").GetComponent<Renderer>().materials[1].color}, rocks {GameObject.Find("RockMesh").GetComponent<Renderer>().material.mainTexture?.name}, grass density {Terrain.activeTerrain.detailObjectDensity}");
		Console.WriteLine($"  post effects {(start.bloom.enabled ? "on" : "off")}, quality {QualitySettings.GetQualityLevel()}, frame rate {Application.targetFrameRate}, camera at {start.cam.transform.position}");
		var fps = GameObject.Find("FPS").GetComponent<Text>();
		Console.WriteLine($"  FPS text \"{fps.text}\" in {fps.color}; swipe hint {(GameObject.Find("SwipeHint") != null ? "shown" : "gone")}");
	}

	/// <summary>The weather effects that are on, with their emission rates, and the droplets that play.</summary>
	public string Effects() => string.Join(", ", typeof(WeatherAnimation).GetFields().Select(f => f.GetValue(start.weatherAnimation)).OfType<GameObject>().Where(g => g.activeSelf).Select(Rates));

	/// <summary>
	/// Effects lists every active GameObject field of WeatherAnimation. Each entry is the effect's
	/// name, its own rate if it has a particle system, a sheet rate, and "(playing)" once its drops
	/// were played.
	/// </summary>
	static string Rates(GameObject effect)
	{
		var rate = effect.GetComponent<ParticleSystem>()?.emissionRate;
		// RainSheet is tried before SnowSheets; with neither child present the sheet rate is null
		// and left out.
		var sheet = (effect.transform.FindChild("RainSheet") ?? effect.transform.FindChild("SnowSheets"))?.GetComponent<ParticleSystem>().emissionRate;
		var drops = effect.GetComponent<RainCameraController>()?.timesPlayed;
		// A null count compares false, so effects without a controller never show "(playing)".
		return effect.name + (rate != null ? " " + rate : "") + (sheet != null ? " sheet " + sheet : "") + (drops > 0 ? " (playing)" : "");
	}
}
