/*
 * Process-wide settings held in static fields and stored in two player-prefs stores: booleans go
 * through PlayerPrefsX and everything else through PreviewLabs.PlayerPrefs. loadPrefs fills the
 * fields, using the listed default for any missing key. Other code then reads or changes the
 * fields, and savePrefs writes them back.
 */
using UnityEngine;

public static class Preferences {
	public static bool autoLocation;
	public static bool drops;
	public static bool showTemp;
	public static bool showWeatherMisc;
	public static bool scroll;
	public static bool fullLocation;
	public static bool postEffects;
	public static string cityName;
	public static string units;
	public static string dateFormat;
	public static string timeFormat;
	public static string season;
	public static int weatherUpdFreq;
	public static int forecastUpdFreq;
	public static int weatherInfoPos;
	public static int weatherPos;
	public static int tempPos;
	public static int quality;
	public static int frameRate;
	public static float fontSize;
	public static float speed;
	public static float grassQuality;
	public static float particlesQuantity;
	public static float xCoordTemp;
	public static float xCoordWeather;
	public static float yCoordTemp;
	public static float yCoordWeather;
	public static Color fontColor;
	
	/// <summary>
	/// Call this before reading the fields. Fields not assigned here keep their C# defaults (false,
	/// null, 0) until something else sets them.
	/// </summary>
	public static void loadPrefs() {
		autoLocation = PlayerPrefsX.GetBool ("autoLocation", true);
		drops = PlayerPrefsX.GetBool ("drops", true);
		cityName = PreviewLabs.PlayerPrefs.GetString ("cityName", string.Empty);
		units = PreviewLabs.PlayerPrefs.GetString ("units", "metric");
		dateFormat = PreviewLabs.PlayerPrefs.GetString ("dateFormat", "dd.MM");
		timeFormat = PreviewLabs.PlayerPrefs.GetString ("timeFormat", "H:mm");
		season = PreviewLabs.PlayerPrefs.GetString ("season", "auto");
		weatherUpdFreq = PreviewLabs.PlayerPrefs.GetInt ("weatherUpdFreq", 120);
		forecastUpdFreq = PreviewLabs.PlayerPrefs.GetInt ("forecastUpdFreq", 360);
		// The field and its stored key have different names; the key "weatherInfoPosition" must
		// match in both load and save.
		weatherInfoPos = PreviewLabs.PlayerPrefs.GetInt ("weatherInfoPosition", 1);
		// The colour is stored as four separate float keys. With nothing saved, it defaults to
		// opaque white (1, 1, 1, 1).
		fontColor = new Color(PreviewLabs.PlayerPrefs.GetFloat ("red", 1.0f), PreviewLabs.PlayerPrefs.GetFloat ("green", 1.0f), PreviewLabs.PlayerPrefs.GetFloat ("blue", 1.0f), PreviewLabs.PlayerPrefs.GetFloat ("alpha", 1.0f));
		fontSize = PreviewLabs.PlayerPrefs.GetFloat ("fontSize", 1.0f);
		showTemp = PlayerPrefsX.GetBool ("showTemp", true);
		showWeatherMisc = PlayerPrefsX.GetBool ("showWeatherMisc", true);
		postEffects = PlayerPrefsX.GetBool ("postEffects", false);
		quality = PreviewLabs.PlayerPrefs.GetInt ("quality", 0);
		frameRate = PreviewLabs.PlayerPrefs.GetInt ("frameRate", 30);
	}
	
	/// <summary>
	/// Writes the same keys that loadPrefs reads, so renaming a key in one method requires the same
	/// change in the other. The colour is split back into its four channel keys.
	/// </summary>
	public static void savePrefs() {
		PlayerPrefsX.SetBool ("autoLocation", autoLocation);
		PlayerPrefsX.SetBool ("drops", drops);
		PreviewLabs.PlayerPrefs.SetString ("cityName", cityName);
		PreviewLabs.PlayerPrefs.SetString ("units", units);
		PreviewLabs.PlayerPrefs.SetString ("dateFormat", dateFormat);
		PreviewLabs.PlayerPrefs.SetString ("timeFormat", timeFormat);
		PreviewLabs.PlayerPrefs.SetString ("season", season);
		PreviewLabs.PlayerPrefs.SetInt ("weatherUpdFreq", weatherUpdFreq);
		PreviewLabs.PlayerPrefs.SetInt ("forecastUpdFreq", forecastUpdFreq);
		PreviewLabs.PlayerPrefs.SetInt ("weatherInfoPosition", weatherInfoPos);
		PreviewLabs.PlayerPrefs.SetFloat ("fontSize", fontSize);
		PlayerPrefsX.SetBool ("showTemp", showTemp);
		PlayerPrefsX.SetBool ("showWeatherMisc", showWeatherMisc);
		PreviewLabs.PlayerPrefs.SetFloat ("red", fontColor.r);
		PreviewLabs.PlayerPrefs.SetFloat ("green", fontColor.g);
		PreviewLabs.PlayerPrefs.SetFloat ("blue", fontColor.b);
		PreviewLabs.PlayerPrefs.SetFloat ("alpha", fontColor.a);
		PlayerPrefsX.SetBool ("postEffects", postEffects);
		PreviewLabs.PlayerPrefs.SetInt ("quality", quality);
		PreviewLabs.PlayerPrefs.SetInt ("frameRate", frameRate);
		// Flush is called after every Set above, so it covers all of the PreviewLabs.PlayerPrefs
		// writes.
		PreviewLabs.PlayerPrefs.Flush ();
	}
}
