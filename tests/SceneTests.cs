using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the scene does, through the start's own scene and session lines.</summary>
public class SceneTests : IDisposable
{
	/// <summary>
	/// Tests change single settings with string Replace, so each replaced token must appear here
	/// exactly as written.
	/// </summary>
	const string Prefs = "prefs dateFormat=dd.MM timeFormat=H:mm showTemp=true showWeatherMisc=true season=summer fontSize=1 unityColor=FFFFFFFF units=metric speed=1 scroll=true grassQuality=0.5 particlesQuantity=0.5 drops=true weatherPos=7 tempPos=1 quality=2 postEffects=true frameRate=30";
	const string Location = "location lat=55.75 lon=37.62 address=Moscow fullAddress=Moscow, Russia";
	/// <summary>
	/// Slot 6 is the current weather, and it carries the same time as Slot(6).
	/// </summary>
	const string Now = "weather 6 temp=2 tempMin=0 tempMax=3 humidity=85 pressure=1000 id=500 deg=270 cloud=40 speed=5 time=1797163200 description=Light Rain";
	static readonly string[] SeasonObjects = { "Summer", "Clovers", "Autumn", "Winter", "SnowCap", "Snow_capSmall", "SnowMan", "Spring", "Dandelions" };
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets a fresh folder.
	/// </summary>
	readonly string data = Directory.CreateTempSubdirectory().FullName;
	readonly StringWriter output = new();
	readonly TextWriter console = Console.Out;
	Session session;

	public SceneTests() => Console.SetOut(output);

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(data, true);
	}

	GUI_script gui => session.start.guiScript;

	/// <summary>
	/// Lines are stepped in order on the one session, which is returned so a test can read Step's
	/// result.
	/// </summary>
	Session Run(params string[] lines)
	{
		session ??= new Session(data);
		foreach (var line in lines)
			session.Step(line);
		return session;
	}

	/// <summary>
	/// The order matches the expected arrays: temperature, min..max, description, humidity, wind,
	/// pressure, city.
	/// </summary>
	string[] Texts() => new[] { gui.tempText, gui.minMaxTempText, gui.descriptionText, gui.humidityText, gui.windText, gui.pressureText, gui.cityText }.Select(t => t.text).ToArray();

	/// <summary>
	/// Slots are three hours (10800 s) apart, with slot 6 at the base time; Slot(7) is 1797163200 +
	/// 10800.
	/// </summary>
	static string Slot(int i) => $"weather {i} temp={i} tempMin={i} tempMax={i} humidity=50 pressure=1000 id=800 deg=0 cloud=0 speed=1 time={1797163200 + (i - 6) * 10800} description=Slot{i}";

	/// <summary>
	/// Lists the season objects that have a spawned clone, in SeasonObjects order; the result is
	/// empty when none exist.
	/// </summary>
	static string SeasonShown() => string.Join(",", SeasonObjects.Where(n => GameObject.Find(n + "(Clone)") != null));

	[Fact]
	public void StartCountsLaunchesReadsTheStringsReachesTheActivityAndLoadsTheBanner()
	{
		// Each new Session in the same folder counts as a launch; only the third is expected to
		// show the interstitial.
		for (int launch = 1; launch <= 3; launch++)
		{
			output.GetStringBuilder().Clear();
			session = new Session(data);
			Assert.Equal(launch == 3, output.ToString().Contains("ads: interstitial shown"));
			Assert.Contains("ads: banner loaded at Bottom", output.ToString());
			Assert.NotNull(session.activity.bridge);
			Assert.Equal(("Swipe left", "Loading..."), (session.start.rightSwipeArrow.text, gui.minMaxTempText.text));
		}
	}

	[Theory]
	[InlineData("metric", "2°C", "Wind: 5 m/s", "Pressure: 750")]
	[InlineData("imperial", "2°F", "Wind: 5 mph", "Pressure: 29.5")]
	[InlineData("hpa", "2°C", "Wind: 18 km/h", "Pressure: 1000")]
	public void CurrentWeatherFillsTheTextsTheEffectsAndTheSky(string units, string temp, string wind, string pressure)
	{
		// Worked values for 1000 hPa and 5 m/s: metric gives 750 and m/s, imperial gives 29.5 and
		// mph, hpa keeps 1000 and gives 5 × 3.6 = 18 km/h.
		Run(Prefs.Replace("units=metric", "units=" + units), Location, Now);
		var time = DateTimeOffset.FromUnixTimeSeconds(1797163200).ToLocalTime();
		Assert.Equal(new[] { temp, "", "light rain", "Humidity: 85%", wind, pressure, $"Moscow ({time:H:mm})" }, Texts());
		Assert.Equal("LightRain 225, DropletsLight (playing)", session.Effects());
		var sky = session.start.skyDome.GetComponent<TOD_Sky>();
		// The sky gets the local hour as a fraction (14:30 gives 14.5) and a cloud coverage of 40
		// / 100 = 0.4.
		Assert.Equal((time.Hour + time.Minute / 60f, time.Day, time.Month, time.Year, 55.75f, 37.62f, 0.4f),
			(sky.Cycle.Hour, sky.Cycle.Day, sky.Cycle.Month, sky.Cycle.Year, sky.World.Latitude, sky.World.Longitude, sky.Clouds.Coverage));
	}

	[Fact]
	public void SwipesAndButtonsBrowseTheForecastAndNowComesBack()
	{
		Run(Prefs, Location);
		// Thirteen forecast slots, 0 to 12, are loaded; swiping left then shows slot 7, with the
		// date in place of the time.
		Run(Enumerable.Range(0, 13).Select(Slot).ToArray());
		Run("swipe left");
		var date = DateTimeOffset.FromUnixTimeSeconds(1797163200 + 10800).ToLocalTime();
		Assert.Equal(("", "7°C..7°C", $"Moscow ({date:dd.MM})"), (gui.tempText.text, gui.minMaxTempText.text, gui.cityText.text));
		var steps = new[] { "wait 6", "swipe right", "tap forward", "tap forward", "tap forward", "tap forward", "tap forward", "swipe right", "tap forward",
			"swipe left", "swipe left", "swipe left", "swipe left", "swipe left", "swipe left", "tap forward", "swipe left", "tap back" };
		// Select is lazy, so each step runs only when string.Join enumerates it, in order.
		var shown = steps.Select(line => { Run(line); return gui.descriptionText.text; });
		// Trace: the wait returns to slot 6. Swipes and forward taps walk down to slot 0, where a
		// swipe keeps slot 0. A forward tap then gives slot 7, swipes reach slot 12 and stay
		// there, a forward tap gives slot 6, and a back tap goes from slot 7 to slot 6.
		Assert.Equal("slot6 slot5 slot4 slot3 slot2 slot1 slot0 slot0 slot7 slot8 slot9 slot10 slot11 slot12 slot12 slot6 slot7 slot6", string.Join(" ", shown));
	}

	[Fact]
	public void LoadedPreferencesSetUpTheScene()
	{
		Run(Prefs.Replace("showTemp=true", "showTemp=false").Replace("fontSize=1", "fontSize=1.5").Replace("FFFFFFFF", "80FF8000")
			.Replace("season=summer", "season=winter").Replace("postEffects=true", "postEffects=false").Replace("frameRate=30", "frameRate=24"));
		var start = session.start;
		Assert.All(new Behaviour[] { start.todRays, start.todShadows, start.todScattering, start.tonemapping, start.colorCorrectionCurves, start.antialiasing, start.bloom }, b => Assert.False(b.enabled));
		Assert.Equal((2, 24), (QualitySettings.GetQualityLevel(), Application.targetFrameRate));
		Assert.Equal((false, true), (gui.tempPanel.activeSelf, gui.weatherPanel.activeSelf));
		// Colours are AARRGGBB: 80FF8000 gives alpha 0x80 = 128, red FF, green 80 and blue 00.
		// Font size 1.5 turns the base sizes 200 and 50 into 300 and 75.
		Assert.Equal((new Color(1, 128 / 255f, 0, 128 / 255f), 300, 75), (gui.cityText.color, gui.tempText.fontSize, gui.cityText.fontSize));
		// weatherPos 7 is the bottom-left spot, with anchor (0, 0); tempPos 1 is the top-left
		// spot, with anchor (0, 1).
		Assert.Equal((new Vector2(0, 0), new Vector2(0, 1)), (gui.weatherPanel.GetComponent<RectTransform>().anchorMin, gui.tempPanel.GetComponent<RectTransform>().anchorMin));
		Assert.Equal("Winter,SnowCap,Snow_capSmall,SnowMan", SeasonShown());
	}

	[Fact]
	public void ChangedPreferencesReachTheScene()
	{
		Run(Prefs, Location, Now);
		Run("pref color unityColor=FF00FF00", "pref drops drops=false", "pref particles_quantity particlesQuantity=1", "pref season season=autumn", "pref weatherPos weatherPos=1", "pref quality quality=0");
		Assert.Equal(new Color(0, 1, 0, 1), gui.windText.color);
		Assert.Equal("LightRain 300", session.Effects());
		Assert.Equal("Autumn", SeasonShown());
		// weatherPos 1 now equals tempPos 1, so both panels move into the combined panel.
		Assert.Equal(gui.combinedPanel.transform, gui.weatherPanel.transform.parent);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SeasonFollowsTheMonthAndTheHemisphereUnlessOneIsChosen()
	{
		// Northern-hemisphere season for each month, January first.
		string[] byMonth = { "Winter", "Winter", "Spring", "Spring", "Spring", "Summer", "Summer", "Summer", "Autumn", "Autumn", "Autumn", "Winter" };
		Run(Prefs.Replace("season=summer", "season=auto"));
		// StartsWith, because a season can show more than one object, as in "Summer,Clovers".
		Assert.StartsWith(byMonth[DateTime.Now.Month - 1], SeasonShown());
		var leaves = GameObject.Find("MapleTree_D").GetComponent<Renderer>().materials[1];
		var rock = GameObject.Find("RockMesh").GetComponent<Renderer>().material;
		var expected = new (string pref, string shown, string tint, string rock)[]
		{
			("summer", "Summer,Clovers", "RGBA(1, 1, 1, 1)", "!Stone"),
			("spring", "Spring,Dandelions", "RGBA(0.478, 0.78, 0.361, 1)", "!Stone"),
			("winter", "Winter,SnowCap,Snow_capSmall,SnowMan", "", "!Winter_stone"),
			("autumn", "Autumn", "RGBA(1, 0.431, 0, 1)", "!Stone"),
		};
		foreach (var season in expected)
		{
			Run("pref season season=" + season.pref);
			Assert.Equal((season.shown, season.rock), (SeasonShown(), rock.mainTexture.name));
			if (season.tint != "")
				Assert.Equal(season.tint, leaves.color.ToString());
			// Set again: a second copy of its objects would stay beside the next season.
			Run("pref season season=" + season.pref);
		}
		// Cape Town has a negative latitude, so auto is expected to give the opposite season.
		Run("pref season season=winter", "location lat=-33.9 lon=18.4 address=Cape Town fullAddress=Cape Town", "pref season season=auto");
		// (Month + 5) % 12 shifts the month by six: January gives index 6, "Summer".
		Assert.Equal(expected.Single(s => s.pref == byMonth[(DateTime.Now.Month + 5) % 12].ToLower()).shown, SeasonShown());
	}

	[Fact]
	public void WeatherIdsTurnOnTheirEffectsAtTheChosenQuantity()
	{
		Run(Prefs, Location);
		foreach (var (id, effects) in new[] { (201, "MediumRain 337 sheet 22, Lightning, DropletsMedium (playing)"), (502, "HeavyRain 450 sheet 45, DropletsHeavy (playing)"),
			(611, "LightRain 225, LightSnow 37, DropletsLight (playing)"), (741, "Fog 37"), (900, "Tornado, TornadoClouds"), (123, "") })
		{
			Run(Now.Replace("id=500", "id=" + id));
			Assert.Equal(effects, session.Effects());
		}
		// With drops off, the droplets entry no longer appears beside the rain.
		Run("pref drops drops=false", Now.Replace("id=500", "id=312"));
		Assert.Equal("HeavyRain 450 sheet 45", session.Effects());
		session.start.weatherAnimation.stopAnimation();
		Assert.Equal("", session.Effects());
	}

	[Fact]
	public void TextsTakeTheirKeypadSpotSizeAndColour()
	{
		Run(Prefs);
		var rect = gui.tempPanel.GetComponent<RectTransform>();
		for (int spot = 1; spot <= 9; spot++)
		{
			// spot % 9 + 1 puts the weather panel on a different spot, so the temperature panel
			// stays on its own.
			gui.setPosition(spot % 9 + 1, spot);
			int column = (spot - 1) % 3, row = (spot - 1) / 3;
			var corner = new Vector2(column / 2f, 1 - row / 2f);
			// Spots run row by row from the top left. Spot 5 is column 1, row 1, giving corner
			// (0.5, 0.5) and offset (0, 0); spot 9 gives corner (1, 0) and offset (-100, 150).
			Assert.Equal((corner, corner, corner, new Vector2(100 - 100 * column, 150 * row - 150)), (rect.anchorMin, rect.anchorMax, rect.pivot, rect.anchoredPosition));
		}
		// Both panels on spot 3 go into the combined panel, anchored top right (1, 1) with spot
		// 3's offset (-100, -150).
		gui.setPosition(3, 3);
		var combined = gui.combinedPanel.GetComponent<RectTransform>();
		Assert.Equal((combined, combined), (gui.tempPanel.transform.parent, gui.weatherPanel.transform.parent));
		Assert.Equal((new Vector2(1, 1), new Vector2(-100, -150)), (combined.anchorMin, combined.anchoredPosition));
		Run("pref fontSize fontSize=2", "pref color unityColor=FF0000FF");
		var texts = new[] { gui.tempText, gui.minMaxTempText, gui.descriptionText, gui.humidityText, gui.windText, gui.pressureText, gui.cityText };
		// At font size 2 each base size is doubled: 200 100 60 50 50 50 50 become these numbers.
		Assert.Equal("400 200 120 100 100 100 100", string.Join(" ", texts.Select(t => t.fontSize)));
		Assert.All(texts, t => Assert.Equal(new Color(0, 0, 1, 1), t.color));
	}

	[Fact]
	public void CameraScrollsInPortraitAndStaysInTheMiddleInLandscape()
	{
		Run(Prefs);
		var cam = session.start.cam.transform;
		float left = session.start.left.transform.position.z;
		var z = new List<float>();
		for (int i = 0; i < 600; i++)
		{
			Session.Frame();
			z.Add(cam.position.z);
		}
		// The first frame is expected to start at or beyond the left end, and the camera reaches
		// that end within three digits.
		Assert.InRange(z[0], left, -0.01f);
		Assert.Equal(left, z.Min(), 3);
		// By the last frame the camera is moving away from the left end again.
		Assert.True(z[^1] > z[^2] && z[^1] > left);
		Run("turn landscape");
		Assert.Equal(session.start.empty.transform.position, cam.position);
	}

	[Fact]
	public void ButtonsReachTheActivity()
	{
		Run("tap settings", "tap wallpaper");
		// The two taps are expected to print their activity lines in the same order as the taps.
		Assert.Contains("activity: showPrefs" + Environment.NewLine + "activity: buyWallpaper: not bought", output.ToString());
	}

	[Fact]
	public void TurningThePhoneReloadsTheBanner()
	{
		Run();
		output.GetStringBuilder().Clear();
		Run("turn landscape");
		Assert.Equal("ads: banner destroyed" + Environment.NewLine + "ads: banner loaded at Bottom" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void TheBackKeyQuits()
	{
		// A back tap leaves Step returning true; the escape key makes it return false.
		Assert.True(Run().Step("tap back"));
		Assert.False(session.Step("key escape"));
	}

	[Fact]
	public void SwipeHintGoesAfterFourSecondsOnTheFirstLaunchAndTwoLater()
	{
		// On the first launch the hint is still there at 3 seconds and gone at 5; after session is
		// cleared, the next launch shows it at 1 and has removed it by 3.
		Run("wait 3");
		Assert.NotNull(GameObject.Find("SwipeHint"));
		Run("wait 2");
		Assert.Null(GameObject.Find("SwipeHint"));
		session = null;
		Run("wait 1");
		Assert.NotNull(GameObject.Find("SwipeHint"));
		Run("wait 2");
		Assert.Null(GameObject.Find("SwipeHint"));
	}

	[Fact]
	public void FpsTextShowsTheAverageInItsColour()
	{
		Run();
		var fps = GameObject.Find("FPS").GetComponent<Text>();
		foreach (var (rate, colour) in new[] { (5, Color.red), (20, Color.yellow), (60, Color.green) })
		{
			// 2 × rate frames of 1 / rate seconds each make two seconds at every rate.
			for (int i = 0; i < 2 * rate; i++)
				EngineHost.RunFrame(1f / rate);
			// Expected colours: red at 5, yellow at 20 and green at 60 frames per second.
			Assert.Equal((rate + ".00 FPS", colour), (fps.text, fps.color));
		}
	}

	[Fact]
	public void SavedPreferencesComeBackAndNothingSavedGivesTheDefaults()
	{
		static object Saved() => (Preferences.autoLocation, Preferences.drops, Preferences.cityName, Preferences.units, Preferences.dateFormat, Preferences.timeFormat, Preferences.season,
			Preferences.weatherUpdFreq, Preferences.forecastUpdFreq, Preferences.weatherInfoPos, Preferences.fontColor, Preferences.fontSize, Preferences.showTemp, Preferences.showWeatherMisc,
			Preferences.postEffects, Preferences.quality, Preferences.frameRate);
		Application.persistentDataPath = data;
		Preferences.loadPrefs();
		Assert.Equal((true, true, "", "metric", "dd.MM", "H:mm", "auto", 120, 360, 1, new Color(1, 1, 1, 1), 1f, true, true, false, 0, 30), Saved());
		var saved = (false, false, "Oslo", "imperial", "MM/dd", "h:mm", "winter", 60, 180, 5, new Color(0.5f, 0.25f, 0, 1), 1.5f, false, false, true, 3, 60);
		(Preferences.autoLocation, Preferences.drops, Preferences.cityName, Preferences.units, Preferences.dateFormat, Preferences.timeFormat, Preferences.season,
			Preferences.weatherUpdFreq, Preferences.forecastUpdFreq, Preferences.weatherInfoPos, Preferences.fontColor, Preferences.fontSize, Preferences.showTemp, Preferences.showWeatherMisc,
			Preferences.postEffects, Preferences.quality, Preferences.frameRate) = saved;
		Preferences.savePrefs();
		// Loading from a folder with nothing saved in between means the last load can only get the
		// saved values from the file.
		Application.persistentDataPath = data + "-unsaved";
		Preferences.loadPrefs();
		Application.persistentDataPath = data;
		Preferences.loadPrefs();
		Assert.Equal(saved, Saved());
	}

	[Fact]
	public void PopupListOpensOnAPressAndSelectsTheReleasedRow()
	{
		bool shown = false;
		int entry = 0, calls = 0;
		var button = new Rect(10, 10, 100, 20);
		object[] rows = { "a", "b", "c", "d" };
		Event.current = new Event { type = EventType.MouseDown, mousePosition = new Vector2(50, 15) };
		// The press at (50, 15) lies inside the button (10 to 110, 10 to 30), so the list opens
		// and nothing is selected yet.
		Assert.False(Popup.List(button, ref shown, ref entry, new GUIContent("pick"), rows, "label", () => calls++));
		Assert.True(shown);
		Event.current = new Event { type = EventType.MouseUp, mousePosition = new Vector2(50, 55) };
		Assert.True(Popup.List(button, ref shown, ref entry, new GUIContent("pick"), rows, "label", () => calls++));
		// The release at y 55 is expected to select entry 2, "c", close the list and run the
		// callback once.
		Assert.Equal((false, 2, 1), (shown, entry, calls));
	}

	[Fact]
	public void SetSunMoonLightsTheSkyFromItsColours()
	{
		var tod = new GameObject("Tod").AddComponent<Tod>();
		tod.sun = new GameObject("TodSun").AddComponent<Light>();
		tod.SunDay = tod.MorningTint = new Color(1, 0, 0, 1);
		tod.MorningAmbientLight = new Color(0, 1, 0, 1);
		tod.MorningFogColor = new Color(0, 0, 1, 1);
		tod.SkyBoxMaterial2 = new Material();
		tod.setSunMoon(0, 0, 0);
		Assert.Equal(18, tod.sun.transform.localEulerAngles.x, 3);
		Assert.Equal(0.2f, tod.sun.intensity, 3);
		Assert.Same(tod.SkyBoxMaterial2, RenderSettings.skybox);
		Assert.Equal(0.6f, RenderSettings.skybox.GetFloat("_Blend"), 3);
		// At (0, 0, 0) the sun colour, tint, ambient light and fog are each expected to be their
		// morning colour scaled by 0.6, alpha included.
		Assert.Equal("RGBA(0.6, 0, 0, 0.6) RGBA(0.6, 0, 0, 0.6) RGBA(0, 0.6, 0, 0.6) RGBA(0, 0, 0.6, 0.6)",
			$"{tod.sun.color} {tod.SkyBoxMaterial2.GetColor("_Tint")} {RenderSettings.ambientLight} {RenderSettings.fogColor}");
	}

	[Fact]
	public void MoonPhaseFollowsTheLunarCycleAndTheHemisphere()
	{
		Run(Location);
		Assert.Equal(-0.797f, session.start.getMoonPhase(1786948200), 3);
		Assert.Equal(0.492f, session.start.getMoonPhase(1788589800), 3);
		Run("location lat=-33.9 lon=18.4 address=Cape Town fullAddress=Cape Town");
		// The southern location flips the sign of the phase, so 0.492 becomes -0.492.
		Assert.Equal(-0.492f, session.start.getMoonPhase(1788589800), 3);
	}
}
