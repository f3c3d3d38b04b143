// Working replacements for two outside scripts that keep settings: PreviewLabs.PlayerPrefs (values kept in
// memory and written to one file under Application.persistentDataPath by Flush) and PlayerPrefsX (booleans kept
// through it).
using System.Globalization;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static readonly PrefsFile file = new("PreviewLabsPlayerPrefs.txt");

		public static string GetString(string key, string defaultValue) => file.Values.TryGetValue(key, out var value) ? value : defaultValue;
		public static int GetInt(string key, int defaultValue) => file.GetInt(key, defaultValue);
		public static float GetFloat(string key, float defaultValue) => file.Values.TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetString(string key, string value) => file.Values[key] = value;
		public static void SetInt(string key, int value) => file.SetInt(key, value);
		public static void SetFloat(string key, float value) => file.Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		public static void Flush() => file.Save();
	}
}

public static class PlayerPrefsX
{
	public static bool GetBool(string key, bool defaultValue) => PreviewLabs.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	public static void SetBool(string key, bool value) => PreviewLabs.PlayerPrefs.SetInt(key, value ? 1 : 0);
}
