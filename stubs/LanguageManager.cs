// Working replacement for the outside localization script: the strings of a language are the key=value lines
// of Resources/Languages/<code>.txt; English until another shipped language is chosen.
using System.Globalization;
using UnityEngine;

public class LanguageManager
{
	static LanguageManager instance;
	Dictionary<string, string> texts;

	LanguageManager() => ChangeLanguage("en");

	public static LanguageManager Instance => instance ??= new LanguageManager();

	public string GetSystemLanguage() => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

	public void ChangeLanguage(string code)
	{
		if (Resources.Load("Languages/" + code) is TextAsset strings)
			texts = strings.text.Split('\n').Where(l => l.Contains('=')).Select(l => l.Split('=', 2)).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
	}

	public string GetTextValue(string key) => texts[key];
}
